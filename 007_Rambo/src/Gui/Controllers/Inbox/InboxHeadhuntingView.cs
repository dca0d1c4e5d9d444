/*
 * Headhunting inbox body view whose button opens the clan info dialog on its HeadHunting tab;
 * timing and availability come from its view model.
 */
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Inbox.ButtonSlot;

namespace Rambo.Gui.Controllers.Inbox
{
    [Resource("Gui/InboxWindow/InboxHeadhuntingView")]
    internal class InboxHeadhuntingView : InboxTimebasedView<InboxHeadhuntingViewModel>
    {
        protected override void OnBtnClick()
        {
            GuiManager.ShowDialog<ClanInfoDialog>().Init(currentTab: ClanInfoDialog.Tab.HeadHunting);
        }
    }
}
