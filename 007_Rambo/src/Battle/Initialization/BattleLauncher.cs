/*
 * Gates the start of a battle behind a series of checks, then creates a BattleManager and passes
 * itself to it as the IBattleHelper. The public TryStartBattle stores the caller's callback and
 * runs the private TryStartBattle. That method checks three things in order: there must be units,
 * any active shield must be confirmed, and the attack cost must be paid unless the attack is free.
 * StartBattle then builds the manager, gives it this launcher's container and hooks its End event.
 * It invokes the stored callback and calls Init. Subclasses supply the start-battle tasks, extra
 * statistic fields and the virtual properties that select NPC, map, clan, shield and cost
 * behaviour.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Initialization;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using lanvetor.rambo.clanData;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Server;

namespace Rambo.Battle.Initialization {

    public abstract class BattleLauncher : ContainerDependent, IBattleHelper {

        /// <summary>
        /// Holds the callback from the public TryStartBattle. StartBattle invokes it with the new
        /// manager before Init, so the caller can reach the manager before initialization begins.
        /// </summary>
        private System.Action<BattleManager> _startBattleCallback;
        /// <summary>
        /// Set when the player answers Yes in the shield dialog. No shown code resets it, so later
        /// retries on this launcher skip the shield prompt.
        /// </summary>
        private bool _shieldRemovalConfirmed;

        protected BattleLauncher(IContainerDependent containerDependent) {
            // SpendReal starts false. TrySpendResources can set it only once the resource tool
            // calls back.
            SpendReal = false;
            // Gives this launcher the container of the passed dependent. The service properties
            // below resolve everything through that container.
            containerDependent.ShareContainer(this);
        }

        protected abstract void AddStartBattleTasks(TaskQueue<ICommonTask> queue);

        protected abstract void FillEventData(BattleEventBase evt, bool? win);

        ServerCommandTask IBattleHelper.TryLockMap() {
            // NPC battles never lock a map. The null result makes BattleManager.Init go straight
            // to switching to the map.
            return !IsNpc ? LockMap() : null;
        }

        IProcessingTask IBattleHelper.SwitchToBattle() {
            return Logic.Switch(MapId, IsNpc);
        }

        void IBattleHelper.AddStartBattleTasks(TaskQueue<ICommonTask> queue) {
            AddStartBattleTasks(queue);
        }

        void IBattleHelper.FillEventData(BattleEventBase evt, bool? win) {
            // The shared fields are written before the subclass hook runs, so a subclass can
            // overwrite them. When the clan is null, the minimum clan level and rating are left at
            // whatever the event already holds.
            evt.IsNpc = IsNpc;
            if (Logic.Clan != null) {
                evt.MinClanLevel = Logic.Clan.minLevel;
                evt.MinClanRating = Logic.Clan.minRating;
            }

            FillEventData(evt, win);
        }

        ScreenBattleEntry IBattleHelper.GetScreenBattleEntry() {
            return CreateScreenBattleEntry();
        }

        string IBattleHelper.GetCloseButtonText() {
            return GetCloseButtonText();
        }

        Dictionary<int, SquadModel> IBattleHelper.GetSquads() {
            return GetSquads();
        }

        #region Settings

        private bool IsShieldActive {
            get { return DataCenter.BuffModel.IsBuffOfTypeActive("shield"); }
        }

        /// <summary>
        /// The attack is priced in "bucks", using the amount in PlayerModel.AttackCost.
        /// </summary>
        private PlayerResources AttackCost {
            get { return PlayerResources.Create("bucks", DataCenter.PlayerModel.AttackCost); }
        }

        #endregion

        #region Services

        /// <summary>
        /// Each access resolves the service from the container again; none of these properties
        /// caches its value.
        /// </summary>
        protected ISharedLogic Logic {
            get { return Container.Use<ISharedLogic>(); }
        }

        protected IDataCenter DataCenter {
            get { return Container.Use<IDataCenter>(); }
        }

        protected IGuiManager GuiManager {
            get { return Container.Use<IGuiManager>(); }
        }

        protected ITransitionService TransitionService {
            get { return Container.Use<ITransitionService>(); }
        }

        #endregion

        #region Virtual properties

        /// <summary>
        /// Becomes true when the resource tool reports that the player's own resources were not
        /// enough. Subclasses can read it after the battle starts.
        /// </summary>
        protected bool SpendReal { get; private set; }

        protected virtual bool IsNpc { get { return false; } }

        protected virtual string MapId { get { return null; } }

        protected virtual string ClanId { get { return null; } }

        protected virtual bool IgnoreShield { get { return false; } }

        protected virtual bool IsFreeAttack { get { return false; } }

        #endregion

        #region Locking

        private ServerCommandTask LockMap() {
            // A null or empty MapId is a hard error here. Only non-NPC launchers reach this
            // method, through TryLockMap.
            if (string.IsNullOrEmpty(MapId)) {
                throw new System.InvalidOperationException("Can't lock map: mapId is undefined!");
            }
            
            ServerCommandTask task = Logic.ServerCommands.LockMap(MapId, ClanId, null);
            // Blocks the UI with an overlay while the lock command is running.
            GuiManagerTools.ShowTaskBlockingOverlay(GuiManager, task);
            return task;
        }

        #endregion

        #region Battle methods

        private BattleManager CreateBattleManager() {
            BattleManager manager = new BattleManager();
            // The manager resolves its services from this shared container, so this must happen
            // before Init.
            Container.ShareContainer(manager);
            return manager;
        }

        private void StartBattle() {
            BattleManager battleManager = CreateBattleManager();
            // The order is: subscribe to End, invoke the callback, then Init. Init can start
            // switching to the map at once when no lock task exists, so the earlier steps must
            // already be done.
            battleManager.End += BattleEnd;

            if (_startBattleCallback != null) {
                _startBattleCallback.Invoke(battleManager);
            }

            battleManager.Init(this);
        }

        #endregion


        private bool HasUnits() {
            SquadsModel squads = DataCenter.SquadsModel;
            // Returns true on the first non-empty squad. With no squads, or only empty ones, the
            // result is false.
            foreach(SquadModel squad in squads) {
                if (!squad.IsEmpty()) {
                    return true;
                }
            }
            return false;
        }

        private void GoToTrainingGround() {
            TransitionService.GoToTrainingGround();
        }

        private void ScreenMarketShowed() {
            // Runs when the resource tool opens the market. Closing the market then reopens the
            // global screen or the last preview screen, depending on the current game state. In
            // any other state no close handler is added.
            GuiManager.TryGet<ScreenMarket>(screenMarket => {
                if (GameStateTools.IsGlobalMap(GameStateManager.GameState)) {
                    screenMarket.CloseCallback += () => {
                        GuiManager.ShowScreen<ScreenGlobal>().Init();
                    };
                } else if (GameStateTools.IsPreview(GameStateManager.GameState)) {
                    screenMarket.CloseCallback += () => {
                        ((Gui.Controllers.PreviewScreens.ScreenPreviewViewModel)GuiManager.Show(GameStateManager.LastScreenPreviewType).GetViewModel()).Reinit();
                    };
                }
            });
        }

        private void TrySpendResources(System.Action callback) {
            // When the tool calls back, the enough flag only sets SpendReal; the battle start runs
            // in both cases.
            ResourceSpendTool.Process(AttackCost, GuiManager, DataCenter.PlayerModel.GetResourcesCost, DataCenter.PlayerModel.Resources, (enough, builders) => {
                    SpendReal = !enough;
                    callback();
                }, ScreenMarketShowed);
        }

        private bool CheckShield() {
            // Returns true to continue. If a shield is active and not ignored, it shows a Yes/No
            // dialog and returns false. Yes sets the confirmation flag and re-runs TryStartBattle,
            // which now passes this check; No does nothing further.
            if (IgnoreShield || !IsShieldActive || _shieldRemovalConfirmed) {
                return true;
            }

            SimpleDialog dialog = GuiManager.ShowDialog<SimpleDialog>(true, false);
            dialog.InitYesNoDialog(
                    "dialog_attack_with_shield_title".Localize(),
                    "dialog_attack_with_shield_description".Localize(),
                    "start_battle".Localize(),
                    "stop_button".Localize()
                    );
            dialog.OnYesCallback += delegate() {
                _shieldRemovalConfirmed = true;
                TryStartBattle();
            };
            return false;
        }

        private void TryStartBattle() {
            // The re-run after the shield dialog also repeats the unit check, so units that
            // disappeared in between still stop the start.
            if (!CheckState()) {
                return;
            }

            if (!CheckShield()) {
                return;
            }

            if (!IsFreeAttack) {
                TrySpendResources(StartBattle);
            } else {
                StartBattle();
            }
        }

        protected virtual ScreenBattleEntry CreateScreenBattleEntry() {
            return new ScreenBattleEntry();
        }

        protected virtual string GetCloseButtonText() {
            return "battle_end_button";
        }

        protected virtual Dictionary<int, SquadModel> GetSquads() {
            // Keys each squad by its Id. Two squads with the same Id would make ToDictionary
            // throw.
            return DataCenter.SquadsModel.ToDictionary(model => model.Id);
        }

        protected virtual bool CheckState() {
            if (HasUnits()) {
                return true;
            }

            // With no units, the player is offered a jump to the training ground instead, and the
            // start is cancelled.
            SimpleDialog dialog = GuiManager.ShowDialog<SimpleDialog>(true, false);
            dialog.InitYesNoDialog(
                "battle_no_units_dialog_title".Localize(),
                "battle_no_units_dialog_text".Localize(),
                "goto_button".Localize(),
                "cancel_button".Localize()
                );
            dialog.OnYesCallback += GoToTrainingGround;
            return false;
        }

        protected virtual void BattleEnd() {
            // By default, ending the battle returns to the home state; subclasses can override
            // this.
            GameStateManager.ReturnHome();
        }

        public void TryStartBattle(System.Action<BattleManager> startBattleCallback) {
            _startBattleCallback = startBattleCallback;
            TryStartBattle();
        }
    }
}
