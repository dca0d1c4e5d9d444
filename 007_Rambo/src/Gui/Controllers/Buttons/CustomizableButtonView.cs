/*
 * Button view whose background sprite, label and icon follow a CustomizableButtonViewModel, on top
 * of the enable and desaturate behaviour of ButtonView.
 */
using Elravan.Locale;

using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Buttons {
  [Resource("Gui/Buttons/CustomizableButton")]
  public class CustomizableButtonView : ButtonView<CustomizableButtonViewModel> {
    [SerializeField]
    Image _buttonImage;
    [SerializeField]
    Text _buttonText;
    [SerializeField]
    Image _buttonIcon;
    [SerializeField]
    SpritesMap _spritesMap;

    /// <summary>
    /// The name is looked up in the serialized sprites map.
    /// </summary>
    string ButtonImageName { get { return ViewModel.ButtonImageName; } set { _buttonImage.sprite = _spritesMap.GetSprite(value); } }
    /// <summary>
    /// An empty or null text hides the label object. The text is assigned in either case.
    /// </summary>
    LocalizedString ButtonText { get { return ViewModel.ButtonText; } set { _buttonText.gameObject.SetActive(!string.IsNullOrEmpty((string)value)); _buttonText.text = value; } }
    /// <summary>
    /// An empty name hides the icon, but the map lookup still runs with that name.
    /// </summary>
    string ButtonIconName { get { return ViewModel.ButtonIconName; } set { _buttonIcon.gameObject.SetActive(!string.IsNullOrEmpty(value)); _buttonIcon.sprite = _spritesMap.GetSprite(value); } }

    protected override void PrepareBindings() {
      base.PrepareBindings();

      Bind(() => ButtonImageName, vm => vm.ButtonImageName);
      Bind(() => ButtonText, vm => vm.ButtonText);
      Bind(() => ButtonIconName, vm => vm.ButtonIconName);
    }
  }
}
