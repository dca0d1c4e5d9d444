/*
 * Clicking opens the inbox window and points it at the inbox item of the newest NPC chain event
 * with news.
 */
using Rambo.Gui.Controllers.Inbox;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/NpcChainIndicatorView")]
    public class NpcChainIndicatorView : BaseIndicatorView<NpcChainIndicatorViewModel>
    {
        protected override void ButtonClicked()
        {
            GuiManager.ShowDialog<InboxWindow>(true, false).Init(ViewModel.FindRelatedInboxItemId());
        }
    }
}
