/*
 * Shows a hero-parts cell on the global map as an enemy player cell with its own menu, popup and
 * reward bubble. UpdateBubble reads the cell's reward from the open-cell model and picks a hero
 * small icon for a parts reward or an ability card icon otherwise. While the cell's post-takeover
 * cooldown is running, it schedules a global tick at the cooldown end, and that tick runs
 * UpdateBubble again through RevealHeroPartsCellIcon. The pending tick sits in a single field that
 * is disposed before each reschedule and on dispose, so at most one is outstanding.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
    public class HeroCellView : EnemyPlayerView
    {
        /// <summary>
        /// Handle to the scheduled reveal tick, or null when none is pending.
        /// </summary>
        private ITickEvent _revealHeroPartsCellIconTick;

        public override void Init(
            ISharedLogic logic,
            GlobalMapItem model,
            IDataCenter dataCenter,
            IGuiManager guiManager,
            ITickScheduler tickScheduler
        )
        {
            _logic = logic;
            base.Init(logic, model, dataCenter, guiManager, tickScheduler);
            gameObject.SetActive(true);
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.PreviewBase, Preview);
            buttons.Add(CanvasButtonType.StartBattle, StartBattle);

            // The change-enemy button is offered only when the base view allows changing enemies.
            if (_canChangeEnemy)
                buttons.Add(CanvasButtonType.ChangeEnemy, ChangeEnemy);
        }
        /// <summary>
        /// No popup is built for a cell without a model.
        /// </summary>
        protected override IPopupInitializer CreatePopupInitializer() =>
                _model != null
                    ? new GlobalMapItemHeroCellPopupInitializer(_model, _logic, DataCenter)
                    : null;

        /// <summary>
        /// Runs at the cooldown end: it redraws the bubble, then drops the handle of the tick that
        /// just fired.
        /// </summary>
        private void RevealHeroPartsCellIcon()
        {
            UpdateBubble();

            _revealHeroPartsCellIconTick?.Dispose();
            _revealHeroPartsCellIconTick = null;
        }

        /// <summary>
        /// The player's map id wins over the NPC's; a cell with neither throws.
        /// </summary>
        protected override string EnemyMapId
        {
            get
            {
                if (_model.PlayerMapId != null)
                    return _model.PlayerMapId;

                if (_model.NpcMapId != null)
                    return _model.NpcMapId;

                throw new Exception("no id to switch");
            }
        }

        protected override void OnDispose()
        {
            _revealHeroPartsCellIconTick?.Dispose();
            _revealHeroPartsCellIconTick = null;
            base.OnDispose();
        }

        public override void UpdateBubble()
        {
            if (_menuManager == null)
                return;

            if (_model == null)
                return;

            var mapItem = DataCenter.GlobalMapModel.GetOpenCell(_model.CellId);

            // A cell whose def is not a hero-parts def, or which has no hero-cell reward, keeps
            // its current bubble.
            if (_logic == null || !(_cellDef is GlobalMapCellHeroPartsDef) || mapItem.Reward == null ||
                mapItem.Reward.heroCellReward == null)
                return;

            // A reward without parts is treated as an ability reward, so its abilities entry is
            // expected to be present.
            var icon = mapItem.Reward.heroCellReward.parts != null
                ? _logic.Defs.heroes[mapItem.Reward.heroCellReward.parts.defId].smallIcon
                : _logic.Defs.heroAbilityCards[mapItem.Reward.heroCellReward.abilities.defId].icon;

            // -1 means no reveal countdown; it stays so when the def has no cooldown or the
            // cooldown is over.
            var revealTill = -1d;

            if (_cellDef.cooldownTime.HasValue)
            {
                // Example: TakeoverTime 10000 plus cooldownTime 5000 gives an end of 15000. At
                // time 12000, (15000 - 12000) / 1000 = 3 > 0, so a reveal tick is scheduled for
                // 15000. A cell never taken over gets 0 and no tick.
                var endCooldownTime = _model.TakeoverTime + _cellDef.cooldownTime.Value;
                var currentCooldownTime = _model.IsEverTakeover ? (endCooldownTime - _logic.TimeProvider.GetTime()) / 1000 : 0;
                if (currentCooldownTime > 0)
                {
                    revealTill = endCooldownTime;
                    _revealHeroPartsCellIconTick?.Dispose();
                    _revealHeroPartsCellIconTick =
                        _logic.GlobalTicks.AddAt(revealTill, RevealHeroPartsCellIcon);
                }
            }

            var bubble = _menuManager.GetBubble();
            // The remaining time is revealTill minus now, cast to long without the /1000 used
            // above. In the example, 15000 - 12000 = 3000. The bubble shows its timer only when
            // this value is positive.
            var bubbleTimerS = revealTill > 0 ? (long) (revealTill - _logic.TimeProvider.GetTime()) : -1L;
            bubble.InitHeroPartsCellBubble(
                mapItem.Reward.heroCellReward.parts != null ? GlobalItemBubble.RewardType.Parts : GlobalItemBubble.RewardType.Ability,
                icon, bubbleTimerS > 0, GetCallbacksMap());
            bubble.SetRevealTimer(bubbleTimerS, 0);
        }
    }
}
