/*
 * Keeps per-market-type lists of purchasable items and decides which of them show a new or
 * limited-time badge. Load rebuilds the lists from the defs: buyable map items, active chests, the
 * free chest, buffs, in-app products and an upgradable builders building. It reuses any record of
 * the same name persisted in Preferences.MarketData, so viewed and force-disabled state carries
 * over. Update clears and reloads, and Save writes the whole map back as JSON. Views stamp items
 * with the current session number, and the badge queries combine that stamp with the headquarters
 * level, placement limits and the badge switch.
 */
using Elravan.Log;
using Elravan.Payments;

using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;

using System;
using System.Collections.Generic;
using System.Linq;

using JsonFx.Json;

namespace Rambo.Models
{
    public class MarketManager
    {
        /// <summary>
        /// Per-item badge record. Only name, viewedInSession and forceDisableNew are written to
        /// JSON, and the def link and limited-time flag are set again on each Load.
        /// </summary>
        class Item
        {
            public Item()
            {
            }

            public Item(string name)
            {
                Name = name;
            }

            [JsonFx.Json.JsonName("name")]
            public string Name { get; private set; }

            [JsonFx.Json.JsonName("viewedInSession")]
            public int ViewedInSession { get; private set; }

            [JsonFx.Json.JsonName("forceDisableNew")]
            public bool ForceDisableNew { get; set; }

            [JsonFx.Json.JsonIgnore]
            public MapItemDef MapItemDef { get; set; }

            [JsonFx.Json.JsonIgnore]
            public bool IsLimitedTime { get; set; }

            [JsonFx.Json.JsonIgnore]
            public bool Viewed
            {
                get
                {
                    return ViewedInSession > 0;
                }
            }

            [JsonFx.Json.JsonIgnore]
            public void SetViewed(int session)
            {
                // Only the first view is recorded, so a later session never moves the stamp
                // forward. A session number of 0 would leave the item counted as unviewed.
                if (!Viewed)
                {
                    ViewedInSession = session;
                }
            }
        }

        ISharedLogic _sharedLogic;
        IDataCenter _dataCenter;
        IPaymentManager _payments;

        /// <summary>
        /// When this is set, RestrictionsCheck fails for every item, so no item can be marked
        /// viewed or count as new.
        /// </summary>
        bool _disableBadges;

        Dictionary<MarketType, List<Item>> _items = new Dictionary<MarketType, List<Item>>();

        public MarketManager(ISharedLogic sharedLogic, IDataCenter dataCenter, IPaymentManager payments)
        {
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _payments = payments;
            // Update fills _items immediately, so queries work right after construction.
            Update();
        }

        public void Update()
        {
            _items.Clear();
            Load();
        }

        /// <summary>
        /// Looks the name up in the given pool of persisted records, not in _items, and falls back
        /// to a fresh record. Each call appends the result to the _items list for that type,
        /// creating the list on first use.
        /// </summary>
        Item GetItemOrCreate(Dictionary<MarketType, List<Item>> pool, MarketType type, string name)
        {
            var item = GetItem(pool, type, name);
            if (item == null)
            {
                item = new Item(name);
            }

            List<Item> list = null;
            _items.TryGetValue(type, out list);
            if (list == null)
            {
                list = new List<Item>();
                _items[type] = list;
            }
            list.Add(item);

            return item;
        }

        Item GetItem(Dictionary<MarketType, List<Item>> pool, MarketType type, string name)
        {
            List<Item> list = null;
            pool.TryGetValue(type, out list);
            if (list != null)
            {
                // Returns the first item matching by name, or null when the type has no list or no
                // item matches.
                return list.FirstOrDefault(item => item.Name == name);
            }
            return null;
        }

        Item GetItem(MarketType type, string name)
        {
            return GetItem(_items, type, name);
        }

        void Load()
        {
            // existItems holds the persisted records. Only those whose type and name come back
            // from the defs below re-enter _items, so any others are gone after the next Save.
            var existItems = new Dictionary<MarketType, List<Item>>();
            var data = Preferences.MarketData;

            if (!string.IsNullOrEmpty(data))
            {
                var json = JsonReader.Deserialize<Dictionary<string, Item[]>>(data);
                foreach (var kvp in json)
                {
                    // Keys are market type names. An unrecognised key maps to MarketType.None
                    // through GetType.
                    existItems[GetType(kvp.Key)] = kvp.Value.ToList();
                }
            }

            foreach (var item in _sharedLogic.Defs.mapItems.Values)
            {
                if (!item.canBuy)
                {
                    continue;
                }
                var type = GetType(item.marketType);
                var itemModel = GetItemOrCreate(existItems, type, item.name);
                // The def is kept so RestrictionsCheck can compare the placed count of this type
                // against its limit.
                itemModel.MapItemDef = item;
                itemModel.IsLimitedTime = false;
            }

            string defaultChestId = _dataCenter.FreeChestModel.ChestId;
            // Only chests whose limited settings report available for the current activities are
            // considered.
            var chestList = _sharedLogic.Defs.chests.Keys.Where(ActiveChestSelector).ToList();
            foreach (var key in chestList)
            {
                var chestDef = _sharedLogic.Defs.chests[key];

                // The free chest is skipped here and added separately below. Tutorial chests are
                // never listed, and a missing tutorial value counts as false.
                if (defaultChestId == key || (chestDef.tutorial.GetValueOrDefault(false)))
                    continue;

                var itemModel = GetItemOrCreate(existItems, MarketType.Premium, key);
                // A chest with any limited settings gets the limited-time badge.
                itemModel.IsLimitedTime = chestDef.limited != null;
            }

            GetItemOrCreate(existItems, MarketType.Premium, _dataCenter.FreeChestModel.ChestId);

            foreach (var buffKVPair in _sharedLogic.Defs.buffs)
            {
                GetItemOrCreate(existItems, MarketType.Premium, buffKVPair.Key);
            }

            if (_payments != null)
            {
                foreach (var info in _payments.InAppItems)
                {
                    // Each in-app product is listed under the valueId of the product def found by
                    // its payment product id.
                    GetItemOrCreate(existItems, MarketType.Premium, _sharedLogic.Defs.products[info.ProductId].valueId);
                }
            }

            var builders = _dataCenter.MapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault();
            // The builders building appears in the Premium list only while CanUpgrade(false) holds
            // for the first one found.
            if (builders != null && builders.CanUpgrade(false))
            {
                GetItemOrCreate(existItems, MarketType.Premium, builders.Def.name);
            }
        }

        public bool ActiveChestSelector(string id)
        {
            var specChest = _sharedLogic.Defs.chests[id];
            return specChest.limited.IsAvailable(_dataCenter.ActivitiesModel);
        }

        public void Save()
        {
            // Changes reach Preferences only here. The constructor and the single-item
            // SetItemViewed do not save, while SetItemsViewed and ForceDisableNew do.
            var data = JsonWriter.Serialize(_items);
            Preferences.MarketData = data;
        }

        void SetItemViewed(Item item)
        {
            // Items failing the restrictions stay unviewed, so they can still count as new once
            // they become allowed.
            if (!RestrictionsCheck(item))
            {
                return;
            }

            item.SetViewed(_sharedLogic.Data.self.sessionNumber);
        }

        public void SetItemViewed(MarketType type, string name)
        {
            var item = GetItem(type, name);
            if (item == null)
            {
                Tracer.LogWarning("market item not found: " + type + "/" + name);
                return;
            }
            SetItemViewed(item);
        }

        public void SetItemsViewed(MarketType type)
        {
            if (!_items.ContainsKey(type))
            {
                return;
            }

            var items = _items[type];
            foreach (var item in items)
            {
                SetItemViewed(item);
            }
            Save();
        }

        public void ForceDisableNew(MarketType type, string name)
        {
            var item = GetItem(type, name);
            if (item == null)
            {
                Tracer.LogWarning("market item not found: " + type + "/" + name);
                return;
            }
            item.ForceDisableNew = true;
            Save();
        }

        MarketType GetType(Item item)
        {
            // This is a linear search across all lists. It returns None when the item is in none
            // of them.
            foreach (var kvp in _items)
            {
                if (kvp.Value.Contains(item))
                {
                    return kvp.Key;
                }
            }
            return MarketType.None;
        }

        bool RestrictionsCheck(Item item)
        {
            if (_disableBadges)
            {
                return false;
            }
            // Premium items are blocked until the own headquarters reaches level 1. Map items are
            // blocked once the placed count reaches the limit for their type, for example 3 placed
            // with a limit of 3.
            if (GetType(item) == MarketType.Premium && _dataCenter.MapModel.OwnHeadquartersLevel < 1)
            {
                return false;
            }
            if (item.MapItemDef != null)
            {
                int count = _dataCenter.MapModel.GetMapItemsCountByType(item.MapItemDef.type);
                int limit = _dataCenter.MapModel.GetMapItemsLimit(item.MapItemDef.type);
                if (count >= limit)
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsItemNew(MarketType type, string name)
        {
            // Premium and both Guerilla types never show the new badge.
            if (type == MarketType.Premium || type == MarketType.GuerillaDefense || type == MarketType.GuerillaSupport)
            {
                return false;
            }
            var item = GetItem(type, name);
            if (item == null)
            {
                Tracer.LogWarning("market item not found: " + type + "/" + name);
                return false;
            }
            if (item.ForceDisableNew || !RestrictionsCheck(item))
            {
                return false;
            }
            // An item that passes the restrictions and is not force-disabled counts as new until
            // the session after the one it was first viewed in.
            return !item.Viewed || item.ViewedInSession == _sharedLogic.Data.self.sessionNumber;
        }

        public bool IsItemLimitedTime(MarketType type, string name)
        {
            var item = GetItem(type, name);
            if (item == null)
            {
                Tracer.LogWarning("market item not found: " + type + "/" + name);
                return false;
            }

            return item.IsLimitedTime;
        }

        public static MarketType GetType(string stringType)
        {
            // The string must match a member name exactly, including case. Anything else logs a
            // warning and yields None.
            if (!Enum.IsDefined(typeof(MarketType), stringType))
            {
                Tracer.LogWarning("Try to get bad market type : " + stringType);
                return MarketType.None;
            }
            return (MarketType)Enum.Parse(typeof(MarketType), stringType);
        }

        public int GetBadgeCount(MarketType marketType)
        {
            var count = 0;
            List<Item> list = null;
            _items.TryGetValue(marketType, out list);

            if (list == null)
            {
                Tracer.LogWarning("market type not found: " + marketType);
                return count;
            }

            // Each item counts once if it is limited-time or new. Both checks look the item up
            // again by name, so the first record with that name decides.
            return list.Count(item => IsItemLimitedTime(marketType, item.Name) || IsItemNew(marketType, item.Name));
        }

        public int GetBadgeCount()
        {
            var count = 0;
            foreach (MarketType type in Enum.GetValues(typeof(MarketType)))
            {
                // None and the types that IsItemNew always rejects are skipped. Limited-time
                // Premium chests therefore add nothing to this total.
                if (type == MarketType.None || type == MarketType.Premium || type == MarketType.GuerillaSupport  || type == MarketType.GuerillaDefense )
                {
                    continue;
                }
                count += GetBadgeCount(type);
            }
            return count;
        }

        public void SetDisableBadges(bool value)
        {
            if (_disableBadges != value)
            {
                _disableBadges = value;
                // Update rebuilds _items from Preferences and the defs, so viewed stamps not yet
                // saved are dropped.
                Update();
            }
        }
    }
}
