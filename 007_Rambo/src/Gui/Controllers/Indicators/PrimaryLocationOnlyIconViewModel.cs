/*
 * Indicator view model base that hides the indicator unless both its base tutorial-and-force check
 * and IsShowableMapState pass.
 */
using Rambo.Tutorial;
using Elravan.Common;
using Rambo.SharedLogic;
using Elravan.Gui;

namespace Rambo.Gui.Controllers.Indicators
{
    public abstract class PrimaryLocationOnlyIconViewModel : BaseIndicatorViewModel
    {
        protected PrimaryLocationOnlyIconViewModel(IViewModelFactory factory) : base(factory)
        {}

        public override bool Visible
        {
            get 
            {
                if (!base.Visible || !IsShowableMapState())
                {
                    return false;
                }
                return true;
            }
        }
    }
}
