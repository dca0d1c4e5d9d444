/*
 * Gem sale indicator view whose click opens the gem sale screen through ScreenPlayerMarket with
 * this view's GuiManager.
 */
using lanvetor.rambo.gameData;
using Rambo.Services;
using Rambo.Gui.Controllers.Inbox;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/GemSaleIndicatorView")]
    public sealed class GemSaleIndicatorView : BaseIndicatorView<GemSaleIndicatorViewModel>
    {
        protected override void ButtonClicked()
        {
            ScreenPlayerMarket.GoToGemSale(GuiManager);
        }
    }
}
