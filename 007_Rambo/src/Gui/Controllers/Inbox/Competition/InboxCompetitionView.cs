/*
 * Inbox entry for a competition; its button opens the competition selector dialog and selects the
 * competition this message points to.
 */
using Rambo.Common;
using Rambo.Gui.Controllers.Competition.CompetitionSelector;

namespace Rambo.Gui.Controllers.Inbox.Competition
{
    [Resource("Gui/InboxWindow/InboxCompetitionView")]
    class InboxCompetitionView : InboxTimebasedView<InboxCompetitionViewModel>
    {
        protected override void OnBtnClick()
        {
            GuiManager.ShowDialog<CompetitionSelectorView>().SelectCompetition(ViewModel.CompetitionId);
        }
    }
}
