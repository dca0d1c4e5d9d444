/*
 * Guerilla facility view. While building or upgrading, it keeps the base menu. Otherwise it offers
 * Info, an upgrade button when the model can be upgraded, and the guerilla market. The discount
 * flag only changes which button type is shown; both types open the same upgrade dialog.
 */
using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Upgrade;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Rambo.Views
{
    public class GuerillaFacilityView : Common.MapItemView<GuerillaFacilityModel>
    {
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            // Only the "building" and "upgrade" states fall back to the base buttons; every other
            // state gets the facility's own set.
            if (_model.State.stateId == "building" || _model.State.stateId == "upgrade")
            {
                base.AddMenuButtons(buttons);
            }
            else
            {
                buttons.Add(CanvasButtonType.Info, OnGuerillaInfoClicked);
                if (_model.IsUpgradable)
                {
                    if (_model.IsUpgradeDiscountAvailable)
                    {
                        buttons.Add(CanvasButtonType.UpgradeDiscount, OnUpgradeClicked);
                    }
                    else
                    {
                        buttons.Add(CanvasButtonType.Upgrade, OnUpgradeClicked);
                    }
                }
                buttons.Add(CanvasButtonType.GuerillaMarket, OnGuerillaMarketClicked);
            }
        }

        private void OnGuerillaInfoClicked()
        {
            // The info dialog opens in front of any open dialog, using the def, current level and
            // the model's details for that level.
            _guiManager.TryGetOrCreate<GuerillaFacilityInfoDialog>(DisplayMode.DialogAddFront).Init(_def, _model.Level, _model.GetDetailsInfo(false));
        }

        private void OnGuerillaMarketClicked()
        {
            // The market opens as a full screen on the guerilla support market type.
            _guiManager.TryGetOrCreate<ScreenGuerillaMarket>(DisplayMode.Screen).Init(MarketType.GuerillaSupport);
        }

        private void OnUpgradeClicked()
        {
            _guiManager.ShowDialog<UpgradeDialog>().Init(_model);
        }
    }
}
