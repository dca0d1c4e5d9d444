/*
 * Map view for a locked clan area. It shows no menu buttons, and it re-runs level-data loading
 * whenever the map location changes. Tapping it either explains why it can't be unlocked or opens
 * the clan support market.
 */
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Common;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using UnityEngine.Events;

namespace Rambo.Views
{
    public class ClanLockedAreaView : MapItemView<ClanLockedAreaModel>
    {
        /// <summary>
        /// This is left empty with no base call, so a locked area never gets menu buttons.
        /// </summary>
        protected override void AddMenuButtons(Dictionary<Behaviours.CanvasButtonType, UnityAction> buttons)
        {
        }
        
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            // The handler is attached to the shared map model, so the unsubscribe in OnDispose is
            // needed to stop a disposed view from reacting.
            DataCenter.MapModel.LocationChanged += OnLocationChanged;
        }

        private void OnLocationChanged(MapLocationInfo mapLocationInfo, bool reload)
        {
            OnLevelDataLoaded();
        }

        protected override void OnDispose()
        {
            DataCenter.MapModel.LocationChanged -= OnLocationChanged;
            base.OnDispose();
        }

        /// <summary>
        /// The checks run in order and the first match wins. An area blocked by headquarters level
        /// shows that alert even if the member role would also block it. The alert receives hqLevel
        /// + 1, so a restriction level of 3 reads as 4.
        /// </summary>
        public override void SwitchState(bool clear = false)
        {
            InvokeObjectSelected();

            if (_model.IsUpgrageRestrictedWithHeadquartesLevel())
            {
                _model.MapItemLevelDef.upgrade.restriction.HasClanHeadquartersRestriction(out var hqLevel);
                _guiManager.ShowAlert(Elravan.Locale.LocalizedStringExtensions.Localize("carrier_locked_by_hq_warning", hqLevel + 1));
                return;
            }

            if (_model.IsUpgrageRestrictedWithPlayerRole())
            {
                _guiManager.ShowAlert(Elravan.Locale.LocalizedStringExtensions.Localize("carrier_locked_by_memberrole"));
                return;
            }

            if (!_model.IsUpgradable)
            {
                _guiManager.ShowMessage(Elravan.Locale.LocalizedStringExtensions.Localize("max_clanHeadquaters_level_reached"));
                return;
            }

            _guiManager.ShowScreen<ScreenClanMarket>().Init(Rambo.Gui.Controllers.MarketType.ClanSupport);
        }
    }
}
