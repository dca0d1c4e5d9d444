/*
 * Fills a hero cell popup for one map item. It positions the popup, reads the cell's hero-parts
 * definition, and asks the global map model for the rewards to show and the first sorted one. It
 * passes these to the popup together with the definition's cost and the player's attack cost. A
 * cooldown timer is set only for cells taken over at least once. IsReadyToBeCreated guards the
 * reward data that Init dereferences.
 */
using System.Collections.Generic;
using Elravan.Log;
using Rambo.GlobalMap.HeroPartsCell;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
    public class GlobalMapItemHeroCellPopupInitializer : IPopupInitializer
    {
        private readonly GlobalMapItem _item;
        private readonly Rambo.SharedLogic.ISharedLogic _logic;
        private readonly IDataCenter _dataCenter;

        public GlobalMapItemHeroCellPopupInitializer(GlobalMapItem item, Rambo.SharedLogic.ISharedLogic logic, IDataCenter dataCenter)
        {
            _item = item;
            _logic = logic;
            _dataCenter = dataCenter;
        }

        public virtual string PrefabId => "Gui/GlobalMap/HeroCellPopup";
        public bool IsReadyToBeCreated => _item != null && _item.Reward != null && _item.Reward.heroCellReward != null;

        public void Init(GameObject popupObject, Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor,
            Dictionary<CanvasButtonType, UnityAction> entries, double timer = 0)
        {
            var heroCellPopup = popupObject.GetComponent<HeroCellPopup>();
            // Positioning happens before the definition check, so a wrong definition type leaves a
            // placed but otherwise empty popup.
            heroCellPopup.Init(followPoint, topAnchor, bottomAnchor);
            var cellDef = _item.Def as GlobalMapCellHeroPartsDef;
            if (cellDef == null)
            {
                Tracer.LogError("Invalid CellDefType for heroCell", TagType.Map);
                return;
            }
            KeyValuePair<string, int>? firstSortedReward;
            var rewards = _dataCenter.GlobalMapModel.GetAvailableDataForHeroCellReward(cellDef.heroCellReward, out firstSortedReward,
                _item.CellId, _item.Reward.heroCellReward);
            var cost = PlayerResources.Create(cellDef.cost);
            // Parts mode is chosen when the hero cell reward lists parts; otherwise the reward is
            // shown as chests.
            heroCellPopup.Init(_logic, _item.Reward.heroCellReward.parts != null ? HeroCellPopup.HeroCellRewardType.Parts
                : HeroCellPopup.HeroCellRewardType.Chests, rewards, firstSortedReward, cost, null,  entries,
                HeroCellPopup.HeroCellPopUpType.Ready, _dataCenter.PlayerModel.AttackCost);
            if (_item.IsEverTakeover == false)
            {
                return;
            }
            // The remaining cooldown is takeover time plus cooldown minus now. For example, 1000 +
            // 300 - 1200 gives 100; once the cooldown has passed the result is negative and is
            // passed on unchanged.
            long cd = (long)(_item.TakeoverTime + cellDef.cooldownTime) - _logic.TimeProvider.GetTime();
            heroCellPopup.SetCooldownTimer(cd);
        }
    }
}
