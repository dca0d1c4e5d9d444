/*
 * View model for a plain button that raises ButtonClicked and exposes enabled and desaturated
 * flags. ButtonView reads these flags and reacts to their changes.
 */
using System;
using Elravan.Locale;
using JetBrains.Annotations;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Buttons {

  public class ButtonViewModel : ViewModelBase, IButtonViewModel {
    public ButtonViewModel(IViewModelFactory factory) : base(factory) { }

    public event Action<IButtonViewModel> ButtonClicked;
    public bool IsEnabled { get; private set; }
    public bool IsDesaturated { get; private set; }

    public virtual void OnButtonClicked() => ButtonClicked?.Invoke(this);

    public override void OnContainerSet() {
      base.OnContainerSet();

      // IsEnabled stays false until a container is set.
      IsEnabled = true;
    }

    /// <summary>
    /// ChangeProperty assigns the value and raises the change that bound views react to.
    /// </summary>
    public void SetEnabled(bool value) {
      ChangeProperty(() => IsEnabled, value);
    }


    public void Desaturate(bool enabled) {
      ChangeProperty(() => IsDesaturated, enabled);
    }
  }
}
