/*
 * Shows a timed offer that sells one resource at a discount for real currency, taken from the
 * player's resourceSale state. Init picks an icon and name by the amount, fills in the prices and
 * sends an open-window statistic event. It also registers a tick that closes the dialog at the
 * sale's end time. Buy confirms the price and calls the purchase command. TryToShowForcedDialog
 * decides whether to open the dialog on its own.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Linq;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Statistic;
using Rambo.Tools;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Rambo.Resource("Gui/ResourceSaleDialog")]
    public class ResourceSaleDialog : GuiController
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _resAmount;
        [SerializeField] private Text _oldPrice;
        [SerializeField] private Text _discountedPrice;
        [SerializeField] private Text _discount;
        [SerializeField] private Image _smallIcon;
        [SerializeField] private Image _largeIcon;
        [SerializeField] private SpritesMap _sprites;
    
        /// <summary>
        /// Global tick that closes the dialog when the sale ends; disposed and replaced on each
        /// Init and disposed in OnDispose.
        /// </summary>
        private ITickEvent _tick;

        private int _cost;
        private int _resAmt;
        private string _resType;

        public void Init()
        {
            var s = _logic.Data.self.resourceSale;
            // Init may only be called while a sale exists in the user state.
            if (s == null) throw new Exception("No resource sale in user state");

            _tick?.Dispose();
            _tick = _logic.GlobalTicks.AddAt(s.endTime, Close);
            
            var defs = _logic.Defs.resourceSales;

            _resType = s.resourceType;
            _resAmt = s.resourceAmount.Value;

            var resDef = defs.resources[_resType];
            // Levels are amount thresholds sorted ascending. The last threshold strictly below the
            // amount picks the icon and name, and the lowest threshold is the default. With
            // thresholds 0, 1000 and 5000, an amount of 1000 picks 0, because 1000 is not above
            // 1000.
            var lvls = resDef.Keys.ToList();
            lvls.Sort();

            var icon = resDef[lvls[0]].icon;
            var name = resDef[lvls[0]].name;
            foreach (var lvl in lvls)
            {
                if (_resAmt > lvl)
                {
                    icon = resDef[lvl].icon;
                    name = resDef[lvl].name;
                }
                else break;
            }

            _largeIcon.SetLoadableSprite(icon);
            _smallIcon.sprite = _sprites.GetSprite(_resType);

            _name.text = name.Localize();
            _resAmount.text = _resAmt.SplitNumber();
            _oldPrice.text = s.goldCost.Value.SplitNumber();
            // The discounted price is cut to an integer: 30% off 999 gives 699.3, stored as 699.
            _cost = (int)((100 - s.discount) * s.goldCost / 100d);
            _discountedPrice.text = _cost.SplitNumber();
            _discount.text = $"{s.discount}%";

            SetStatistic(s);
        }

        private void SetStatistic(ResourceSaleData saleData)
        {
            if (StatisticSystem.TryCreateEvent(out Statistic.Events.OpenWindowEvent showEvent))
            {
                showEvent.ReasonType = "ResourcesSaleOffer";
                showEvent.ReasonSubType = _resType;
                showEvent.CohortGroup = saleData.group.ToString();
                showEvent.Stage = saleData.discount.ToString();
                StatisticSystem.SendEvent(showEvent);
            }
        }

        public void Buy()
        {
            var dialog = _guiManager.ShowDialog<SimpleDialog>(true);
            // The resource's localized name uses its type with "2" appended as the key.
            dialog.InitOkDialog("market_item_builder_buy_dialog_title".Localize(), "resource_sale_purchase_desc".Localize(_resAmt, (_resType+"2").Localize()), _cost.ToString().AsLocalized());
            dialog.InitCostCheck(PlayerResources.Create("real", _cost));
            dialog.OnOkCallback += () =>
            {
                // After a successful purchase, a positive overhead also shows an alert and runs
                // the map's pickups before the dialog closes.
                _logic.Commands.PurchaseResourceSale(overhead =>
                {
                    _guiManager.ShowWarning("resource_sale_resources_bought".Localize());
                    if (overhead > 0)
                    {
                        _guiManager.ShowAlert("resource_sale_resources_overhead".Localize());
                        _dataCenter.MapView.RunPickups();
                    }
                    
                    Close();
                });
            };
        }

        protected override void OnDispose()
        {
            _tick?.Dispose();
            _tick = null;
            
            base.OnDispose();
        }

        /// <summary>
        /// Does nothing during the tutorial, when there is no sale, after the sale ends, or unless
        /// the sessions since the sale started are a multiple of forceShowAtSession. With a value
        /// of 3, the sale starting session and sessions 3 and 6 after it show the dialog.
        /// </summary>
        public static void TryToShowForcedDialog(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager)
        {
            if (dataCenter.Tutorial.IsTutorActive) return;

            var s = logic.Data.self.resourceSale;
            if (s == null ||
                s.endTime < logic.TimeProvider.GetTime() ||
                (logic.Data.self.sessionNumber - s.startSession) % logic.Defs.resourceSales.forceShowAtSession != 0) return;
            
            guiManager.ShowDialog<ResourceSaleDialog>(true).Init();
        }
    }
}
