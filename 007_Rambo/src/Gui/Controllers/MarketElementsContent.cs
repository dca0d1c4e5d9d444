/*
 * Supplies the market carousel with entries for one market type. Init filters the map item
 * definitions into entries, sorts them and then hands off to the base carousel. SetContentType and
 * any comparer must therefore be set before Init, and SetHandlers and SetEnvironment before items
 * are created or clicked. A click either shows an alert, places a slot-bound item once resources
 * are spent, or closes the market and passes the item to the buy tool service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements.Market;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Tools;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
	internal class MarketElementsContent : ScreenCarouselContent<MarketElementData>
	{
		public virtual MapModel MapModel
		{
			get
			{
				return this._dataCenter.MapModel;
			}
		}

		public void SetContentType(MarketType contentType)
		{
			this._contentType = contentType;
		}

		public void SetSortedItemsComparer(IComparer<MarketElementData> comparer)
		{
			this._comparer = comparer;
		}

		public void SetHandlers(Func<PlayerResources, PlayerResources> resourceCostHandler, Func<PlayerResources> resourcesAccessor)
		{
			this._resourceCostHandler = resourceCostHandler;
			this._resourcesAccessor = resourcesAccessor;
		}

		public void SetEnvironment(MarketManager marketManager)
		{
			this._marketManager = marketManager;
		}

		protected virtual bool IsBuyable(MapItemDef def)
		{
			return def.canBuy;
		}

		public override void Init()
		{
			Dictionary<string, MarketItemsComparer.CountType> typeCountLimitMap = this.Filter();
			this.Sort(typeCountLimitMap);
			base.Init();
		}

		private void Sort(Dictionary<string, MarketItemsComparer.CountType> typeCountLimitMap)
		{
			// Without an injected comparer, a MarketItemsComparer is built from this pass's type
			// counts and dropped after sorting, so the next Init builds one from fresh counts. An
			// injected comparer is kept.
			bool usesTemporaryComparer = this._comparer == null;
			if (usesTemporaryComparer)
			{
				this._comparer = new MarketItemsComparer(this._dataCenter, typeCountLimitMap);
			}
			this._entries.Sort(this._comparer);
			if (usesTemporaryComparer)
			{
				this._comparer = null;
			}
		}

		private Dictionary<string, MarketItemsComparer.CountType> Filter()
		{
			List<string> defIds = new List<string>(this._logic.Defs.mapItems.Keys);
			Dictionary<string, MarketItemsComparer.CountType> typeCountLimitMap = new Dictionary<string, MarketItemsComparer.CountType>();
			foreach (string defId in defIds)
			{
				MapItemDef mapItemDef = this._logic.Defs.mapItems[defId];
				if (MarketManager.GetType(mapItemDef.marketType) == this._contentType)
				{
					// Unbuyable defs are skipped unless they are locked areas and the first clan
					// locked area on the map can be upgraded. First throws if the map has no such
					// model.
					if (!this.IsBuyable(mapItemDef))
					{
						if (!(mapItemDef is LockedAreaDef))
						{
							continue;
						}
						if (!this._dataCenter.MapModel.GetMapItems<ClanLockedAreaModel>().First<ClanLockedAreaModel>().CanUpgrade(false))
						{
							continue;
						}
					}
					// The count and limit are read once per type, the first time that type is met,
					// and the same map later feeds the default comparer.
					if (!typeCountLimitMap.ContainsKey(mapItemDef.type))
					{
						typeCountLimitMap.Add(mapItemDef.type, new MarketItemsComparer.CountType(this.MapModel.GetMapItemsCountByType(mapItemDef.type), this.MapModel.GetMapItemsLimit(mapItemDef.type)));
					}
					// RequiredLevel is the headquarters level for owning one more of the type:
					// with 2 built, it asks for the level that allows a third.
					MarketElementData item = new MarketElementData(defId, mapItemDef, this.GetRequiredHeadquartersLevel(mapItemDef.type, typeCountLimitMap[mapItemDef.type].Count + 1));
					this._entries.Add(item);
				}
			}
			return typeCountLimitMap;
		}

		protected virtual void ItemClicked(MapItemElement me)
		{
			bool locked = me.Locked;
			if (locked)
			{
				bool flag = !string.IsNullOrEmpty(me.LockedInfo);
				if (flag)
				{
					this._guiManager.ShowAlert(me.LockedInfo);
				}
			}
			else
			{
				// While the game is in carrier state, an item is placed only if the player's map
				// restriction allows editing carrier items.
				bool flag2 = GameStateTools.IsCarrier(GameStateManager.GameState) && !this._dataCenter.ClanManager.GetSelfMapRestriction().CanEditCarrierItems();
				if (flag2)
				{
					this._guiManager.ShowAlert("buiding_locked_during_war".Localize());
				}
				else
				{
					MarketElementData data = me.Data;
					bool flag3 = data.Def.slotType != null;
					if (flag3)
					{
						// A slot-bound item needs a free slot of its type, and having none throws.
						string text = this.MapModel.GetAvailableSlot(data.Def.slotType);
						bool flag4 = text == null;
						if (flag4)
						{
							throw new Exception("Нет доступного слота типа " + data.Def.slotType + " для установки объекта " + data.DefId);
						}
						PlayerResources data2 = me.Cost;
						ResourceSpendTool.Process(data2, data.Def.buildDuration != null && data.Def.buildDuration.Value > 0.0, this._guiManager, this._resourceCostHandler, this.MapModel, this._resourcesAccessor(), new ResourceSpendTool.Callback(delegate(bool enough, bool builders)
						{
							// The slot found above is carried into the callback, so the item goes
							// into that slot.
							this.OnResourceSpentOnSlot(enough, me, text);
						}), null, null, null);
					}
					else
					{
						// The market closes first: shown as a screen, its close brings the home screen back, which clears the tool's selection.
						this._guiManager.TryGet<ScreenMarket>(delegate(ScreenMarket z)
						{
							z.Close();
						});
						this._container.Use<IBuyToolService>().BuyMapItem(data.DefId, null);
					}
				}
			}
		}

		private void OnResourceSpentOnSlot(bool enough, MapItemElement me, string slotId)
		{
			string defId = me.Data.DefId;
			MapItemLocation mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, this._logic, this._dataCenter);
			// The third argument is the negation of enough, so it is true when the spend reported
			// too few resources.
			mapItemLocation.BuyMapItemInSlot(defId, slotId, !enough);
			// The camera moves only if the level location has a position for this slot.
			bool flag = this._dataCenter.LocationView.LevelLocation.GetSlotPosition(slotId) != null;
			if (flag)
			{
				Vector3 position = this._dataCenter.LocationView.LevelLocation.GetSlotPosition(slotId).position;
				CameraManager.Instance.SetLookPoint(position);
			}
			// Limits are rechecked before the event is sent, so the event reads Count and Limit as
			// they stand after that call.
			me.RecheckLimitsState();
			this.SendPurchaseEvent(me);
			this._guiManager.TryGet<ScreenMarket>(delegate(ScreenMarket z)
			{
				z.Close();
			});
		}

		public override ICarouselItem<MarketElementData> Create(RectTransform parent)
		{
			MapItemElement mapItemElement = this._itemPrefab.gameObject.InstantiateInParent<MapItemElement>(parent, false);
			mapItemElement.SetEnvironment(this._dataCenter, this._guiManager, this._marketManager, this._logic);
			// Each created element gets the same data center, GUI manager, market manager and
			// logic as this content and reports its clicks to ItemClicked.
			mapItemElement.Clicked += this.ItemClicked;
			return mapItemElement;
		}

		private void SendPurchaseEvent(MapItemElement element)
		{
			MarketElementData data = element.Data;
			PlayerResources playerResources = PlayerResources.Create(data.Def.buildCost);
			PlayerResources playerResources2;
			bool flag = !this._dataCenter.PlayerModel.IsResourcesEnough(playerResources, out playerResources2);
			// If the player lacks resources, the part IsResourcesEnough reports is subtracted from
			// the cost and replaced by the price the "default" cost query gives for it.
			if (flag)
			{
				playerResources = playerResources - playerResources2 + PlayerResources.Create(this._logic.Queries.GetResourcesCost(playerResources2.GetData(), "default"));
			}
			BuildingPurchaseEvent buildingPurchaseEvent;
			bool flag2 = StatisticSystem.TryCreateEvent<BuildingPurchaseEvent>(out buildingPurchaseEvent, false);
			if (flag2)
			{
				buildingPurchaseEvent.BuildingName = data.DefId;
				buildingPurchaseEvent.MarketType = data.Def.marketType;
				buildingPurchaseEvent.SetCost(playerResources);
				// Build duration is divided by 1000 and truncated, so 90500 becomes 90. A missing
				// duration reports 0.
				buildingPurchaseEvent.BuildTime = ((data.Def.buildDuration != null) ? ((int)(data.Def.buildDuration.Value / 1000.0)) : 0);
				buildingPurchaseEvent.CurrentBuildingCount = element.Count - 1;
				buildingPurchaseEvent.MaxBuildingCount = element.Limit;
				StatisticSystem.SendEvent(buildingPurchaseEvent, null);
			}
		}

		protected override MarketElementData GetScrollEntry(string element)
		{
			// Matches by DefId through MarketElementData.Equals(string), skips null entries and
			// returns null when nothing matches.
			return (from t in this._entries
			where t != null && t.Equals(element)
			select t).FirstOrDefault<MarketElementData>();
		}

		public override void ShowItem(string element, bool highlight = true, Action cb = null)
		{
			base.ShowItem(element, highlight, cb);
			// Ids that are not map item defs get no alert.
			if (this._logic.Defs.mapItems.ContainsKey(element))
			{
				RestrictionsDef restriction = this._logic.Defs.mapItems[element].restriction;
				int headquartersLevel = 0;
				// The alert shows headquartersLevel + 1 as the headquarters level the player must reach.
				if (restriction != null && restriction.HasHeadquartersRestriction(out headquartersLevel) && headquartersLevel > this.MapModel.HeadquartersModel.Level)
				{
					this._guiManager.ShowAlert("headquarters_upgrade_required".Localize(new object[]
					{
						headquartersLevel + 1
					}));
				}
			}
		}

		protected virtual int GetRequiredHeadquartersLevel(string defType, int requiredCount)
		{
			return this.MapModel.GetRequiredHeadquartersLevel(defType, requiredCount);
		}

		private MarketType _contentType;

		private IComparer<MarketElementData> _comparer;

		private Func<PlayerResources, PlayerResources> _resourceCostHandler;

		private Func<PlayerResources> _resourcesAccessor;

		private MarketManager _marketManager;
	}
}
