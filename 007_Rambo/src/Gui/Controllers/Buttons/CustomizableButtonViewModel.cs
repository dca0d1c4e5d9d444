/*
 * Holds the sprite names and the localized text for a customizable button.
 */
using Elravan.Locale;
using JetBrains.Annotations;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Buttons {
  public sealed class CustomizableButtonViewModel : ButtonViewModel {
    public CustomizableButtonViewModel(IViewModelFactory factory) : base(factory) { }
    public string ButtonImageName { get; private set; }
    public LocalizedString ButtonText { get; private set; }
    public string ButtonIconName { get; private set; }

    /// <summary>
    /// Each property raises its own change, in the order image, text, icon, so the view updates
    /// three times per call.
    /// </summary>
    public void SetButtonParameters(string buttonImageName, LocalizedString buttonText, string buttonIconName) {
      ChangeProperty(() => ButtonImageName, buttonImageName);
      ChangeProperty(() => ButtonText, buttonText);
      ChangeProperty(() => ButtonIconName, buttonIconName);
    }
  }
}
