/*
 * Inbox event indicator view whose click opens the inbox window on the message its view model was
 * set up with.
 */
using Rambo.Tutorial;
using Rambo.Gui.Controllers.Inbox;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/InboxEventIndicatorView")]
    public class InboxEventIndicatorView : BaseIndicatorView<InboxEventIndicatorViewModel>
    {
        protected override void ButtonClicked()
        {
            GuiManager.ShowDialog<InboxWindow>().Init(ViewModel.InboxItemId);
        }
    }
}
