/*
 * Orders indicator views by Weight from highest to lowest, so a view with weight 160 sorts before
 * one with 30; equal weights compare as 0.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers.Indicators;

namespace Rambo.Gui.Controllers.Indicators
{
   public class IIndicatorViewComparer : Comparer<IIndicatorView>
    
    {
        public override int Compare(IIndicatorView x, IIndicatorView y)
        {
                if (x.Weight < y.Weight)
                    return 1;
                else if (x.Weight > y.Weight)
                    return -1;
            return 0;
        }
    }
}
