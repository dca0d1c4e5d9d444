/*
 * Button view model with enabled and desaturated flags, a click entry point and a ButtonClicked
 * event.
 */
using System;
using Elravan.Common;

namespace Rambo.Gui.Controllers.Buttons;

public interface IButtonViewModel : IViewModel
{
    event Action<IButtonViewModel> ButtonClicked;
    bool IsEnabled { get; }
    bool IsDesaturated { get; }
    void OnButtonClicked();
}
