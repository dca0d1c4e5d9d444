/*
 * Runs a dialog that shows the player's training grounds as tabs, ordered by item id. Owned
 * grounds fill the first tabs; the tabs after them either offer to buy another ground, up to the
 * map limit, or stay locked. Selecting an owned tab subscribes to that ground's model events and
 * fills the hero card, then shows either the upgrade panel or the squad panel. While the ground is
 * training, a one-second coroutine keeps the timer and speed-up price current. Hero, squad and
 * shop actions close the dialog before opening another view, and OnDispose undoes the
 * subscriptions made in Init and on tab selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.TroopsTemplates;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;

// ReSharper disable once CheckNamespace
namespace Rambo.Gui.Controllers
{
    [Resource("Gui/TrainingDialog")]
    public class TrainingDialog : GuiController
    {
        /// <summary>
        /// Seconds waited between timer refreshes in OnTraining.
        /// </summary>
        private const int _trainingTick = 1;

        //--------------- Non-Static -------------

        #region Non-Static methods

        public void Init()
        {
            // Opens on the ground with the lowest item id. It needs at least one ground, because
            // indexing an empty list throws.
            var models = GetTrainingGroundModels();
            Init(models[0].ItemId);
        }

        /// <summary>
        /// The hero card and checker are built before any tab is selected, because OnTabSelected
        /// uses both. If no ground matches mapItemId, the first tab is selected.
        /// </summary>
        public void Init(int mapItemId)
        {
            _guiManager.TopChanged += OnTopChanged;
            InitHeroCard();
            InitHeroChecker();

            var models = GetTrainingGroundModels();

            // When no grounds exist, _trainingGroundDefId stays unset and the limit stays 0, so
            // every tab becomes locked.
            _trainingGrounds = new Dictionary<TrainingDialogTab, TrainingGroundModel>();
            if(models.Count > 0)
            {
                _trainingGroundDefId = models[0].DefId;
                _trainingGroundsLimit = _dataCenter.MapModel.GetMapItemsLimit(models[0].Def.type);
            }

            _tooltips = new List<ButtonHelpTooltip>();
            var index = 0;
            // Example: 2 owned grounds, a limit of 3 and 4 tabs give grounds on tabs 0 and 1, a
            // purchase offer on tab 2, and a locked tab 3.
            for(int i = 0; i < _tabsManager.Tabs.Length; i++)
            {
                var tab = _tabsManager.Tabs[i] as TrainingDialogTab;
                tab.Appendable = i >= models.Count && i < _trainingGroundsLimit;
                tab.Locked = i >= models.Count && i >= _trainingGroundsLimit;
                
                if(i < models.Count)
                {
                    var model = models[i];
                    _trainingGrounds.Add(tab, model);
                    if(model.ItemId == mapItemId)
                        index = i;
                }
                // Tooltips are active only on locked tabs. All of them are kept so OnTopChanged
                // can hide them.
                var tooltip = tab.GetComponent<ButtonHelpTooltip>();
                if(tooltip != null)
                {
                    tooltip.enabled = tab.Locked;
                    _tooltips.Add(tooltip);
                }
            }

            _tabsManager.SelectTab(index);
        }

        private List<TrainingGroundModel> GetTrainingGroundModels()
        {
            // Sorting by ItemId keeps the tab order the same between openings.
            return _dataCenter.MapModel.GetMapItems<TrainingGroundModel>().OrderBy(mi => mi.ItemId).ToList();
        }

        private void InitHeroChecker()
        {
            _heroRentableChecker = new HeroRentableChecker();
            ShareContainer(_heroRentableChecker);
            // The checker only reports changes here; OnHeroAvailabilityChanged decides what the
            // card shows.
            _heroRentableChecker.HeroAvailabilityChanged += OnHeroAvailabilityChanged;
        }

        private void InitHeroCard()
        {
            // These three subscriptions are removed in OnDispose.
            _heroCard = _heroCardPrefab.InstantiateInParent<HeroCardElement>(_heroCardContainer);
            _heroCard.AddHeroClicked += OnAddHeroClicked;
            _heroCard.ChangeHeroClicked += OnHeroChangeClicked;
            _heroCard.HeroInfoClicked += OnHeroInfoClicked;
        }

        /// <summary>
        /// Each handler is bound to a fixed tab index, so the tabs manager must hold at least four
        /// tabs.
        /// </summary>
        [EventHandler]
        private void OnDialogTabSelected0()
        {
            OnTabSelected(_tabsManager.Tabs[0] as TrainingDialogTab);
        }

        [EventHandler]
        private void OnDialogTabSelected1()
        {
            OnTabSelected(_tabsManager.Tabs[1] as TrainingDialogTab);
        }
        [EventHandler]
        private void OnDialogTabSelected2()
        {
            OnTabSelected(_tabsManager.Tabs[2] as TrainingDialogTab);
        }

        [EventHandler]
        private void OnDialogTabSelected3()
        {
            OnTabSelected(_tabsManager.Tabs[3] as TrainingDialogTab);
        }

        /// <summary>
        /// The confirm dialog prices the ground def taken from the first owned ground, showing its
        /// build cost in the "real" resource view. Choosing Yes continues in
        /// OnTrainingGroundPurchaseConfirmed.
        /// </summary>
        private void ConfirmPurchaseTrainingGround()
        {
            var mapItemDef = _dataCenter.Defs.mapItems[_trainingGroundDefId];
            var cost = PlayerResources.Create(mapItemDef.buildCost);
            var confirmDialog = _guiManager.ShowDialog<SimpleDialog>();
            confirmDialog.InitYesNoDialog("buy_trainingground_confirm_title".Localize(), "buy_trainingground_confirm_label".Localize(), "purchase_button".Localize(), "cancel_button".Localize());
            confirmDialog.InitResView(cost, "real");
            confirmDialog.OnYesCallback += OnTrainingGroundPurchaseConfirmed;
        }

        /// <summary>
        /// A def without a slotType makes the purchase do nothing. When no slot of that type is
        /// free, an exception is thrown before any resources are spent.
        /// </summary>
        private void OnTrainingGroundPurchaseConfirmed()
        {
            var mapItemDef = _dataCenter.Defs.mapItems[_trainingGroundDefId];
            if(mapItemDef.slotType != null)
            {
                var slotId = _dataCenter.MapModel.GetAvailableSlot(mapItemDef.slotType);
                if(slotId == null)
                {
                    throw new Exception("Нет доступного слота типа " + mapItemDef.slotType + " для установки объекта " + _trainingGroundDefId);
                }

                // The spend tool reports whether resources were enough. The slot id captured here
                // is passed on to the purchase.
                ResourceSpendTool.Process(PlayerResources.Create(mapItemDef.buildCost), true, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.MapModel, _dataCenter.PlayerModel.Resources, (enough, builders) => OnResourceSpentOnSlot(enough, _trainingGroundDefId, slotId));
            }
        }

        private void OnResourceSpentOnSlot(bool enough, string defId, string slotId)
        {
            // The negated enough flag is passed to the command. Once it completes, the camera
            // turns to the new slot and the dialog closes.
            _logic.Commands.BuyMapItemInSlot(defId, slotId, !enough, () =>
            {
                var pos = _dataCenter.LocationView.LevelLocation.GetSlotPosition(slotId).position;
                CameraManager.Instance.SetLookPoint(pos);
                Close();
            });
        }

        /// <summary>
        /// Appendable and locked tabs return before _prevSelectedTab is set. The last real
        /// selection therefore stays the target of the refresh handlers.
        /// </summary>
        private void OnTabSelected(TrainingDialogTab tab)
        {
            if(tab.Appendable)
            {
                ConfirmPurchaseTrainingGround();
                return;
            }
            if(tab.Locked)
                return;

            if(_trainingGrounds.ContainsKey(tab))
            {
                // The previous ground's events, pending wait and coroutines are dropped first, so
                // only one ground drives the view.
                DisposeTrainingGroundModel();

                _trainingGround = _trainingGrounds[tab];
                _trainingGround.UnitsChanged += OnUnitChanged;
                _trainingGround.StateChanged += OnStateChanged;

                // The title number is the one-based tab position: tab index 2 shows "3".
                var locParams = new object[] { _tabsManager.SelectedTab + 1 };
                _title.text = "training_dialog_title".Localize(locParams).ToUpperInvariant();

                var squad = _dataCenter.SquadsModel.GetModel(_trainingGround.ItemId);
                
                _unitDefId = squad.defId;
                _heroId = squad.heroId;

                // Passing null data shows an empty card when the squad has no hero.
                _heroCard.Init(_dataCenter, _logic, _heroId == null ? null : new HeroCardElement.Data.Owned{ HeroId = _heroId.Value }, _guiManager, true, true, false, true);
                _heroRentableChecker.SetHeroId(_heroId);

                // Only the "upgrade" state shows the upgrade panel. Every other state shows the
                // squad at its researched unit level.
                if(_trainingGround.State.stateId == "upgrade")
                {
                    InitializeUpgrading();
                }
                else
                {
                    var level = _dataCenter.ResearchModel.GetUnitLevel(_unitDefId);
                    var unit = new UnitDefInfoProvider(_unitDefId, level, _logic);
                    InitializeSquad(unit, squad.count);
                }
            }
            _prevSelectedTab = tab;
        }

        /// <summary>
        /// Hides the squad panel and hands the ground and the time source to the upgrade panel.
        /// </summary>
        private void InitializeUpgrading()
        {
            _squadInfo.SetActive(false);
            _upgradingInfo.gameObject.SetActive(true);
            _upgradingInfo.Init(_trainingGround, _logic.TimeProvider);
        }

        /// <summary>
        /// Outside training, free space is capacity minus existing units. Price and duration scale
        /// with it: capacity 10, 6 units, 50 bucks and 30000 ms per unit give "+4", 200 bucks and
        /// 120000 ms. The shortage flag checks one unit's BuyCost. At zero free space, only the
        /// full-squad text shows.
        /// </summary>
        private void InitializeSquad(UnitDefInfoProvider unit, int existedUnitsCount)
        {
            _squadInfo.SetActive(true);
            _upgradingInfo.gameObject.SetActive(false);
            _squadName.text = unit.Name.Localize();
            _squadLevel.text = "formated_level".Localize(unit.Level + 1);

            var isTraining = _trainingGround.State.stateId == "training";
            _squadBottomBlock.SetActive(!isTraining);
            _squadBottomTrainingBlock.SetActive(isTraining);
            int capacity = _trainingGround.CalculateUnitCapacity();
            int unitsCount = existedUnitsCount;
            if(!isTraining)
            {
                int freeSpace = capacity - existedUnitsCount;
                _priceField.Init(_spriteMap.GetSprite("bucks"), freeSpace * unit.BuyCost.GetResource("bucks"), !_dataCenter.PlayerModel.IsResourcesEnough(unit.BuyCost));
                _durationField.Init(_spriteMap.GetSprite("time"), (unit.TrainDuration * freeSpace).MsToFormatedString());

                _squadEmptySpaces.gameObject.SetActive(freeSpace > 0);
                _priceField.gameObject.SetActive(freeSpace > 0);
                _durationField.gameObject.SetActive(freeSpace > 0);
                _squadStrengthenButton.gameObject.SetActive(freeSpace > 0);

                _squadEmptySpaces.text = "+" + freeSpace;
                _fullSquadText.gameObject.SetActive(freeSpace <= 0);
            }
            else
            {
                // Counts units finished since training started, using integer division. Example:
                // started 75000 ms ago with a 30000 ms unit duration adds 2 to the shown count.
                var unitCount = (int)((_logic.TimeProvider.GetTime() - _trainingGround.State.startTime) / unit.TrainDuration);
                unitsCount += unitCount;
                UpdateTimer();
                StartCoroutine(OnTraining());
            }

            _squadCapacity.Init(capacity, unitsCount);

            // Removes old icons from the last child backwards, so the child indexes stay valid
            // while looping.
            for(int i = _unitIconContainer.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(_unitIconContainer.transform.GetChild(i).gameObject);
            }

            var icon = _unitIconPrefab.InstantiateInParent<UnitIcon>(_unitIconContainer, false);
            icon.Init(unit.Icon, unit.IsMutatedAbilities);
        }

        private void OnHeroInfoClicked()
        {
            // The dialog closes before the hero info opens. _heroId must be set here, since the
            // card offers info only for an owned hero. The heroes are read before the close, which
            // may dispose the view model.
            var heroes = _logic.Data.self.heroes.Values;
            Close();
            //инициализация инфо герой диалога
            var infoHeroDialog = _guiManager.ShowDialog<InfoHeroDialog>();
            infoHeroDialog.Init(_heroId.Value, heroes, true);
        }

        /// <summary>
        /// The null check is needed because this handler is subscribed in Init before _tooltips is
        /// created.
        /// </summary>
        private void OnTopChanged(IGuiView view)
        {
            if (!ReferenceEquals(view, this))
            {
                if (_tooltips != null)
                {
                    foreach (var tooltip in _tooltips)
                    {
                        tooltip.Hide();
                    }
                }
            }
        }

        private void OnHeroChangeClicked()
        {
            // The heroes model is read before Close, as in OnAddHeroClicked.
            var heroesModel = _dataCenter.HeroesModel;
            Close();
            ShowHeroScreen(heroesModel);
        }

        private void OnHeroAvailabilityChanged()
        {
            // The card is only reset to empty when the hero becomes disabled. A hero that becomes
            // available again leaves the card unchanged.
            if (_heroRentableChecker.DisabledHeroCardParams.IsDisabled)
                _heroCard.Init(_dataCenter, _logic, null, _guiManager, true, true, false, true);
        }

        private void ShowHeroScreen(HeroesModel heroesModel)
        {
            // The select screen receives squad action data for this ground and calls
            // OnHeroChanged. The hero-part and consumable tabs are locked.
            var screenHeroSelect = _guiManager.ShowScreen<Controllers.Heroes.Select.ScreenHeroSelect>();

            screenHeroSelect.Init(
                CurrentHeroData
                , true
                , OnHeroChanged
                , true
                , heroesModel.HeroDisablers.CommonDisabler);

            screenHeroSelect.LockTabs(new List<HeroSelectType> { HeroSelectType.HeroPart, HeroSelectType.Consumable });
        }

        /// <summary>
        /// Reopens the dialog on the same ground, but only in location state. It reads
        /// _trainingGround from this closed instance; dispose clears _trainingGrounds but not this
        /// field.
        /// </summary>
        private void OnHeroChanged()
        {
            if (GameStateTools.IsLocation(GameStateManager.GameState))
            {
                var trainingDialog = _guiManager.ShowDialog<TrainingDialog>();
                trainingDialog.Init(_trainingGround.ItemId);
            }
        }

        public void OnSquadChangeClicked()
        {
            Close();
            // The dialog closes first, then unit selection opens for the current ground.
            var unitSelectDialog = _guiManager.ShowDialog<UnitSelectDialog>();
            unitSelectDialog.InitRecruit(_trainingGround);
        }
        
        public void OnSquadStrengthenClicked()
        {
            // Needed space is the unit's requiredSpace times the unit count plus one. Example:
            // space 2, 4 units and capacity 9 give 10 > 9, so the OK dialog shows and nothing is
            // spent.
            var newUnitSpace = _dataCenter.Defs.units[_unitDefId].requiredSpace;
            var squadCapacity = _trainingGround.CalculateCapacity();
            newUnitSpace *= _trainingGround.CalculateUnitCount() + 1;
            if (newUnitSpace > squadCapacity)
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                dialog.InitOkDialog("not enough space".AsLocalized(), $"not enough space:\nrequired:{newUnitSpace}\nactual:{squadCapacity}".AsLocalized(),
                    "okay.jpg".AsLocalized(), false);
                return;
            }

            // The callback recruits with the negated enough flag. Close is given as the tool's
            // last argument.
            ResourceSpendTool.Process(_trainingGround.CalculateUnitRecruitCost(_unitDefId, false), _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, (enough, builders) =>
            {
                _trainingGround.RecruitUnits(_unitDefId, !enough, false);
            }, Close
            );
        }

        private HeroActionData CurrentHeroData
        {
            // A new action record is built on every read, tying the hero choice to this ground's
            // squad.
            get { return new HeroActionData { Type = HeroActionType.Squad, SquadId = _trainingGround.ItemId }; }
        }

        private void OnAddHeroClicked()
        {
            // The heroes model is taken before the close, which may dispose the view model.
            var heroesModel = _dataCenter.HeroesModel;
            // When the player owns no heroes, the premium market opens instead of hero selection.
            Close();
            if (heroesModel.Heroes.Count > 0)
            {
                ShowHeroScreen(heroesModel);
            }
            else
            {
                _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen).Init(MarketType.Premium);
            }
        }

        public void OnSpeedUpClicked()
        {
            // Computing the cost also refreshes the timer text.
            var cost = GetSpeedUpCost();
            var parameters = new SpeedupDialogParameters("speed_up_dialog_label", "training_speed_up_dialog_question", _logic.Defs.units[_unitDefId].name, cost, () =>
            {
                _trainingGround.SpeedUp();
            });
            // Show may return null. Only a shown dialog gets its shop-entry event, which closes
            // this dialog.
            var dialogObject = SpeedupDialog.Show(_guiManager, parameters);
            if (dialogObject != null)
                dialogObject.OnShopEntered += Close;
        }

        public void SpeedUpUpgradeClick()
        {
            // Upgrade speed-up takes its texts and cost from the ground's ticking state, not from
            // the training cost.
            var localeKeys = _trainingGround.TickingStateInfo.SpeedUpLocaleKeys;
            var parameters = new SpeedupDialogParameters(localeKeys.Title, localeKeys.Text, localeKeys.ObjectName, _trainingGround.TickingStateInfo.GetSpeedUpCost(), () =>
            {
                _trainingGround.SpeedUp();
            });
            var dialogObject = SpeedupDialog.Show(_guiManager, parameters);
            if (dialogObject != null)
                dialogObject.OnShopEntered += Close;
        }

        private void OnUnitChanged()
        {
            int capacity = _trainingGround.CalculateUnitCapacity();
            int unitsCount = _trainingGround.CalculateUnitCount();
            _squadCapacity.Init(capacity, unitsCount);

            // Only an exactly full squad, such as capacity 8 with 8 units, rebuilds the view
            // through the last selected tab.
            if(capacity - unitsCount == 0)
            {
                OnTabSelected(_prevSelectedTab.GetComponent<TrainingDialogTab>());
            }
        }

        private void OnStateChanged(int itemId)
        {
            if(_trainingGround.State.stateId == "training")
            {
                var squad = _logic.Data.self.squads[_trainingGround.ItemId];
                // The training count may not be known yet when the state switches. A one-shot
                // handler then waits for it and removes itself when it runs.
                if(squad.units.trainingCount == null)
                {
                    Action<int?> cb = null;
                    cb = count =>
                    {
                        squad.units.trainingCountChanged -= cb;
                        OnTabSelected(_prevSelectedTab.GetComponent<TrainingDialogTab>());
                    };
                    squad.units.trainingCountChanged += cb;
                    // The cancel action is chained with +=, so a tab switch before the count
                    // arrives still removes the pending handler.
                    _trainingCountWaitCancel += () => { squad.units.trainingCountChanged -= cb; };
                    return;
                }
            }
            OnTabSelected(_prevSelectedTab.GetComponent<TrainingDialogTab>());
        }

        private void UpdateTimer()
        {
            // The price is rounded down to a long and shown with split digit groups.
            _speedUpTrainingCost.text = Formatter.SplitNumber((long)GetSpeedUpCost().GetResource("real"));
        }

        private PlayerResources GetSpeedUpCost()
        {
            // Remaining time is rounded up to whole seconds: 12300 ms becomes 13000 ms.
            var realTimeLeft = Mathf.CeilToInt((float)(_trainingGround.State.endTime - _logic.TimeProvider.GetTime()) / 1000f) * 1000;
            _trainingTimer.Init(_spriteMap.GetSprite("time"), realTimeLeft.MsToFormatedString());
            return _trainingGround.GetTrainingSpeedUpCost();
        }

        /// <summary>
        /// Runs every second as long as the state is still "training". It stops when the state
        /// changes or when DisposeTrainingGroundModel calls StopAllCoroutines.
        /// </summary>
        private IEnumerator OnTraining()
        {
            yield return new WaitForSeconds(_trainingTick);

            if(_trainingGround.State.stateId == "training")
            {
                UpdateTimer();
                StartCoroutine(OnTraining());
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            _guiManager.TopChanged -= OnTopChanged;

            DisposeTrainingGroundModel();
            _trainingGrounds = null;

            // The checker is created in Init together with the card, so it is only disposed when
            // the card exists.
            if (_heroCard != null)
            {
                _heroCard.AddHeroClicked -= OnAddHeroClicked;
                _heroCard.ChangeHeroClicked -= OnHeroChangeClicked;
                _heroCard.HeroInfoClicked -= OnHeroInfoClicked;
                _heroRentableChecker.Dispose();
            }
        }

        /// <summary>
        /// Unsubscribes from the current ground, runs any pending training-count cancel once,
        /// clears the unit def and stops the timer coroutine.
        /// </summary>
        private void DisposeTrainingGroundModel()
        {
            if(_trainingGround != null)
            {
                _trainingGround.UnitsChanged -= OnUnitChanged;
                _trainingGround.StateChanged -= OnStateChanged;
            }
            if(_trainingCountWaitCancel != null)
            {
                _trainingCountWaitCancel();
                _trainingCountWaitCancel = null;
            }
            _unitDefId = null;
            StopAllCoroutines();
        }

        #endregion

        #region Inspector

        [SerializeField]
        private Text _title;

        [SerializeField]
        private DialogTabsManager _tabsManager;

        [SerializeField]
        private Text _squadName;
        [SerializeField]
        private Text _squadLevel;

        [SerializeField]
        private SquadCapacityElement _squadCapacity;
        [SerializeField]
        private Button _squadStrengthenButton;
        [SerializeField]
        private Text _squadEmptySpaces;
        [SerializeField]
        private PriceElement _priceField;
        [SerializeField]
        private PriceElement _durationField;
        [SerializeField]
        private Text _fullSquadText;

        [SerializeField]
        private GameObject _squadBottomBlock;
        [SerializeField]
        private GameObject _squadBottomTrainingBlock;
        [SerializeField]
        private PriceElement _trainingTimer;
        [SerializeField]
        private Text _speedUpTrainingCost;

        [SerializeField]
        private GameObject _heroCardPrefab;
        [SerializeField]
        private Transform _heroCardContainer;

        [SerializeField]
        private GameObject _squadInfo;
        [SerializeField]
        private TrainingDialogUpgradingInfo _upgradingInfo;

        [SerializeField]
        private SpritesMap _spriteMap;

        [SerializeField]
        private GameObject _unitIconPrefab;
        [SerializeField]
        private RectTransform _unitIconContainer;

        #endregion

        #region Fields

        private HeroCardElement _heroCard;
        /// <summary>
        /// Holds only tabs that have an owned ground. Appendable and locked tabs have no entry.
        /// </summary>
        private Dictionary<TrainingDialogTab, TrainingGroundModel> _trainingGrounds;
        private List<ButtonHelpTooltip> _tooltips;

        /// <summary>
        /// The last tab that passed the appendable and locked checks. Unit and state refreshes
        /// reselect it.
        /// </summary>
        private TrainingDialogTab _prevSelectedTab;
        private TrainingGroundModel _trainingGround;
        private int? _heroId;
        private string _unitDefId;
        private string _trainingGroundDefId;
        /// <summary>
        /// The maximum number of training grounds from the map model. Tabs from this index onward
        /// are locked.
        /// </summary>
        private int _trainingGroundsLimit;
        private HeroRentableChecker _heroRentableChecker;
        /// <summary>
        /// The accumulated removal of pending training-count handlers. It is run once and cleared
        /// in DisposeTrainingGroundModel.
        /// </summary>
        private Action _trainingCountWaitCancel;

        #endregion
    }
}
