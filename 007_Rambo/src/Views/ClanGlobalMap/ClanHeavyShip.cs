/*
 * Clan global map ship that represents a whole clan. Init stores the clan data and the own clan
 * before the shared ClanShip setup, because that setup asks for the popup initializer, which reads
 * both fields. It then creates the heavy-ship bubble with the clan level and adds a health bar. An
 * enemy ship opens the clan-versus-clan popup; the own ship opens the light-ship popup with the
 * carrier caption. Both offer a button that leads to the carrier.
 */
using System.Collections.Generic;

using Rambo.GlobalMap;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Views.Behaviours;

using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanHeavyShip : ClanShip
    {
        private ClanDataBase _clanData;
        private ClanDataBase _ownClan;

        #region Public methods

        public void Init(
            ClanManager clanManager,
            DefData defs,
            bool isEnemy,
            ClanDataBase clanData
        ) {
            _clanData = clanData;
            _ownClan = clanManager.OwnClan;

            // Needs _clanData and _ownClan already set, since it calls GetPopupInitializer.
            Init(defs, isEnemy);

            GlobalItemBubble bubble = _menuManager.CreateBubble();
            bubble.InitHeavyShip(
                GetEventTriggerEntries(),
                _clanData,
                defs,
                IsEnemy,
                clanManager.GetLevel(_clanData.exp));

            // Health starts full. A destroyed own carrier gives 0. Otherwise a damage state on map
            // item 1 is scaled from a 0–10000 range, so a startPercent of 7500 gives 0.75.
            float healthPercent = 1f;

            if (_clanData.war.ownCarrierDestroyed == true) {
                healthPercent = 0f;
            } else if (_clanData.map.items[1].damageState != null) {
                healthPercent = _clanData.map.items[1].damageState.startPercent / 10000f;
            }

            _menuManager.AddProgressBar(healthPercent);
        }

        #endregion

        #region ClanShip overrides

        protected override IPopupInitializer GetPopupInitializer(DefData defs)
        {
            if (IsEnemy) {
                return new HeavyShipPopupInitializer(_clanData, _ownClan);
            } else {
                return new LightShipPopupInitializer(defs, Elravan.Locale.Locale.TryGet("carrier"));
            }
        }

        protected override Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> GetMenuButtons()
        {
            return new Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction>
            {
                { CanvasButtonType.PreviewBase, GotoCarrier }
            };
        }

        #endregion

        private void GotoCarrier()
        {
            // Opens the carrier of the clan this ship represents.
            GameStateManager.GoToCarrier(_clanData, null);
        }
    }
}
