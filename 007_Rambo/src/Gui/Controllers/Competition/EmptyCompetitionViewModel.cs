/*
 * View model for the inactive-competition screen; it exposes only a title, localized from a fixed
 * key and upper-cased.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Competition
{
    public class EmptyCompetitionViewModel : ViewModelBase
    {
        public EmptyCompetitionViewModel(IViewModelFactory factory)
            : base(factory)
        { }

        public LocalizedString Title =>
            "competition_not_active_title".Localize().ToUpper();
    }
}
