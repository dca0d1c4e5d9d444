/*
 * Keeps the indicator badges in step with game data, with one controller for sales and offer packs
 * and one for event inbox messages. Each controller subscribes to model events in Launch, changes
 * its badges when those events fire, and detaches in Dispose. Launch must therefore run before
 * changes are expected, and Dispose must run before the controller is dropped. The sales
 * controller destroys and recreates all of its badges on any change. The inbox controller keeps
 * one badge per message in a dictionary and adds, refreshes or removes only the badges that
 * differ.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Owns the sale and offer-pack badges, all created as children of the parent view model.
    /// _saleViews lists every live badge, so the next rebuild can destroy them first.
    /// </summary>
    public class SaleIndicatorsController : IDisposable
    {
        private IndicatorViewFactory _indicatorViewFactory;
        private IViewModel _parentViewModel;
        private IDataCenter _dataCenter;
        private ISharedLogic _logic;

        private List<IIndicatorView> _saleViews = new List<IIndicatorView>();
        private IGuiManager _guiManager;

        public SaleIndicatorsController(IndicatorViewFactory indicatorViewFactory, IViewModel parentViewModel,
            IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager)
        {
            _indicatorViewFactory = indicatorViewFactory;
            _parentViewModel = parentViewModel;
            _dataCenter = dataCenter;
            _logic = logic;
            _guiManager = guiManager;
        }

        public void Launch()
        {
            SalesModel salesModel = _dataCenter.SalesModel;
            TryCreateSales(salesModel);

            // Removing each model handler before adding it keeps a second Launch from attaching
            // these handlers twice.
            salesModel.Updated -= UpdateSales;
            salesModel.Updated += UpdateSales;

            salesModel.ResourceSaleChanged -= OnResourceSaleChanged;
            salesModel.ResourceSaleChanged += OnResourceSaleChanged;

            _logic.Data.self.offers.currentChanged -= OnCurrentOffersChanged;
            _logic.Data.self.offers.currentChanged += OnCurrentOffersChanged;

            // The offers are two-level: tiers map to slot dictionaries. Watching the outer
            // dictionary catches tiers being added or replaced, and watching each inner one
            // catches changes to single offers.
            if (_logic.Data.self.offers.current != null)
            {
                _logic.Data.self.offers.current.ItemChanged += OnSlotsDataChanged;
                foreach (string tier in _logic.Data.self.offers.current.Keys)
                    _logic.Data.self.offers.current[tier].ItemChanged += OnCurrentOfferChanged;
            }

            // The player's data comes anew (self) with each switch back to his own map.
            _logic.Data.selfChanged -= OnSelfChanged;
            _logic.Data.selfChanged += OnSelfChanged;
        }

        /// <summary>
        /// Hooks the offer events of the newly arrived player data, then rebuilds as though the
        /// whole offers dictionary had changed.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            self.offers.currentChanged += OnCurrentOffersChanged;
            if (self.offers.current != null)
                foreach (string tier in self.offers.current.Keys)
                    self.offers.current[tier].ItemChanged += OnCurrentOfferChanged;
            OnCurrentOffersChanged(self.offers.current);
        }

        /// <summary>
        /// The numbers passed with each badge are weights handed to the view model, for example
        /// BUILDING_SALE (70) for upgrade sales and GEM_SALE (140) for the gem sale.
        /// </summary>
        private void TryCreateSales(SalesModel salesModel)
        {
            // Each sale kind gets a badge only when the sales model reports an active sale of that
            // kind. Null results are skipped, so the list holds only live badges.
            IIndicatorView indicatorView = CreateSaleIndicator<SaleIndicatorView>(
                salesModel.GetActiveUpgradeSale(), "sale_upgrade", WeightConstants.BUILDING_SALE);
            if (indicatorView != null)
                _saleViews.Add(indicatorView);

            indicatorView = CreateSaleIndicator<SaleIndicatorView>(
                salesModel.GetActiveResearchSale(), "sale_research", 50);
            if (indicatorView != null)
                _saleViews.Add(indicatorView);

            indicatorView = CreateSaleIndicator<SaleIndicatorView>(
                salesModel.GetActiveSkillRerandomSale(), "sale_skills", WeightConstants.RERANDOM_SALE);
            if (indicatorView != null)
                _saleViews.Add(indicatorView);

            indicatorView = CreateSaleIndicator<SaleIndicatorView>(
                salesModel.GetActiveCraftSale(), "sale_craft", WeightConstants.CRAFT_SALE);
            if (indicatorView != null)
                _saleViews.Add(indicatorView);

            // The resource sale is read from the player data rather than from the sales model.
            indicatorView = CreateResourceSale();
            if (indicatorView != null)
                _saleViews.Add(indicatorView);

            indicatorView = CreateGemSale(salesModel);
            if (indicatorView != null)
                _saleViews.Add(indicatorView);

            // Either pack may be null when no matching offer is active.
            IIndicatorView globalPack;
            IIndicatorView localPack;
            CreatePacks(out globalPack, out localPack);
            if (globalPack != null)
                _saleViews.Add(globalPack);
            if (localPack != null)
                _saleViews.Add(localPack);
        }

        /// <summary>
        /// Returns null when there is no resource sale or it has already ended: with endTime 500 at
        /// time 500, no badge is made.
        /// </summary>
        private IIndicatorView CreateResourceSale()
        {
            ResourceSaleData saleData = _logic.Data.self.resourceSale;
            if (saleData == null || saleData.endTime <= _logic.TimeProvider.GetTime())
                return null;

            ResourceSaleIndicatorViewModel resourceSaleIndicatorViewModel = 
                _parentViewModel.CreateChildViewModel<ResourceSaleIndicatorViewModel>();
            resourceSaleIndicatorViewModel.Setup(saleData, "sale_resources");

            return _indicatorViewFactory.CreateIcon<ResourceSaleIndicatorView>(resourceSaleIndicatorViewModel);
        }

        /// <summary>
        /// The gem sale uses its own view model and view types but the same Setup arguments as the
        /// other sales.
        /// </summary>
        private IIndicatorView CreateGemSale(SalesModel salesModel)
        {
            SaleData gemSaleData = salesModel.GetActiveGemSale();
            if (gemSaleData == null)
                return null;

            GemSaleIndicatorViewModel gemSaleIndicatorViewModel =
                _parentViewModel.CreateChildViewModel<GemSaleIndicatorViewModel>();
            gemSaleIndicatorViewModel.Setup(gemSaleData, "sale_gem", WeightConstants.GEM_SALE);

            return _indicatorViewFactory.CreateIcon<GemSaleIndicatorView>(gemSaleIndicatorViewModel);
        }

        private void CleanSales()
        {
            // Walks backwards so that RemoveAt does not shift entries still to be visited. Each
            // badge leaves the list before the factory destroys it.
            for (int i = _saleViews.Count - 1; i >= 0; --i)
            {
                IIndicatorView indicatorView = _saleViews[i];
                _saleViews.RemoveAt(i);
                _indicatorViewFactory.DestroyIcon(indicatorView);
            }
        }

        /// <summary>
        /// Both offer lists are queried with the same timestamp, so local and global packs are
        /// judged at one moment.
        /// </summary>
        private void CreatePacks(out IIndicatorView globalPack, out IIndicatorView localPack)
        {
            double time = _logic.TimeProvider.GetTime();

            OfferData[] localOffers = _logic.Queries.GetActiveLocalOffers(time);
            OfferData[] globalOffers = _logic.Queries.GetActiveGlobalOffers(time);
            // The local pack shows the active local offer that ends soonest: of offers ending at
            // 300 and 200, the one ending at 200 is chosen.
            localPack = CreatePack<LocalOfferIndicatorView>(null, localOffers.Length > 0 ? 
                localOffers.OrderBy(o => o.endTime).First() : null, WeightConstants.LOCAL_PACK);
            string globalPackIconName = null;
            if (globalOffers.Length > 0 && _logic.Defs.offerSettings.global.icon != null)
                globalPackIconName = _logic.Defs.offerSettings.global.icon;
            // The global pack uses the first active global offer. It gets the configured global
            // icon only when such an offer exists and an icon is set; otherwise it gets null.
            globalPack = CreatePack<GlobalOfferIndicatorView>(globalPackIconName, globalOffers.FirstOrDefault(), WeightConstants.GLOBAL_PACK);
        }

        /// <summary>
        /// No offer means no badge. Otherwise an offer view model is set up and handed to a view of
        /// type T.
        /// </summary>
        private T CreatePack<T>(string iconName, OfferData offerData, int weight) where T : BaseOfferIndicatorView
        {
            if (offerData == null)
                return null;

            OfferIndicatorViewModel offerIndicatorViewModel = _parentViewModel.CreateChildViewModel<OfferIndicatorViewModel>();
            offerIndicatorViewModel.Setup(offerData, iconName, weight);
            return _indicatorViewFactory.CreateIcon<T>(offerIndicatorViewModel);
        }

        /// <summary>
        /// Every event handler in this class ends up here, so the badges always match current data,
        /// at the cost of recreating all of them.
        /// </summary>
        private void UpdateSales()
        {
            CleanSales();
            TryCreateSales(_dataCenter.SalesModel);
        }

        /// <summary>
        /// The view model is always the base SaleIndicatorViewModel; only the view type varies with
        /// T.
        /// </summary>
        private T CreateSaleIndicator<T>(SaleData saleData, string iconName, int weight) 
            where T : SaleIndicatorView
        {
            if (saleData == null)
                return null;

            SaleIndicatorViewModel viewModel = _parentViewModel.CreateChildViewModel<SaleIndicatorViewModel>();
            viewModel.Setup(saleData, iconName, weight);
            return _indicatorViewFactory.CreateIcon<T>(viewModel);
        }

        /// <summary>
        /// Fires when the whole offers dictionary is replaced. It hooks the new outer dictionary
        /// for tier changes before rebuilding.
        /// </summary>
        private void OnCurrentOffersChanged(DispatchingDictionary<string, DispatchingDictionary<string, OfferData,
            OfferData>, DispatchingDictionary<string, OfferData, OfferData>> data)
        {
            if (data != null)
                data.ItemChanged += OnSlotsDataChanged;
            UpdateSales();
        }

        /// <summary>
        /// A tier's slot dictionary was added or replaced. The controller rebuilds, then hooks that
        /// slot dictionary so later offer changes in it are seen.
        /// </summary>
        private void OnSlotsDataChanged(string tier, DispatchingDictionary<string, OfferData, OfferData> data)
        {
            UpdateSales();
            if (data != null)
                data.ItemChanged += OnCurrentOfferChanged;
        }

        /// <summary>
        /// A single offer in a slot changed. After the rebuild, an offer of type newHero also opens
        /// the offer dialog at its tier and slot.
        /// </summary>
        private void OnCurrentOfferChanged(string slot, OfferData data)
        {
            UpdateSales();
            if (data != null && data.type == "newHero")
                _guiManager.ShowDialog<OfferDialog>(true, false).InitLocal(data.tier, slot);
        }

        /// <summary>
        /// After the rebuild, the resource sale dialog opens only while the sale is active and is
        /// held back while a tutorial is active.
        /// </summary>
        private void OnResourceSaleChanged()
        {
            UpdateSales();

            if (_dataCenter.SalesModel.IsResourceSaleActive() && !_dataCenter.Tutorial.IsTutorActive)
                _guiManager.ShowDialog<ResourceSaleDialog>(true, false).Init();
        }

        /// <summary>
        /// Detaches the handlers that Launch added, using the player data held when Dispose is
        /// called.
        /// </summary>
        public void Dispose()
        {
            _dataCenter.SalesModel.Updated -= UpdateSales;
            _logic.Data.selfChanged -= OnSelfChanged;
            _logic.Data.self.offers.currentChanged -= OnCurrentOffersChanged;
            _dataCenter.SalesModel.ResourceSaleChanged -= OnResourceSaleChanged;
            
            if (_logic.Data.self.offers.current != null)
            {
                _logic.Data.self.offers.current.ItemChanged -= OnSlotsDataChanged;
                foreach (string tier in _logic.Data.self.offers.current.Keys)
                    _logic.Data.self.offers.current[tier].ItemChanged -= OnCurrentOfferChanged;
            }
        }
    }

    /// <summary>
    /// Keeps one badge per event inbox message, keyed by the message object, and ties each badge to
    /// the event mission that is running or scheduled.
    /// </summary>
    public class InboxIndicatorsController : IDisposable
    {
        private IndicatorViewFactory _indicatorViewFactory;
        private IDataCenter _dataCenter;
        private ISharedLogic _logic;

        private Dictionary<InboxMessage, IIndicatorView> _inboxIndicators =
            new Dictionary<InboxMessage, IIndicatorView>();

        public InboxIndicatorsController(IndicatorViewFactory indicatorViewFactory, IDataCenter dataCenter,
            ISharedLogic logic)
        {
            _indicatorViewFactory = indicatorViewFactory;
            _dataCenter = dataCenter;
            _logic = logic;
        }

        /// <summary>
        /// Hooks inbox changes and the mission table, then replays the current event mission so its
        /// finished flag is watched from the start. It ends by building the badges.
        /// </summary>
        public void Launch()
        {
            _dataCenter.InboxModel.OnMessagesChanged -= UpdateInboxIndicators;
            _dataCenter.InboxModel.OnMessagesChanged += UpdateInboxIndicators;

            MissionsData missions = _logic.Data.self.missions;
            if (missions.currentMissions != null)
            {
                missions.currentMissions.ItemChanged += OnMissionItemChanged;
                if (missions.currentMissions.ContainsKey("event"))
                    OnMissionItemChanged("event", missions.currentMissions["event"]);
            }

            UpdateInboxIndicators();
        }

        /// <summary>
        /// Only the mission under the event key matters. Removing the finished handler before
        /// adding it keeps repeated notifications for one mission from stacking; a null mission
        /// still triggers the update.
        /// </summary>
        private void OnMissionItemChanged(string type, MissionState missionState)
        {
            if (type != "event")
                return;

            if (missionState != null)
            {
                missionState.finishedChanged -= OnEventMissionFinishedChanged;
                missionState.finishedChanged += OnEventMissionFinishedChanged;
            }
            UpdateInboxIndicators();
        }

        private void OnEventMissionFinishedChanged(bool finished)
        {
            UpdateInboxIndicators();
        }

        private void UpdateInboxIndicators()
        {
            InboxModel inboxModel = _dataCenter.InboxModel;
            long time = _logic.TimeProvider.GetTime();

            // Keeps event messages whose sending time has passed and whose expiration time has
            // not. With sending time 100 and expiry 200, a message counts at times 100 through
            // 199.
            List<InboxMessage> messages = inboxModel.GetItems().Where(m => m.type == "event"
                && inboxModel.GetMessageSendingTime(m) <= time && time < inboxModel.GetMessageExpirationTime(m))
                .ToList();

            // Keys are copied with ToList because DestroyInboxIndicator removes entries, and
            // changing a dictionary while enumerating it throws. Stale badges are closed before
            // the remaining messages are refreshed.
            foreach (InboxMessage item in _inboxIndicators.Keys.ToList())
            {
                if (!messages.Contains(item))
                    DestroyInboxIndicator(item);
            }
            foreach (InboxMessage item in messages)
                UpdateInboxIndicator(item, time);
        }

        /// <summary>
        /// Closes the view and forgets the message. A message with no badge is ignored.
        /// </summary>
        private void DestroyInboxIndicator(InboxMessage inboxItem)
        {
            if (!_inboxIndicators.ContainsKey(inboxItem))
                return;

            IIndicatorView iconView = _inboxIndicators[inboxItem];
            iconView.Close();
            _inboxIndicators.Remove(inboxItem);
        }

        private void UpdateInboxIndicator(InboxMessage inboxItem, long time)
        {
            if (inboxItem.type == "event")
            {
                MissionState eventMission = _dataCenter.Missions.GetActiveEventMission();
                // A badge for an "event" message is created only while an event mission is running
                // or scheduled; otherwise an existing badge is removed.
                IIndicatorView iconView = GetInboxIndicator(inboxItem, false);
                // A running event mission decides the badge: if it is finished, the badge is
                // removed; if not, the badge is created when needed and set to that mission and
                // its end time, with 0 when none is set.
                if (eventMission != null)
                {
                    if (eventMission.finished)
                    {
                        if (iconView != null)
                            DestroyInboxIndicator(inboxItem);
                    }
                    else
                    {
                        iconView = GetInboxIndicator(inboxItem, true);
                        if (iconView != null)
                            (iconView.GetViewModel() as InboxEventIndicatorViewModel).SetUp(inboxItem, 
                                eventMission.defId, eventMission.endTime.GetValueOrDefault());
                    }
                }
                else
                {
                    // With no event mission in the player data, the badge follows the first event
                    // definition whose window contains the current time. If no definition matches,
                    // the badge is removed.
                    Dictionary<string, MissionDef> missions = _dataCenter.Defs.missions;
                    // Example: a definition starting at 1000 with duration 3600 matches at times
                    // 1000 through 4599, and the badge gets end time 4600.
                    string missionId = missions.Keys.FirstOrDefault(mId => missions[mId].type == "event" &&
                        missions[mId].startTime <= time && time < missions[mId].startTime + missions[mId].duration);
                    if (missionId != null)
                    {
                        iconView = GetInboxIndicator(inboxItem, true);
                        if (iconView != null)
                            (iconView.GetViewModel() as InboxEventIndicatorViewModel).SetUp(inboxItem, missionId,
                                missions[missionId].startTime.GetValueOrDefault() +
                                missions[missionId].duration.GetValueOrDefault());
                    }
                    else
                    {
                        if (iconView != null)
                            DestroyInboxIndicator(inboxItem);
                    }
                }
            }
            else
            {
                IIndicatorView iconView = GetInboxIndicator(inboxItem, true);
                if (iconView != null)
                    (iconView.GetViewModel() as InboxEventIndicatorViewModel).SetUp(inboxItem,
                        inboxItem.typeValueId, _dataCenter.InboxModel.GetMessageExpirationTime(inboxItem));
            }
        }

        /// <summary>
        /// Returns the stored badge for the message. When no badge exists, create false yields
        /// null; create true makes a badge, stores it under the message and returns it.
        /// </summary>
        private IIndicatorView GetInboxIndicator(InboxMessage inboxMessage, bool create)
        {
            if (_inboxIndicators == null)
                return null;

            if (_inboxIndicators.ContainsKey(inboxMessage))
                return _inboxIndicators[inboxMessage];
            else
            {
                if (!create)
                    return null;

                // The view is created with no view model argument; callers fill it through SetUp
                // on the view model that GetViewModel returns.
                InboxEventIndicatorView view = _indicatorViewFactory.CreateIcon<InboxEventIndicatorView>(null);
                _inboxIndicators.Add(inboxMessage, view);
                return view;
            }
        }

        /// <summary>
        /// Detaches the inbox and mission-table handlers. The finished handler is removed only from
        /// the mission currently stored under the event key.
        /// </summary>
        public void Dispose()
        {
            _dataCenter.InboxModel.OnMessagesChanged -= UpdateInboxIndicators;
            if (_logic.Data.self.missions != null)
            {
                MissionsData missions = _logic.Data.self.missions;
                if (missions.currentMissions != null)
                {
                    missions.currentMissions.ItemChanged -= OnMissionItemChanged;
                    if (missions.currentMissions.ContainsKey("event"))
                        missions.currentMissions["event"].finishedChanged -= OnEventMissionFinishedChanged;
                }
            }
        }
    }
}
