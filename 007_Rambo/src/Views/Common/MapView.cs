/*
 * Keeps scene objects for the map's items and slots in step with the map model, keyed by item id
 * and by slot id. Initialize must run first: it clears the dictionaries and builds the shared
 * effects controller and the three delivery controllers that later handlers rely on. Init then
 * picks a view factory and subscribes to model events, so items are created and destroyed as the
 * model reports them, and slots are built once the location level has loaded. A chain of
 * subscriptions from the player data down to each gift storage entry re-runs the boat and pickup
 * transports whenever chests or resources change. Reset removes what Init and level loading
 * subscribed and destroys every created object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Battle;
using Rambo.Battle.Fx;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Preview;
using Rambo.Views.Transport;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using UnityEngine;
using Elravan.Resources;

namespace Rambo.Views.Common
{
    /// <summary>
    /// Serves both as a view service (Initialize) and as the map view (Init, Reset). Most members
    /// assume both Initialize and Init have already run.
    /// </summary>
    public class MapView : ServiceBase, IViewService, IMapView
    {
        /// <summary>
        /// The same prefab is instantiated for map items and passed to the slot factory for slots.
        /// </summary>
        public const string MainPrefabName = "Common/MapItemBase";
        /// <summary>
        /// Default value passed to the timed Highlight overload when no time is given.
        /// </summary>
        public const float DefaultHighlightTime = 3;
        
        /// <summary>
        /// Maps item id to its view. A null value is a placeholder: the id is registered but no
        /// view exists, either while it is being created or because the preview factory skipped it.
        /// This is why most loops below skip nulls.
        /// </summary>
        readonly Dictionary<int, IMapItemView> _mapItems = new Dictionary<int, IMapItemView>();
        /// <summary>
        /// Maps slot id to its view. It is filled only after the level loads on the primary owned
        /// map outside preview.
        /// </summary>
        readonly Dictionary<string, MapSlotView> _slots = new Dictionary<string, MapSlotView>();
        
        EffectsController _effectsController;

        IMapItemViewFactory _factory;
        BuildersManager _buildersManager;
        IMapSlotViewFactory _mapSlotViewFactory;
        
        /// <summary>
        /// Created lazily and resolved by SetLocationEffectManager. Work chained on it through Then
        /// waits until a manager is supplied.
        /// </summary>
        RSG.Promise<LocationEffectManager> _effectManagerPromise;

        PickupDeliveryController _pickupsController;
        BoatsDeliveryController _boatController;
        ClanPickupsDeliveryController _clanPickupController;

        /// <summary>
        /// User toggle. UpdateResourceEffects combines it with the location mode.
        /// </summary>
        bool _showResourceEffects = true;

        #region IViewService

        /// <summary>
        /// Dropping OnMapItemCreated subscribers and clearing both dictionaries keeps anything from
        /// a previous session from leaking into this one.
        /// </summary>
        public void Initialize()
        {
            OnMapItemCreated = null;
            _mapItems.Clear();
            _slots.Clear();
            _effectsController = new EffectsController();
            _showResourceEffects = true;
            _buildersManager = new BuildersManager();
            _mapSlotViewFactory = new MapSlotViewFactory(DataCenter, GuiManager);
            // Must follow the creation of _effectsController, because each delivery controller is
            // built around it.
            InitTransport();
        }

        void InitTransport()
        {
            _pickupsController = new PickupDeliveryController(_effectsController);
            ShareContainer(_pickupsController);
            _boatController = new BoatsDeliveryController(_effectsController);
            ShareContainer(_boatController); 
            _clanPickupController = new ClanPickupsDeliveryController(_effectsController);
            ShareContainer(_clanPickupController);
        }
#endregion

        /// <summary>
        /// These properties resolve the service on each access rather than caching it.
        /// </summary>
        MapModel MapModel => Use<IDataCenter>().MapModel;
        IDataCenter DataCenter => Use<IDataCenter>();
        ISharedLogic Logic => Use<ISharedLogic>();
        ITickScheduler TickScheduler => Use<ISharedLogic>().MapTicks;
        IGuiManager GuiManager => Use<IGuiManager>();

        #region IMapView
        /// <summary>
        /// Read-only mode gets the preview factory. Otherwise item editing is allowed unless the
        /// game state is a carrier, where the player's clan role decides. Every event subscribed
        /// here has a matching unsubscription in Reset, so the two lists must be kept in step.
        /// </summary>
        public void Init(IMapViewParameters parameters)
        {
            if (parameters.ReadOnlyMode)
            {
                _factory = new PreviewFactory(DataCenter, GuiManager);
            }
            else
            {
                var canEditCarrierItems = true;

                // Outside carrier state the flag stays true.
                if (GameStateTools.IsCarrier(GameStateManager.GameState))
                {
                    canEditCarrierItems = DataCenter.ClanManager.GetSelfRole().CanEditCarrierItems();
                }

                _factory = new MapItemViewFactory(TickScheduler, DataCenter, GuiManager, canEditCarrierItems);
            }

            MapModel.OnMapItemsInited += UpdateTribute;
            MapModel.MapItemModelCreated += CreateMapItemView;
            MapModel.MapItemModelDestroyed += DestroyMapItemView;
            MapModel.BuildThreadsChanged += UpdateBuilders;
            MapModel.LocationChanged += OnLocationChanged;
            MapModel.MapZoneEffectsChanged += OnMapZoneEffectsChanged;
            DataCenter.LocationView.LocationModeChanged += OnLocationModeChanged;
            
            // One-shot: DataInited removes itself on its first call.
            DataCenter.DataInited += DataInited;
        }

        void DataInited(lanvetor.rambo.gameData.GameData obj)
        {
            DataCenter.DataInited -= DataInited;
            // The player's data comes anew (self) with each switch back to his own map.
            DataCenter.Data.selfChanged -= OnSelfChanged;
            // Removing before adding keeps repeated data inits from stacking duplicate handlers.
            DataCenter.Data.selfChanged += OnSelfChanged;
            // Called directly so the self data already present gets hooked without waiting for a
            // change event.
            OnSelfChanged(DataCenter.Data.self);
        }

        void OnSelfChanged(lanvetor.rambo.gameData.PlayerData self)
        {
            // Hooks this self object, then syncs at once so existing gift data is covered.
            self.dailyGiftDataChanged += DailyGiftDataChanged;
            DailyGiftDataChanged();
        }

        /// <summary>
        /// The optional parameter lets this serve as an event handler and also be called directly.
        /// The -= then += pair keeps exactly one subscription on the current gift data.
        /// </summary>
        void DailyGiftDataChanged(lanvetor.rambo.gameData.DailyGiftData a = null)
        {
            if (DataCenter.Data.self.dailyGiftData != null)
            {
                DataCenter.Data.self.dailyGiftData.giftStorageChanged -= GiftStorageChanged;
                DataCenter.Data.self.dailyGiftData.giftStorageChanged += GiftStorageChanged;
                GiftStorageChanged();
            }
        }

        /// <summary>
        /// After subscribing to ItemChanged, each existing key is also processed. Entries that were
        /// present before the subscription therefore get their chest and resource handlers too.
        /// </summary>
        void GiftStorageChanged(Dictionary<string, CommonRewardDef> a = null)
        {
            if (DataCenter.Data.self.dailyGiftData.giftStorage != null)
            {
                DataCenter.Data.self.dailyGiftData.giftStorage.ItemChanged -= GiftStorageItemChanged;
                DataCenter.Data.self.dailyGiftData.giftStorage.ItemChanged += GiftStorageItemChanged;
                foreach (var key in DataCenter.Data.self.dailyGiftData.giftStorage.Keys)
                {
                    GiftStorageItemChanged(key);
                }
            }
        }

        /// <summary>
        /// ItemChanged can report a key that is no longer in the storage. The ContainsKey check
        /// skips it, so only live entries are hooked. Each handler is removed and re-added to avoid
        /// duplicates.
        /// </summary>
        void GiftStorageItemChanged(string key, CommonRewardDef value = null)
        {
            if (DataCenter.Data.self.dailyGiftData.giftStorage.ContainsKey(key))
            {
                DataCenter.Data.self.dailyGiftData.giftStorage[key].chestsChanged -= CheststChanged;
                DataCenter.Data.self.dailyGiftData.giftStorage[key].chestsChanged += CheststChanged;
                DataCenter.Data.self.dailyGiftData.giftStorage[key].resourcesChanged -= ResourcesChanged;
                DataCenter.Data.self.dailyGiftData.giftStorage[key].resourcesChanged += ResourcesChanged;
            }
        }

        /// <summary>
        /// Any change to a gift entry's resources reruns the transport check.
        /// </summary>
        void ResourcesChanged(lanvetor.DispatchingDictionary<string, int, int?> parameter)
        {
            UpdateTribute();
        }

        /// <summary>
        /// Same as ResourcesChanged, but for chest changes.
        /// </summary>
        void CheststChanged(lanvetor.DispatchingDictionary<string, int, int?> parameter)
        {
            UpdateTribute();
        }

        /// <summary>
        /// Does nothing except on the primary owned map. Boats are tried at once. Pickups need the
        /// global map, so when it is not yet initialized they are left to CheckGlobalMap or
        /// RunPickups.
        /// </summary>
        public void UpdateTribute()
        {
            if (!MapModel.IsPrimaryOwnedMap())
            {
                return;
            }
            
            _boatController.TryRunTransport();
            if (DataCenter.GlobalMapModel.Initialized)
            {
                _pickupsController.TryRunTransport();
            }
        }

        /// <summary>
        /// If the level is not loaded yet, the work waits for LevelLoadDone. LocationLevelLoadDone
        /// unsubscribes itself, so the deferral happens only once per load.
        /// </summary>
        void OnLocationChanged(MapLocationInfo mapLocationDef, bool reloadLocation)
        {
            if (DataCenter.LocationView.LevelLocation == null)
            {
                DataCenter.LocationView.LevelLoadDone += LocationLevelLoadDone;
            }
            else
            {
                LocationLevelLoadDone();

            }
        }

        /// <summary>
        /// On a foreign map or in preview, only clan pickups may run, and only when the map belongs
        /// to the player's own clan. Slots, boats and pickups are set up only on the primary owned
        /// map.
        /// </summary>
        void LocationLevelLoadDone()
        {
            DataCenter.LocationView.LevelLoadDone -= LocationLevelLoadDone;
            
            if (!DataCenter.MapModel.IsPrimaryOwnedMap() || GameStateTools.IsPreview(GameStateManager.GameState))
            {
                if (DataCenter.ClanManager.OwnClan != null && DataCenter.MapModel.ClanMapId == DataCenter.ClanManager.OwnClan.id)
                {
                    _clanPickupController.TryRunTransport();
                }
                return;
            }

            // Slots already present are built by the loop below. Later additions and removals
            // arrive through these events, which Reset removes.
            MapModel.SlotAdded += OnSlotAdded;
            MapModel.SlotRemoved += OnSlotRemoved;
            foreach (var slot in MapModel.Slots)
            {
                CreateSlot(slot);
            }
            
            _boatController.Init();
            CheckGlobalMap();
        }

        void OnMapZoneEffectsChanged()
        {
            RefreshLocationEffects();
        }

        /// <summary>
        /// Toggle overload. It matches views of type TType by their model's DefId, and views that
        /// are not IHighlightable are passed over silently.
        /// </summary>
        public void SetHighlightOfAllItemsWithCertainDef<TType>(string storageDefId, bool enabled) where TType : class, IMapItemView
        {
            foreach (var mapItemView in GetMapItemViews<TType>())
            {
                if (mapItemView.Model.DefId == storageDefId)
                {
                    var mapViewHighLight = mapItemView as IHighlightable;
                    if (mapViewHighLight != null)
                    {
                        mapViewHighLight.Highlight(enabled);
                    }
                }
            }
        }
        
        /// <summary>
        /// Timed overload of the method above. It passes a duration to Highlight instead of an
        /// on/off flag.
        /// </summary>
        public void SetHighlightOfAllItemsWithCertainDef<TType>(string storageDefId, float time = DefaultHighlightTime) where TType : class, IMapItemView
        {
            foreach (var mapItemView in GetMapItemViews<TType>())
            {
                if (mapItemView.Model.DefId == storageDefId)
                {
                    var mapViewHighLight = mapItemView as IHighlightable;
                    if (mapViewHighLight != null)
                    {
                        mapViewHighLight.Highlight(time);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs pickups now if the global map is ready. Otherwise it waits for the one-shot
        /// GlobalMapInitialized handler, which Reset also removes in case the map never
        /// initializes.
        /// </summary>
        void CheckGlobalMap()
        {
            if (DataCenter.GlobalMapModel.Initialized)
            {
                HandleGlobalMapInitialized();
            }
            else
            {
                DataCenter.GlobalMapModel.GlobalMapInitialized += OnGlobalMapInitialized;
            }
        }

        void OnGlobalMapInitialized()
        {
            DataCenter.GlobalMapModel.GlobalMapInitialized -= OnGlobalMapInitialized;
            HandleGlobalMapInitialized();
        }
        
        void HandleGlobalMapInitialized()
        {
            _pickupsController.TryRunTransport();
        }

        void CreateSlot(MapSlotModel slot)
        {
            // The indexer replaces any stored view with the same id, where Add would throw.
            _slots[slot.Id] = _mapSlotViewFactory.Create(slot, MainPrefabName);
        }

        void OnSlotAdded(string slotId)
        {
            CreateSlot(MapModel.GetSlot(slotId));
        }

        /// <summary>
        /// Unknown ids are ignored. A known slot's GameObject is destroyed and its entry dropped.
        /// </summary>
        void OnSlotRemoved(string slotId)
        {
            if (!_slots.ContainsKey(slotId))
                return;
            
            UnityEngine.Object.Destroy(_slots[slotId].gameObject);
            _slots.Remove(slotId);
        }

        /// <summary>
        /// For an unknown id this logs an error and returns null, so callers must handle null.
        /// </summary>
        public MapSlotView GetSlot(string id)
        {
            if (!_slots.ContainsKey(id))
            {
                Tracer.LogError("cant find slot: " + id);
                return null;
            }
            
            return _slots[id];
        }

        public DockView GetDock()
        {
            // Returns the first DockView in dictionary order, or null when no dock view exists.
            var dockList = GetMapItemViews<DockView>();
            return dockList.FirstOrDefault();
        }

        public EffectsController GetEffectsController()
        {
            return _effectsController;
        }

        /// <summary>
        /// The manager is destroyed only when the promise resolves. The field is cleared at once,
        /// so the next PromiseEffectManager call starts a fresh promise. If the old promise never
        /// resolves, the destroy callback never runs.
        /// </summary>
        void DestroyEffectManager()
        {
            if (_effectManagerPromise != null)
            {
                _effectManagerPromise.Then(effectManager =>
                {
                    UnityEngine.Object.Destroy(effectManager.gameObject);
                });
            }
            
            _effectManagerPromise = null;
        }

        /// <summary>
        /// Undoes Init and LocationLevelLoadDone: it unsubscribes the events, destroys item and
        /// slot objects, then disposes the effects controller and cleans up the transports.
        /// </summary>
        public void Reset()
        {
            if (CameraManager.Instance != null)
            {
                CameraManager.Instance.Clear();
            }

            _buildersManager.Dispose();

            MapModel.OnMapItemsInited -= UpdateTribute;
            MapModel.MapItemModelCreated -= CreateMapItemView;
            MapModel.MapItemModelDestroyed -= DestroyMapItemView;
            MapModel.BuildThreadsChanged -= UpdateBuilders;
            MapModel.LocationChanged -= OnLocationChanged;
            MapModel.MapZoneEffectsChanged -= OnMapZoneEffectsChanged;
            DataCenter.LocationView.LocationModeChanged -= OnLocationModeChanged;
            DataCenter.GlobalMapModel.GlobalMapInitialized -= OnGlobalMapInitialized;
            DestroyEffectManager();

            // Iterates over a copy of the keys because DestroyItem removes entries; removing while
            // enumerating the dictionary itself would throw.
            foreach (var id in new List<int>(_mapItems.Keys))
            {
                DestroyItem(id, _mapItems);
            }

            _mapItems.Clear();

            MapModel.SlotAdded -= OnSlotAdded;
            MapModel.SlotRemoved -= OnSlotRemoved;
            foreach (var slot in _slots.Values)
            {
                UnityEngine.Object.Destroy(slot.gameObject);
            }

            _slots.Clear();

            // Disposed after all item views are destroyed, since the delivery controllers were
            // built around it.
            _effectsController.Dispose();
            _clanPickupController.CleanUp();
            _pickupsController.CleanUp();
            _boatController.CleanUp();
            UnsubscribeFromResources();
        }
        
        /// <summary>
        /// Walks the same chain that DataInited built. If Data is null, only the DataInited
        /// subscription is removed.
        /// </summary>
        void UnsubscribeFromResources()
        {
            DataCenter.DataInited -= DataInited;
            if (DataCenter.Data == null)
            {
                return;
            }
            DataCenter.Data.selfChanged -= OnSelfChanged;
            DataCenter.Data.self.dailyGiftDataChanged -= DailyGiftDataChanged;
            if (DataCenter.Data.self.dailyGiftData != null)
            {
                DataCenter.Data.self.dailyGiftData.giftStorageChanged -= GiftStorageChanged;

                if (DataCenter.Data.self.dailyGiftData.giftStorage != null)
                {
                    DataCenter.Data.self.dailyGiftData.giftStorage.ItemChanged -= GiftStorageItemChanged;
                    foreach (var key in DataCenter.Data.self.dailyGiftData.giftStorage.Keys)
                    {
                        DataCenter.Data.self.dailyGiftData.giftStorage[key].resourcesChanged -= ResourcesChanged;
                        DataCenter.Data.self.dailyGiftData.giftStorage[key].chestsChanged -= CheststChanged;
                    }
                }
            }
        }

        #region Map Items

        /// <summary>
        /// Returns the live value collection, including null placeholders.
        /// </summary>
        public IEnumerable<IMapItemView> GetMapItemViews()
        {
            return _mapItems.Values;
        }

        /// <summary>
        /// The as T cast yields null both for placeholders and for views of other types, so both
        /// are left out of the new list.
        /// </summary>
        public List<T> GetMapItemViews<T> () where T : class, IMapItemView
        {
            var result = new List<T>();
            foreach (var mapItemView in _mapItems)
            {
                var item = mapItemView.Value as T;
                if (item != null)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Logs a warning and returns null for an unknown id. A placeholder entry also returns
        /// null, but without a warning.
        /// </summary>
        public IMapItemView GetMapItemView(int id)
        {
            IMapItemView mapItem = null;
            if (!_mapItems.TryGetValue(id, out mapItem))
            {
                Tracer.LogWarning("Can't get MapItemView with id : " + id);
            }

            return mapItem;
        }

        /// <summary>
        /// The id must have a created view: an unknown id throws KeyNotFoundException, and a null
        /// placeholder fails when its transform is read.
        /// </summary>
        public Vector3 GetMapItemPosition(int id)
        {
            return ((Component)_mapItems[id]).transform.position;
        }

        /// <summary>
        /// The placeholder is added first, and Add throws if the id is already registered. In
        /// preview, hero tombs and expired items keep a null placeholder and produce neither a view
        /// nor an event.
        /// </summary>
        void CreateMapItemView(IMapItemModel model, bool autoSelect)
        {
            _mapItems.Add(model.ItemId, null);

            if (_factory is PreviewFactory && (model.MapItemDef is HeroTombDef || model.IsExpired()))
            {
                return;
            }

            var itemView = CreateMapItemView(model);
            
            // On the primary owned map, the first builders base view initializes the builders
            // manager, and a new dock lets boat transport start.
            if (DataCenter.MapModel.IsPrimaryOwnedMap())
            {
                if (model is BuildersBaseModel && !_buildersManager.IsInitialized)
                {
                    _buildersManager.Init(itemView);
                }
                
                if (model is DockModel)
                {
                    _boatController.TryRunTransport();
                }
            }

            // The placeholder is replaced before selection and the event, so handlers can already
            // find the view through GetMapItemView.
            _mapItems[model.ItemId] = itemView;
            if (autoSelect)
            {
                itemView.SetSelected();
            }
            
            if (OnMapItemCreated != null)
            {
                OnMapItemCreated.Invoke(itemView);
            }
        }

        public event Action<IMapItemView> OnMapItemCreated;

        /// <summary>
        /// Instantiates the prefab, parents obstacles apart from other items, and names the object
        /// from the def id and item id: def "farm" with item 12 gives "farm-12". It does not add
        /// the view to _mapItems.
        /// </summary>
        public IMapItemView CreateMapItemView(IMapItemModel model)
        {
            var mapItemPrefab = ResourceStorage.Instance.Get<GameObject>(MainPrefabName).Asset;
            var go = UnityEngine.Object.Instantiate(mapItemPrefab);
            GameObjectManager.Instance.MoveToParent(model is ObstacleModel ? GoType.Obstacles : GoType.Scene, go.transform);
            go.name = model.DefId + "-" + model.ItemId;
            return _factory.Create(go, model);
        }

        /// <summary>
        /// Throws when the model's id was never registered, which keeps model and view bookkeeping
        /// in step.
        /// </summary>
        void DestroyMapItemView(IMapItemModel model)
        {
            if (_mapItems.ContainsKey(model.ItemId))
            {
                DestroyItem(model.ItemId, _mapItems);
            }
            else
            {
                throw new Exception("No such view (" + model.ItemId + ") among map items");
            }
        }

        /// <summary>
        /// The entry is removed before Destroy runs. A placeholder is just removed.
        /// </summary>
        void DestroyItem(int itemId, Dictionary<int, IMapItemView> items)
        {
            var item = items[itemId];
            items.Remove(itemId);

            if (item != null)
            {
                item.Destroy();
            }
        }
        #endregion

        /// <summary>
        /// Acts only on an actual change, so repeated calls with the same value do nothing.
        /// </summary>
        public void ShowResourceEffects(bool show)
        {
            if (_showResourceEffects != show)
            {
                _showResourceEffects = show;
                UpdateResourceEffects();
            }
        }

        void OnLocationModeChanged(LocationMode mode, Vector3 centerPoint)
        {
            UpdateResourceEffects();
        }

        void UpdateResourceEffects()
        {
            if (_effectsController == null)
            {
                return;
            }

            // Example: with the toggle on but a mode other than Normal, effects and upgrade
            // markers are hidden.
            var showResourceEffect = _showResourceEffects && DataCenter.LocationView.LocationMode == LocationMode.Normal;
            _effectsController.ShowEffects(showResourceEffect, EffectType.Resource);
            // Upgrade markers are updated only on the primary owned map. On other maps only the
            // effects are toggled.
            if (!DataCenter.MapModel.IsPrimaryOwnedMap())
            {
                return;
            }
            
            foreach (var itemView in _mapItems.Values)
            {
                if (itemView != null && itemView.ViewData != null)
                {
                    itemView.ViewData.SetUpgradableMarkerVisible(showResourceEffect && itemView.Model.CanUpgrade(true));
                }
            }
        }

        /// <summary>
        /// Items listed in affectedItems get a hero effect source built from their effects and
        /// heroId. Every other created view has its boost removed, so each call replaces the
        /// previous set.
        /// </summary>
        public void SetBoostedItems(int heroId, Dictionary<int, List<Rambo.Models.HeroEffectManager.MapHeroEffectManager.HeroEffect>> affectedItems)
        {
            foreach (var mapItemView in _mapItems)
            {
                if (mapItemView.Value == null)
                {
                    continue;
                }
                
                if (affectedItems.TryGetValue(mapItemView.Key, out var heroEffectSource))
                {
                    mapItemView.Value.AddBoostedEffect(new List<Rambo.Models.HeroEffectManager.EffectSources.HeroEffectSource>()
                    {new Rambo.Models.HeroEffectManager.EffectSources.HeroHeroEffectSource(heroEffectSource, heroId)});
                }
                else
                {
                    mapItemView.Value.RemoveBoostedEffect();
                }
            }
        }

        /// <summary>
        /// Each created view's zone effect is shown exactly when its id is in the set. All others
        /// are hidden.
        /// </summary>
        public void ShowZoneEffect(HashSet<int> mapItems)
        {
            foreach (var mapItemView in _mapItems)
            {
                if (mapItemView.Value == null)
                {
                    continue;
                }
                var isAffected = mapItems.Contains(mapItemView.Key);
                mapItemView.Value.SetZoneEffectVisible(isAffected);
            }
        }

        public void ClearBoostedItems()
        {
            foreach (var mapItemView in _mapItems.Values)
            {
                if (mapItemView != null)
                {
                    mapItemView.RemoveBoostedEffect();
                }
            }
        }

        public void HideZoneEffect ()
        {
            foreach (var mapItemView in _mapItems.Values)
            {
                if (mapItemView != null)
                {
                    mapItemView.SetZoneEffectVisible(false);
                }
            }
        }

        #region IBuildersView

        /// <summary>
        /// A null model passes a null view to the builders manager. Otherwise the model's id must
        /// be in _mapItems, because the indexer throws for unknown ids.
        /// </summary>
        void UpdateBuilders (int mapItemId, IMapItemModel model)
        {
            var itemView = model != null ? _mapItems[model.ItemId] : null;
            _buildersManager.UpdateBuilders(mapItemId, itemView);
        }

        /// <summary>
        /// Throws when the id has no view or the view is not a MapItemBase, so the callers below
        /// never receive null.
        /// </summary>
        MapItemBase GetItemViewBase(int id)
        {
            var itemViewBase = GetMapItemView(id) as MapItemBase;
            if (itemViewBase == null)
            {
                throw new Exception("View must be MapItemBase");
            }
            return itemViewBase;
        }

        #endregion

        #region IBaseMenuView

        public void ShowMapItemArrow(int id)
        {
            var itemViewBase = GetItemViewBase(id);
            if (itemViewBase == null)
            {
                Tracer.LogError("cant find ItemViewBase with id: " + id);
                return;
            }
            
            itemViewBase.ShowArrow(-90);
        }

        public void HideMapItemArrow(int id)
        {
            var itemViewBase = GetItemViewBase(id);
            if (itemViewBase == null)
            {
                Tracer.LogError("cant find ItemViewBase with id: " + id);
                return;
            }
            
            itemViewBase.HideArrow();
        }

        /// <summary>
        /// Views that are not IHighlightable, including missing ones, only log an error.
        /// </summary>
        public void HighlightMapItem (int id, bool highlight)
        {
            var itemViewBase = GetMapItemView(id) as IHighlightable;
            if (itemViewBase != null)
            {
                itemViewBase.Highlight(highlight);
            }
            else
            {
                Tracer.LogError("cant find ItemViewBase with id: " + id);
            }
        }

        /// <summary>
        /// For each resource type, this finds the storage def. It chooses the "filled" text if that
        /// def exists on the map and the "unbuilt" text otherwise, and highlights the matching
        /// storage views for the default time. All the texts are joined into one alert, and no
        /// alert is shown when the list is empty.
        /// </summary>
        void OnStorageFilledForTribute(IEnumerable<string> resTypes) {
            var messageList = new List<string>();
            foreach (var storageData in resTypes) {
                var storageDef = DataCenter.MapModel.GetStorageDefByResource(storageData);
                var storageDefName = storageDef.Value != null ? storageDef.Value.name : null;
                var storageResAddStatus = DataCenter.MapModel.IsDefExist(storageDef.Key) ? 
                                            "resource_storage_filled" :
                                            "resource_storage_unbuilt";
                SetHighlightOfAllItemsWithCertainDef<ResourceStorageView>(storageDef.Key,  DefaultHighlightTime);
                messageList.Add(storageResAddStatus.Localize(storageDefName.Localize()));
            }
            if (messageList.Count > 0) {
                GuiManager.ShowAlert(string.Join("\n", messageList.ToArray()).AsLocalized());
            }
        }
        #endregion

        #region Preview
        /// <summary>
        /// Every entry must be a non-null MapItemBase, because the cast and gameObject access run
        /// before any check. Each item is activated and its menu hidden, and items present in the
        /// layout are moved to the layout's coordinates. Items absent from the layout keep their
        /// current position.
        /// </summary>
        public void SetLayoutPreview(lanvetor.rambo.gameData.MapLayout layout)
        {
            foreach (var mapItemId in _mapItems)
            {
                var itemView = (MapItemBase) _mapItems[mapItemId.Key];

                itemView.gameObject.SetActive(true);
                var lMapItemMenuMng = itemView.GetComponentInChildren<LocationMapItemMenuManager>();
                if (lMapItemMenuMng != null)
                {
                    lMapItemMenuMng.SetHidden(true);
                }

                if (!layout.items.ContainsKey(mapItemId.Key))
                    continue;

                // Only a property of the stored view changes, not the dictionary, so the
                // enumeration stays valid.
                _mapItems[mapItemId.Key].CurrentPosition = layout.items[mapItemId.Key].VectorToVector2();
            }

            foreach (var keyValuePair in _slots)
            {
                keyValuePair.Value.gameObject.SetActive(true);
                var lMapItemMenuMng = keyValuePair.Value.gameObject.GetComponentInChildren<LocationMapItemMenuManager>();
                if (lMapItemMenuMng != null)
                {
                    lMapItemMenuMng.SetHidden(true);
                }
            }
        }

        /// <summary>
        /// Shows the same state as the current layout preview.
        /// </summary>
        public void SetEmptyLayoutPreview()
        {
            SetCurrentLayoutPreview();
        }
        
        /// <summary>
        /// Items attached to a slot are skipped because their position comes from the slot. Every
        /// other item goes back to its model coordinates, with menus still hidden.
        /// </summary>
        public void SetCurrentLayoutPreview()
        {
            foreach (var mapItemId in _mapItems)
            {
                var itemView = (MapItemBase) _mapItems[mapItemId.Key];

                itemView.gameObject.SetActive(true);
                var lMapItemMenuMng = itemView.GetComponentInChildren<LocationMapItemMenuManager>();
                if (lMapItemMenuMng != null)
                {
                    lMapItemMenuMng.SetHidden(true);
                }

                if (!string.IsNullOrEmpty(mapItemId.Value.SlotId))
                    continue;

                _mapItems[mapItemId.Key].CurrentPosition  = MapModel.GetMapItem(mapItemId.Key).Coords;
            }

            foreach (var keyValuePair in _slots)
            {
                keyValuePair.Value.gameObject.SetActive(true);
                var lMapItemMenuMng = keyValuePair.Value.gameObject.GetComponentInChildren<LocationMapItemMenuManager>();
                if (lMapItemMenuMng != null)
                {
                    lMapItemMenuMng.SetHidden(true);
                }
            }
        }

        /// <summary>
        /// Same as SetCurrentLayoutPreview, but menus are shown again on items and slots, returning
        /// them to normal interaction.
        /// </summary>
        public void DiscardLayoutPreview()
        {
            foreach (var mapItemId in _mapItems)
            {
                var itemView = (MapItemBase) _mapItems[mapItemId.Key];

                itemView.gameObject.SetActive(true);
                var lMapItemMenuMng = itemView.GetComponentInChildren<LocationMapItemMenuManager>();
                if (lMapItemMenuMng != null)
                {
                    lMapItemMenuMng.SetHidden(false);
                }

                if (!string.IsNullOrEmpty(mapItemId.Value.SlotId))
                    continue;

                _mapItems[mapItemId.Key].CurrentPosition  = MapModel.GetMapItem(mapItemId.Key).Coords;
            }

            foreach (var keyValuePair in _slots)
            {
                keyValuePair.Value.gameObject.SetActive(true);
                var lMapItemMenuMng = keyValuePair.Value.gameObject.GetComponentInChildren<LocationMapItemMenuManager>();
                if (lMapItemMenuMng != null)
                {
                    lMapItemMenuMng.SetHidden(false);
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Runs pickups only once the global map is initialized. Before that, the call is ignored.
        /// </summary>
        public void RunPickups()
        {
            if (DataCenter.GlobalMapModel.Initialized)
            {
                _pickupsController.RunTransport(false);
            }
        }
       
        RSG.Promise<LocationEffectManager> PromiseEffectManager()
        {
            // Reuses the pending or resolved promise, and creates one only when none exists.
            return _effectManagerPromise ?? (_effectManagerPromise = new RSG.Promise<LocationEffectManager>());
        }

        /// <summary>
        /// Callers may request an effect before any manager exists. The effect is created when the
        /// promise resolves.
        /// </summary>
        public RSG.IPromise<LocationEffect> CreateLocationEffect(LocationEffectType effectType)
        {
            return PromiseEffectManager().Then(effectManager =>
            {
                return effectManager.CreateEffect(effectType, true);
            });
        }

        void RefreshLocationEffects()
        {
            // Placeholders are skipped. Every created view refreshes its zone effects when the
            // model reports a change.
            foreach (var itemView in _mapItems.Values)
            {
                if (itemView == null)
                {
                    continue;
                }
                
                itemView.RefreshMapZoneEffects();
            }
        }

        /// <summary>
        /// The location is set first. If a manager was already resolved, it is destroyed and a new
        /// promise takes its place. Otherwise the pending promise is resolved with this manager,
        /// and queued CreateLocationEffect callbacks run against it.
        /// </summary>
        public void SetLocationEffectManager(LocationEffectManager effectManager)
        {
            effectManager.SetLocation(MapModel.LocationId);
            
            if (_effectManagerPromise != null && _effectManagerPromise.CurState == RSG.PromiseState.Resolved)
            {
                DestroyEffectManager();
            }
            
            PromiseEffectManager().Resolve(effectManager);
        }
    }
}
