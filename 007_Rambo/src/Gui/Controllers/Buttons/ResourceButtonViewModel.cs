/*
 * Button view model that carries a list of child resource view models plus text, a sprite name and
 * enabled and desaturated flags. List changes are reported per item, so the view can add or remove
 * matching child views by index.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;

using JetBrains.Annotations;
using Rambo.Gui.Controllers.Elements.Resource;
using Rambo.Models;

namespace Rambo.Gui.Controllers.Buttons {
  public class ResourceButtonViewModel : ViewModelBase, IResourceButtonViewModel {
    public ResourceButtonViewModel(IViewModelFactory factory) : base(factory) {
      Resources = new List<ResourceViewModel>();
      // Unlike ButtonViewModel, the button starts enabled as soon as it is constructed.
      IsEnabled = true;
    }

    public event Action<IButtonViewModel> ButtonClicked;
    public List<ResourceViewModel> Resources { get; private set; }
    public LocalizedString Text { get; private set; }
    public string ButtonSpriteName { get; private set; }
    public bool IsEnabled { get; private set; }

    public bool IsDesaturated {get; private set;}

    public void SetText(LocalizedString text) => ChangeProperty(() => Text, text);

    /// <summary>
    /// Appends and reports the new index. A third resource is reported at index 2.
    /// </summary>
    public void AddResource(ResourceDataProvider resourceDataProvider) {
      var viewModel = CreateChildViewModel<ResourceViewModel>();
      viewModel.Init(resourceDataProvider);

      Resources.Add(viewModel);
      ItemAdded(() => Resources, viewModel, Resources.Count - 1);
    }

    /// <summary>
    /// Existing resources are always cleared first, so a null argument leaves the button with no
    /// resources.
    /// </summary>
    public void SetResources(PlayerResources resources) {
      ClearCurrentResources();

      if(resources == null) return;
      foreach (var pair in resources) {
        // Each entry's value and key are passed as the provider's amount and resource id, in that
        // order.
        AddResource(new ImmutableResourceDataProvider(pair.Value, pair.Key));
      }
    }

    void ClearCurrentResources() {
      // Removing from the end means each reported index still matches that item's position, which
      // the view relies on when it removes its view at the same index.
      for (var i = Resources.Count - 1; i >= 0; i--) {
        var resource = Resources[i];
        Resources.RemoveAt(i);
        ItemRemoved(() => Resources, resource, i);
        // Disposed after the removal is reported, so the view closes its child view first.
        resource.Dispose();
      }
    }

    public void SetButtonSpriteName(string buttonSpriteName) => ChangeProperty(() => ButtonSpriteName, buttonSpriteName);

    public void OnButtonClicked() => ButtonClicked?.Invoke(this);

    public void SetIsEnabled(bool isEnabled) =>ChangeProperty(() => IsEnabled, isEnabled);

    public void Desaturate(bool enabled) {
      ChangeProperty(() => IsDesaturated, enabled);
    }

    protected override void OnDispose() {
      // Dropping subscribers on dispose stops clicks from reaching old handlers.
      ButtonClicked = null;
      base.OnDispose();
    }
  }
}
