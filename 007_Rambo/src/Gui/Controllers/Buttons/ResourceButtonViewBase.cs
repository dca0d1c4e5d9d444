/*
 * Generic button view that mirrors a view model's resource list as child views, and shows the
 * optional label and button sprite.
 */
using System.Collections.Generic;
using Elravan.Locale;

using Rambo.Gui.Controllers.Elements.Resource;

using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Buttons {
  public abstract class ResourceButtonViewBase<TViewModel, TResourceView> : ButtonView<TViewModel>
    where TViewModel : class, IResourceButtonViewModel where TResourceView : GuiView<ResourceViewModel>{
    [SerializeField] Text _text;
    [SerializeField] Transform _resourcesParent;
    [SerializeField]
    Image _buttonImage;
    [SerializeField]
    SpritesMap _buttonSprites;
    /// <summary>
    /// Kept in the same order as the view model's Resources, because add and remove callbacks
    /// address views by index.
    /// </summary>
    readonly List<TResourceView> _resourceViews = new List<TResourceView>();
    LocalizedString Text { get { return ViewModel.Text; } set { TrySetText(value); } }

    string ButtonSpriteName {
      get => ViewModel.ButtonSpriteName;
      // A null or empty name keeps the current sprite.
      set {
        if (!string.IsNullOrEmpty(value)) {
          _buttonImage.sprite = _buttonSprites[value];
        } }
    }

    protected override void PrepareBindings() {
      base.PrepareBindings();

      BindList(vm => vm.Resources, OnResourceAdded, OnResourceRemoved, OnResourcesSorted);
      Bind(() => Text, vm => vm.Text);
      Bind(() => ButtonSpriteName, vm => vm.ButtonSpriteName);
    }

    /// <summary>
    /// Inserting at the given index keeps this list aligned with the view model's list. Sibling
    /// indexes are then reapplied so the on-screen order matches.
    /// </summary>
    void OnResourceAdded(int index, ResourceViewModel resource) {
      var resourceView = GuiManager.ShowComponent<TResourceView>(_resourcesParent, resource);
      _resourceViews.Insert(index, resourceView);

      UpdateDesaturationState();
      SetSiblingIndexes(_resourceViews);
    }

    /// <summary>
    /// Looks up the view by index before removal and closes it after it is unlisted.
    /// </summary>
    void OnResourceRemoved(int index, ResourceViewModel resource) {
      var resourceView = _resourceViews[index];
      _resourceViews.RemoveAt(index);
      resourceView.Close();

      SetSiblingIndexes(_resourceViews);
    }

    void OnResourcesSorted(System.Func<ResourceViewModel, int> indexFunc) {
      // Sorts in ascending order of the index the function returns. For indices 2 and 0 the
      // difference is positive, so the second view comes first.
      _resourceViews.Sort((x, y) => indexFunc(x.ViewModel) - indexFunc(y.ViewModel));
      SetSiblingIndexes(_resourceViews);
    }

    void TrySetText(LocalizedString value) {
      // A view without a text element skips label handling.
      if (_text == null) {
        return;
      }

      if (LocalizedString.IsNullOrEmpty(value)) {
        _text.gameObject.SetActive(false);
      }
      else {
        _text.gameObject.SetActive(true);
        _text.text = value;
      }
    }
  }
}
