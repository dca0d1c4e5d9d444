/*
 * Base view for buttons: it binds a view model's enabled and desaturated flags to the Unity Button
 * and a desaturation effect, and forwards clicks to the view model.
 */
using JetBrains.Annotations;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Buttons {
  public abstract class ButtonView<T> : GuiView<T> where T : class, IButtonViewModel {
    [SerializeField]
    Button _button;

    /// <summary>
    /// The setter ignores its value for desaturation: UpdateDesaturationState re-reads both flags
    /// from the view model.
    /// </summary>
    bool IsEnabled { get { return ViewModel.IsEnabled; } set { _button.enabled = value; UpdateDesaturationState(); } }

    bool IsDesaturated { get { return ViewModel.IsDesaturated; } set { UpdateDesaturationState(); } }

    /// <summary>
    /// The button is greyed when it is desaturated or disabled.
    /// </summary>
    protected void UpdateDesaturationState() {
      var shouldBeDisabled = ViewModel.IsDesaturated || !ViewModel.IsEnabled;
      GuiEffect.DesaturateEnable(shouldBeDisabled, _button.gameObject, this);
    }

    protected override void PrepareBindings() {
      base.PrepareBindings();

      Bind(() => IsEnabled, vm => vm.IsEnabled);
      Bind(() => IsDesaturated, vm => vm.IsDesaturated);
    }

    public override void OnCreate() {
      base.OnCreate();

      // Clearing first keeps a repeated OnCreate from stacking handlers, but it also drops
      // listeners set in the inspector.
      _button.onClick.RemoveAllListeners();
      _button.onClick.AddListener(OnButtonClicked);
    }

    protected virtual void OnButtonClicked() => ViewModel.OnButtonClicked();
  }
}
