/*
 * Clan global map ship for a single clan member. Init stores the member info before the shared
 * ClanShip setup, because the popup initializer reads it. It then marks whether the member is the
 * local player and creates the level bubble and an info bubble. The member's name, war orderId and
 * a side-dependent number go into that info bubble. The preview button records the ship's position
 * in a static field, then sends the player home for their own ship or opens a preview of the
 * member's map.
 */
using System.Collections.Generic;

using Rambo.GlobalMap;
using Rambo.Models;
using static Rambo.Models.ClanInfoManager;
using Rambo.Views.Behaviours;

using lanvetor.rambo.defData;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanLightShip : ClanShip
    {
        /// <summary>
        /// Static, so it is shared by all light ships and outlives any single instance.
        /// </summary>
        private static UnityEngine.Vector3 _lastViewedItemPos;

        private ClanMemberInfo _memberInfo;
        private bool isSelf;

        #region Public methods

        /// <summary>
        /// Where the ship whose base was last previewed stands; the origin before any preview.
        /// </summary>
        public static UnityEngine.Vector3 GetLastViewedItemPos()
        {
            return _lastViewedItemPos;
        }

        public void Init(
            PlayerModel playerModel,
            DefData defs,
            bool isEnemy,
            ClanMemberInfo memberInfo
        ) {
            _memberInfo = memberInfo;

            Init(defs, isEnemy);

            // Compares the member's user id with the local player's id; decides where
            // PreviewMember goes.
            isSelf = (_memberInfo.userId == playerModel.PlayerId);

            var bubble = _menuManager.CreateBubble();
            bubble.InitLightShip(
                GetEventTriggerEntries(),
                IsEnemy,
               playerModel.GetLevelFromExp(memberInfo.playerInfo.Experience));

            int orderId = 0;
            // Enemy: the win points for the member's win count, where a null count counts as 0.
            // With winPoints [10, 20, 30], two wins give 30. A count at or beyond the array length
            // leaves 0.
            if (IsEnemy) {
                int winCount = memberInfo.warMember.winsCount.GetValueOrDefault();
                if (winCount < defs.clanWar.winPoints.Length) {
                    orderId = defs.clanWar.winPoints[winCount];
                }
            } else {
                // Own side: attacks left, so a maximum of 3 with 1 used gives 2.
                orderId = defs.clanWar.maxAttacksCount - memberInfo.warMember.attacksUsed;
            }
            _menuManager.CreateInfoBubble(
                _memberInfo.playerInfo.Name,
                _memberInfo.warMember.orderId,
                orderId,
                IsEnemy);
        }
        #endregion

        #region ClanShip overrides

        protected override IPopupInitializer GetPopupInitializer(DefData defs)
        {
            return new LightShipPopupInitializer(defs, _memberInfo, IsEnemy);
        }

        protected override Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> GetMenuButtons()
        {
            return new Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction>
            {
                { CanvasButtonType.PreviewBase, PreviewMember }
            };
        }

        #endregion

        private void PreviewMember()
        {
            // Stored before leaving so it can be read back through GetLastViewedItemPos.
            _lastViewedItemPos = transform.position;
            if (isSelf) {
                GameStateManager.ReturnHome();
            } else {
                GameStateManager.MapClanPreview(_memberInfo.userId, _memberInfo.playerInfo.MapId);
            }
        }
    }
}
