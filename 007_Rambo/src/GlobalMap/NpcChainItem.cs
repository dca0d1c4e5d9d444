/*
 * Shows one cell of an NPC chain event on the global map. It loads a 3D base for the cell, builds
 * a popup menu whose buttons preview the enemy map, attack, or reset progress and attack, and
 * exposes cell state for that popup. Most cell properties ask the shared-logic NpcChain queries
 * with the event id and the cell id as a string, so each value is read fresh on every access. Init
 * must run first: it stores the services those properties need, sets up the menu and starts the
 * asynchronous base load. Selecting the item toggles its menu and a camera-drag subscription, and
 * highlighting tints the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using lanvetor.rambo;
using lanvetor.rambo.gameData;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Common;
using lanvetor.rambo.defData;
using Rambo.Fx;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Input;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
    public class NpcChainItem : EventProvider, IHighlightable
    {
        /// <summary>
        /// Prefab id used by TryCreateBase whenever the shared logic returns a null or empty base
        /// prefab id.
        /// </summary>
        private const string DefaultBasePrefabId = "NpcChainDefaultBase";

        [SerializeField]
        private Transform _baseContainer;
        [SerializeField]
        protected NpcChainGlobalMapItemMenuManager _menuManager;
        [SerializeField]
        protected ViewData _viewData;
        [SerializeField]
        protected CommonMapItemSettings _settings;

        /// <summary>
        /// Loader for the current base prefab; it is disposed before a new one is requested so only
        /// one load is held at a time.
        /// </summary>
        private IResource<GameObject> _baseLoader;
        /// <summary>
        /// Prefab id the current _base was built from; InitializeBase compares it to skip
        /// rebuilding an unchanged base.
        /// </summary>
        private string _basePrefabId;
        private NpcChainBase _base;
        private NpcChainCell _npcChainCell;
        private ChainEvent _chainEvent;
        private int _chainMapCellId;
        private string _chainEventId;

        private DefData _defs;
        private ISharedLogic _sharedLogic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        /// <summary>
        /// Pending timed-clear coroutine from Highlight(float); it is kept so a newer highlight or
        /// an explicit un-highlight can stop it.
        /// </summary>
        private IEnumerator _highlightCoroutine;

        private RenderHelper RenderHelper
        {
            // Null until the asynchronous base load has finished, so every user checks for null
            // first.
            get { return _base == null ? null : _base.RenderHelper; }
        }

        private string BasePrefab
        {
            get { return _sharedLogic.Queries.NpcChain.GetBasePrefab(_chainEventId, _chainMapCellId.ToString()); }
        }
        private bool IsNightmareCell
        {
            get { return _sharedLogic.Queries.NpcChain.IsNightmareCell(_chainEventId, _chainMapCellId.ToString()); }
        }
        private bool IsCellUpgraded
        {
            get { return _sharedLogic.Queries.NpcChain.IsUpgraded(_chainEventId, _chainMapCellId.ToString()); }
        }
        public int NightmareLevel
        {
            get { return _sharedLogic.Queries.NpcChain.GetNightmareLevel(_chainEventId, _chainMapCellId.ToString()); }
        }
        public NightmareBattleModifier NightmareGains
        {
            get
            {
                return _sharedLogic.Queries.NpcChain.GetNightmareGains(_chainEventId, _chainMapCellId.ToString());
            }
        }

        public string NightmareChestIcon
        {
            get
            {
                // Yields null when the event has no chest id or the id is missing from the chest
                // defs, so the popup can show no icon.
                var id = _sharedLogic.Queries.NpcChain.GetNightmareChest(_chainEventId);
                return !string.IsNullOrEmpty(id) && _defs.chests.ContainsKey(id)
                    ? _defs.chests[id].icon
                    : null;
            }
        }

        public string NightmareConsumableIcon
        {
            get
            {
                var consumable = _dataCenter.NpcChainsModel.NightmareConsumableDef;
                // Falls back to the full icon when the consumable def has no small icon.
                return consumable.smallIcon ?? consumable.icon;
            }
        }

        public int ChainMapCellId { get { return _chainMapCellId; } }

        public bool IsAllCellsCompleted
        {
            get { return _sharedLogic.Queries.NpcChain.AllCellsCompleted(_chainEventId); }
        }

        public bool IsComplete
        {
            get { return _sharedLogic.Queries.NpcChain.IsCellComplete(_chainEventId, _chainMapCellId.ToString()); }
        }

        public bool IsAvailable
        {
            get { return _sharedLogic.Queries.NpcChain.IsCellAvailable(_chainEventId, _chainMapCellId.ToString()); }
        }

        public string CellName
        {
            get
            {
                // Prefers the localized NPC base name, then the raw player name, and otherwise the
                // event's localized name given the cell id plus one, so cell 0 is shown with the
                // number 1.
                return _npcChainCell.npc.baseName != null ? _npcChainCell.npc.baseName.Localize() :
                    _npcChainCell.npc.playerName != null ? _npcChainCell.npc.playerName :
                    _defs.npcChains.events[_chainEvent.eventDefId].name.Localize(_chainMapCellId + 1);
            }
        }

        /// <summary>
        /// Resolves the prefab id (empty falls back to the default), releases any earlier loader,
        /// then loads and instantiates the prefab under _baseContainer. The callback runs only when
        /// the asset loaded and the instance has an NpcChainBase component; otherwise an error is
        /// logged and _base stays unset.
        /// </summary>
        private void TryCreateBase(string prefabId, Action<NpcChainBase> calback)
        {
            if (string.IsNullOrEmpty(prefabId))
                prefabId = DefaultBasePrefabId;

            // Releasing the old loader here also stops an earlier, still pending load from
            // delivering a second base.
            TryDisposeBaseLoader();

            _baseLoader = ResourceStorage.Instance.Get<GameObject>(prefabId);
            _baseLoader.GetAsset(asset =>
            {
                if (asset == null)
                {
                    Tracer.LogError("Loaded npc chain base asset is undefined!", TagType.GlobalMap);
                    return;
                }

                var createdBase = asset.InstantiateInParent<NpcChainBase>(_baseContainer, false);
                if (createdBase == null)
                {
                    Tracer.LogError("Created npc chain base not contain required component!", TagType.GlobalMap);
                    return;
                }

                calback(createdBase);
            });
        }

        private void TryDestroyBase()
        {
            if (_base == null)
                return;

            Destroy(_base.gameObject);
            _base = null;
        }

        private void TryDisposeBaseLoader()
        {
            if (_baseLoader == null)
                return;

            _baseLoader.Dispose();
            _baseLoader = null;
        }

        /// <summary>
        /// Rebuilds the base only when none exists or the prefab id changed. The new base is marked
        /// Passed for completed cells, and an upgraded cell plays its level-up effect, after which
        /// the upgrade flag is reset through a shared-logic command.
        /// </summary>
        private void InitializeBase()
        {
            var basePrefabId = BasePrefab;
            if (_base != null && _basePrefabId == basePrefabId)
                return;

            // The old base is destroyed before the load starts, so for the length of the load the
            // cell has no base and RenderHelper is null.
            TryDestroyBase();
            TryCreateBase(basePrefabId, createdBase =>
            {
                _base = createdBase;
                _basePrefabId = basePrefabId;

                _base.State = IsComplete ? NpcChainBaseState.Passed : NpcChainBaseState.Default;
                if (IsCellUpgraded)
                {
                    _base.PlayLevelUpEffect();
                    ResetNightmareCellUpgradeFlag();
                }
            });
        }

        private void ResetNightmareCellUpgradeFlag()
        {
            _sharedLogic.Commands.ResetNightmareCellUpgradeFlag(_chainEventId, _chainMapCellId.ToString(), null);
        }

        /// <summary>
        /// Fields are assigned before the menu is set up because CreatePopupInitializer reads
        /// IsNightmareCell, which needs _sharedLogic, _chainEventId and _chainMapCellId.
        /// InitializeBase runs last, once every query it uses has its data.
        /// </summary>
        public void Init(int chainMapCellId, NpcChainCell cell, string chainEventId, DefData defs, ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager)
        {
            _guiManager = guiManager;
            _chainEventId = chainEventId;
            _sharedLogic = logic;
            _dataCenter = dataCenter;
            _chainEvent = _sharedLogic.Data.self.npcChains[_chainEventId];
            _npcChainCell = cell;
            _chainMapCellId = chainMapCellId;

            _defs = defs;

            _menuManager.SetParent(gameObject);
            _menuManager.Init(_settings, DynamicCanvas.Instance, transform);
            _menuManager.SetTopGuiAnchor(_viewData.TopGuiAnchor);
            _menuManager.SetBottomGuiAnchor(_viewData.BottomGuiAnchor);
            _menuManager.Setup(CreatePopupInitializer());
            _menuManager.InitButtons(GetMenuButtons());

            InitializeBase();
        }

        public int GetRewardPoints()
        {
            return _npcChainCell.rewardPoints;
        }

        /// <summary>
        /// Finds the first entry in the current difficulty's streak-milestone table, in table
        /// order, whose key is above the event's stored streak count. It returns that milestone's
        /// reward points only if one more win reaches it. Example: stored streak 4, keys 5 and 10,
        /// active streak 4: the milestone is 5, and 4 + 1 &gt;= 5, so its points are returned. Null
        /// means no milestone is left or the next one is out of reach.
        /// </summary>
        public int? GetStreakRewardPoints()
        {
            var currentDifficultyType = _sharedLogic.Queries.NpcChain.GetCurrentDifficulty(_chainEventId);
            int? reward = null;
            if (!_sharedLogic.Defs.npcChains.rewardTables[currentDifficultyType.streakMilestones].Any(z => z.Key > _chainEvent.streakCount))
                return reward;

            var nextMilestone = _sharedLogic.Defs.npcChains.rewardTables[currentDifficultyType.streakMilestones].First(z => z.Key > _chainEvent.streakCount);

            if (nextMilestone.Key <= GetStreakCount() + 1)
                reward = _sharedLogic.Defs.npcChains.rewards[nextMilestone.Value].points;

            return reward;
        }
        public int GetStreakCount()
        {
            return _dataCenter.NpcChainsModel.GetActiveStreak(_chainEventId);
        }
     
        /// <summary>
        /// Checks in priority order (every cell done, this cell done, cell unavailable) and returns
        /// the first matching localized message, or null when the cell can be attacked.
        /// </summary>
        public string GetActiveRestriction()
        {
            if (IsAllCellsCompleted)
                return "npcchain_cell_popup_last_cell".Localize();

            if (IsComplete)
                return "npcchain_cell_popup_already_defeated".Localize();

            return IsAvailable ? null : "npcchain_cell_popup_not_available".Localize();
        }

        /// <summary>
        /// True only when this cell has a saved progress entry with at least one of energy, hero
        /// damage, cast counts or map item damage set.
        /// </summary>
        public bool CheckIfProgressAvailable()
        {
            if (_chainEvent.cellsProgress == null)
                return false;

            if (!_chainEvent.cellsProgress.ContainsKey(_chainMapCellId))
                return false;

            var progress = _chainEvent.cellsProgress[_chainMapCellId];
            return progress.energy.HasValue ||
                   progress.heroDamage != null ||
                   progress.actionCastCount != null ||
                   progress.mapItemDamage != null;
        }

        public void SetBubbleInteractable(bool value)
        {
            if (_menuManager != null)
                _menuManager.SetBubbleInteractable(value);
        }

        /// <summary>
        /// Closes the menu as soon as the camera starts dragging while this item is selected.
        /// </summary>
        private void OnDragStarted()
        {
            _menuManager.ShowMenu(false);
        }

        protected virtual IPopupInitializer CreatePopupInitializer()
        {
            // Nightmare cells get their own popup initializer; both kinds receive this item to
            // read its state.
            return IsNightmareCell
                ? (IPopupInitializer)new NightmareNpcChainGlobalMapItemPopupInitializer(this, _dataCenter)
                : new NpcChainGlobalMapItemPopupInitializer(this, _dataCenter);
        }

        protected Dictionary<CanvasButtonType, UnityAction> GetMenuButtons()
        {
            return new Dictionary<CanvasButtonType, UnityAction>
            {
                { CanvasButtonType.PreviewBase, Preview },
                { CanvasButtonType.StartBattle, Attack },
                { CanvasButtonType.Reset, ResetProgressAndAttack }
            };
        }

        protected override void OnDispose()
        {
            // Unsubscribes from the camera drag event so a disposed item is not called on later
            // drags.
            CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
            base.OnDispose();
        }

        public override void SwitchState(bool clear = false)
        {
            // Any other selected provider is switched first, so this item does not share the
            // selection with it.
            if (EventProvider.Selected != null && EventProvider.Selected != this)
            {
                EventProvider.Selected.SwitchState();
            }

            base.SwitchState(clear);
            // The menu follows the selection result of base.SwitchState, so it must come after
            // that call.
            _menuManager.ShowMenu(IsThisSelected);

            if (IsThisSelected)
            {
                EventSystemManager.SetClickedObject(gameObject);
                // The drag handler is attached only while selected and removed on deselect, which
                // limits menu hiding to the selected item.
                CameraManager.Instance.ActiveGameCamera.DragStarted += OnDragStarted;
                PlaySelectedAnimation();
            }
            else
                CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
        }

        public void PlaySelectedAnimation()
        {
            // Skipped at the lowest quality level, and also while the base is still loading.
            if (QualitySettings.GetQualityLevel() == (int)QualityLevel.Low)
                return;

            if (RenderHelper != null)
            {
                RenderHelper.PlaySelectAnimation(_settings);
            }
        }

        private void Preview()
        {
            GameStateManager.NpcChainEnemyMapPreview(_chainMapCellId);
        }

        private void ShowUnitsDialog()
        {
            var npcChainUnitsDialog = _guiManager.ShowDialog<NpcChainUnitsDialog>();
            npcChainUnitsDialog.ViewModel.Init(_chainEventId);
        }

        /// <summary>
        /// A locked event only shows a warning. Otherwise a yes/no dialog asks for confirmation,
        /// with a different description for nightmare cells, and Yes starts the cell's battle with
        /// the reset flag set to true.
        /// </summary>
        private void ResetProgressAndAttack()
        {
            if (_sharedLogic.Queries.NpcChain.IsEventLocked(_chainEventId))
            {
                _guiManager.ShowWarning("npcchain_units_dialog_subtitle_hint".Localize(), -1f);
                return;
            }

            var simpleDialog = _guiManager.ShowDialog<SimpleDialog>();

            var descriptionLocKey = IsNightmareCell ?
                "npc_chain_reset_nightmare_progress_desc" :
                "npc_chain_reset_progress_desc";
            simpleDialog.InitYesNoDialog(
                "npc_chain_reset_progress_title".Localize(),
                descriptionLocKey.Localize(),
                "yes_button".Localize(),
                "no_button".Localize());

            simpleDialog.OnYesCallback += () =>
            {
                var mapId = _dataCenter.NpcChainsModel.GetChainCellMapId(_chainMapCellId);
                GameStateManager.StartNpcChainBattle(_chainMapCellId, mapId, true);
            };

        }

        /// <summary>
        /// Before the event starts, unstaffed squads open the units dialog, and otherwise the chain
        /// screen is asked to start the event. Once started, a locked event shows an alert and the
        /// units dialog. Only a started, unlocked event starts the battle, without reset.
        /// </summary>
        private void Attack()
        {
            if (!_sharedLogic.Queries.NpcChain.IsEventStarted(_chainEventId))
            {
                if (!_sharedLogic.Queries.NpcChain.AllSquadsStaffed(_chainEventId))
                {
                    ShowUnitsDialog();
                    return;
                }

                _guiManager.TryGet<ScreenNpcChain>(z => z.OnStartEventClicked());
                return;
            }

            if (_sharedLogic.Queries.NpcChain.IsEventLocked(_chainEventId))
            {
                _guiManager.ShowAlert("npcchain_squads_not_ready_alert".Localize());
                ShowUnitsDialog();
                return;
            }

            var mapId = _dataCenter.NpcChainsModel.GetChainCellMapId(_chainMapCellId);
            GameStateManager.StartNpcChainBattle(_chainMapCellId, mapId, false);
        }

        /// <summary>
        /// Highlighting animates the base from white to a colour above 1 over 0.7 seconds.
        /// Un-highlighting stops any pending timed clear and restores the default material. With no
        /// base loaded, only an error is logged.
        /// </summary>
        public virtual void Highlight(bool highlight)
        {
            if (RenderHelper != null)
            {
                if (highlight)
                {
                    var highlightColor = new Color(1.3f, 1.3f, 2f);
                    RenderHelper.AnimateColors(Color.white, highlightColor, 0.7f, true);
                }
                else
                {
                    if (_highlightCoroutine != null) StopCoroutine(_highlightCoroutine);

                    RenderHelper.SetDefaultMaterial();
                }
            }
            else
            {
                Tracer.LogError("no _renderHelper for map item: ", TagType.GlobalMap);
            }
        }

        public virtual void Highlight(float time)
        {
            Highlight(true);
            // Stops an earlier timer so it cannot clear this newer highlight early. Example:
            // Highlight(2) and then Highlight(5) one second later clear at six seconds, not at
            // two.
            if (_highlightCoroutine != null) StopCoroutine(_highlightCoroutine);
            _highlightCoroutine = ClearHighlightAfterSeconds(time);
            StartCoroutine(_highlightCoroutine);
        }

        private IEnumerator ClearHighlightAfterSeconds(float time)
        {
            yield return new WaitForSeconds(time);
            Highlight(false);
        }
    }
}
