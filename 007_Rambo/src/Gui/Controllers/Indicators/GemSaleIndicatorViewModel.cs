/*
 * Gem sale indicator view model that derives its countdown end from the current sale data. It uses
 * -1 when there is no sale data, which stops the base timer, and otherwise the sale's gem end
 * time.
 */
using lanvetor.rambo.gameData;
using Elravan.Common;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Services;
using Elravan.Network;
using Elravan.Utils;
using Rambo;
using System.Collections.Generic;
using Rambo.SharedLogic;
using Rambo.Utils;
using Elravan.Rambo.Resources;
using Rambo.Gui;
using Rambo.Configuration;
using Elravan.Locale;
using Rambo.Clan;
using Rambo.Models;
using Rambo.Social;
using Elravan.Gui;

namespace Rambo.Gui.Controllers.Indicators
{
    public class GemSaleIndicatorViewModel : SaleIndicatorViewModel
    {
        public GemSaleIndicatorViewModel (IViewModelFactory factory) : base(factory)
        {
        }

        protected override void SetEndTime()
        {
            if (_saleData == null)
            {
                EndTime = -1;
            }
            else
            {
                // A missing gemEndTime yields 0, which is not positive, so no countdown starts
                // either.
                EndTime = (double)_saleData.type.gem.gemEndTime.GetValueOrDefault();
            }
        }
    }
}
