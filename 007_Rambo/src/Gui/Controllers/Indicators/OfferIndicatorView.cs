/*
 * Two offer indicator views share OfferIndicatorViewModel through an abstract base. The global and
 * local variants differ only in their resource path and click handling, which opens the offer
 * dialog and initializes it for global or local offers.
 */
using UnityEngine.UI;
using lanvetor;
using UnityEngine;
using Rambo.Gui.Controllers.Indicators;
using Rambo;
using Elravan.Resources;
using Elravan.SharedLogic;

namespace Rambo.Gui.Controllers.Indicators
{
    public abstract class BaseOfferIndicatorView : BaseIndicatorView<OfferIndicatorViewModel>
    {
        protected BaseOfferIndicatorView() : base()
        {
        }
    }
    
    [Resource("Gui/Indicators/GlobalOffersIndicatorView")]
    public class GlobalOfferIndicatorView : BaseOfferIndicatorView
    {
        public GlobalOfferIndicatorView() : base()
        {
        }
        
        protected override void ButtonClicked()
        {
            GuiManager.ShowDialog<OfferDialog>(true, false).InitGlobal();
        }
    }

    [Resource("Gui/Indicators/LocalOffersIndicatorView")]
    public class LocalOfferIndicatorView : BaseOfferIndicatorView
    {
        public LocalOfferIndicatorView() : base()
        {
        }

        protected override void ButtonClicked()
        {
            GuiManager.ShowDialog<OfferDialog>(true, false).InitLocal();
        }
    }
}
