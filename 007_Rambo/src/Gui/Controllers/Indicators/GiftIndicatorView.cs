/*
 * Gift indicator view whose click opens the inbox window on the first inbox message that carries a
 * reward.
 */
using Elravan.Gui;
using Rambo.Gui.Controllers.Inbox;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/GiftIndicator")]
    public class GiftIndicatorView : BaseIndicatorView<GiftIndicatorViewModel>
    {
        protected override void ButtonClicked()
        {
            GuiManager.ShowDialog<InboxWindow>().Init(ViewModel.GetGiftInboxId());
        }
    }
}
