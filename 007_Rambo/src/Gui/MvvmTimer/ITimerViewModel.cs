/*
 * Timer view model with a localized description and a time-left value.
 */
using Elravan.Common;
using Elravan.Locale;

namespace Rambo.Gui.MvvmTimer {
    public interface ITimerViewModel : IViewModel {
        LocalizedString Description { get; }
        double TimeLeft { get; }
    }
}
