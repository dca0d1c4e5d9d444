/*
 * Tracks the player's timed sales and turns their data changes and expiry times into events for
 * the rest of the client. OnDataInited loads the current sales and resource sale and subscribes to
 * their change notifications. It also starts a chain of ticks that sends the UpdateSales command
 * when the next sale activity begins. Each sale gets one end tick in _saleTicks, which sends
 * FinishSale when it fires, and gem sales also get a separate _gemEndTick. The public Get* queries
 * read live data through Logic.Queries, not the cached _sales map.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Extension;
using Rambo.ServcieContainer;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Statistic;
using Rambo.Statistic.Events;

namespace Rambo.Models
{
	public class SalesModel : ModelBase
	{
		/// <summary>
		/// Slot names are matched against SaleData.slot to pick which per-slot event fires and
		/// which sale a query looks up.
		/// </summary>
		const string SLOT_CHESTS = "chests";
		const string SLOT_INAPPS = "inapps";
		const string SLOT_UPGRADES = "upgrades";
		const string SLOT_RESEARCH = "research";
		const string SLOT_SKILL_RERANDOM = "skillRerandom";
		const string SLOT_CRAFT = "craft";
	
		public event Action Updated;
		public event Action UpgradeSaleChanged;
		public event Action CraftSaleChanged;
		public event Action ResearchSaleChanged;
		public event Action SkillRerandomSaleChanged;
		public event Action InappSaleChanged;
		public event Action ResourceSaleChanged;
	
		/// <summary>
		/// Fires when the current gem sale's gemEndTime passes; at most one exists, and it is
		/// disposed before it is replaced.
		/// </summary>
		private ITickEvent _gemEndTick;
		private ITickEvent _resourceSaleTick;
		/// <summary>
		/// Holds one end-of-sale tick per sale id, so a changed or removed sale can cancel its old
		/// tick before a new one is added.
		/// </summary>
		private readonly Dictionary<string, ITickEvent>	_saleTicks = new Dictionary<string, ITickEvent>();
		private Dictionary<string, SaleData> _sales;

		public SalesModel()
		{
		}

		/// <summary>
		/// Existing sales and the resource sale are loaded at once, and later changes arrive
		/// through the subscribed handlers; the update timer is armed once here and then re-arms
		/// itself.
		/// </summary>
		protected override void OnDataInited(GameData gameData)
		{
			if(Logic.Data.self.sales != null)
			{
				InitSales(Logic.Data.self.sales);
			}
			Logic.Data.self.salesChanged += OnSalesChanged;
			Logic.Data.self.resourceSaleChanged += InitResourceSale;

			if (Logic.Data.self.resourceSale != null)
			{
				InitResourceSale(Logic.Data.self.resourceSale);
			}
			InitSalesUpdateTimer();
			Logic.Data.selfChanged += OnSelfChanged;
		}

		/// <summary>
		/// The player's data comes anew (self) with each switch back to his own map: the sales are
		/// taken again from it and followed there.
		/// </summary>
		private void OnSelfChanged(PlayerData self)
		{
			self.salesChanged += OnSalesChanged;
			self.resourceSaleChanged += InitResourceSale;
			OnSalesChanged(self.sales);
			InitResourceSale(self.resourceSale);
		}

		/// <summary>
		/// Replaces any previous end tick, then raises ResourceSaleChanged now and again when
		/// endTime is reached; a null sale only clears the tick and raises the event once.
		/// </summary>
		private void InitResourceSale(ResourceSaleData resourceSale)
		{
			_resourceSaleTick?.Dispose();
			_resourceSaleTick = null;
			if (resourceSale != null)
			{
				_resourceSaleTick = Logic.GlobalTicks.AddAt(resourceSale.endTime, OnResourceSaleChanged);
			}
			OnResourceSaleChanged();
		}

		private void OnResourceSaleChanged()
		{
			ResourceSaleChanged?.Invoke();
		}

		/// <summary>
		/// The sale is active only while endTime is strictly later than now, so a sale ending
		/// exactly now counts as inactive.
		/// </summary>
		public bool IsResourceSaleActive()
		{
			return (Logic.Data.self.resourceSale != null) && 
			       ((Logic.Data.self.resourceSale.endTime) > (Logic.TimeProvider.GetTime()));
		}

		private void InitSalesUpdateTimer()
		{
			var time = GetTimeUntilNextSale();
			if(time.HasValue)
			{
				Logic.GlobalTicks.AddAt(time.Value, SalesUpdateTimerElapsed);
			}
		}

		private double GetActivityStartTime(string activityId)
		{
			return Logic.Queries.GetActivityStartTime(activityId);
		}
	
		/// <summary>
		/// Returns the smallest positive gap between now and any defined sale's activity start, or
		/// null if none lies ahead. Example: at time 100, starts of 90, 130 and 160 give gaps of
		/// -10, 30 and 60, so the result is 30.
		/// </summary>
		private double? GetTimeUntilNextSale()
		{
			var currentTime = Logic.TimeProvider.GetTime();
			Dictionary<string, SaleDef> sales = Logic.Defs.sales;
			double? minDelay = null;
			foreach (var sale in sales)
			{
				var delay = GetActivityStartTime(sale.Value.activity) - currentTime;
				if (delay > 0)
					if (minDelay == null || (minDelay != null && delay < minDelay))
						minDelay = delay;
			}
			return minDelay;
		}

		/// <summary>
		/// Sends UpdateSales, then schedules itself for the next sale start, so the chain ends once
		/// no activity starts in the future.
		/// </summary>
		private void SalesUpdateTimerElapsed()
		{
			UpdateSales();
			var time = GetTimeUntilNextSale();
			if (time.HasValue)
			{
				Logic.GlobalTicks.AddIn(time.Value, SalesUpdateTimerElapsed);
			}
		}

		private void OnSalesChanged(DispatchingDictionary<string, SaleData, SaleData> sales)
		{
			InitSales(sales);
			Updated?.Invoke();
		}
		
		/// <summary>
		/// Subscribes to per-item changes, sets up each sale's ticks, then rebuilds _sales as a
		/// copy; InitSale runs before the rebuild, so its inapps check sees the previous map.
		/// </summary>
		private void InitSales(DispatchingDictionary<string, SaleData, SaleData> sales)
		{
			if (sales == null)
			{
				_sales = null;
				return;
			}
			sales.ItemChanged += OnSalesItemChanged;
			foreach (var key in sales.Keys)
			{
				InitSale(key, sales[key]);
			}
			_sales = new Dictionary<string, SaleData>();
			foreach (var keyVal in sales)
			{
				_sales.Add(keyVal.Key, keyVal.Value);
			}
		}

		/// <summary>
		/// A non-null sale is stored first so its slot can be read. For a removal, the stored old
		/// entry supplies the slot and is dropped only after the slot event has fired.
		/// </summary>
		private void OnSalesItemChanged(string saleId, SaleData sale)
		{
			if (sale != null)
			{
				_sales[saleId] = sale;
			}
			InitSale(saleId, sale);
			if (_sales[saleId].slot == SLOT_UPGRADES)
			{
				UpgradeSaleChanged?.Invoke();
			}
			if (_sales[saleId].slot == SLOT_CRAFT)
			{
				CraftSaleChanged?.Invoke();
			}
			if (_sales[saleId].slot == SLOT_RESEARCH)
			{
				ResearchSaleChanged?.Invoke();
			}
			if (_sales[saleId].slot == SLOT_SKILL_RERANDOM)
			{
				SkillRerandomSaleChanged?.Invoke();
			}
			if (sale == null)
			{
				_sales.Remove(saleId);
			}
		}
		
		/// <summary>
		/// Cancels the sale's old end tick, and the gem tick too if the stored sale is in the
		/// inapps slot; a null sale stops there. Otherwise it subscribes by type: gem sales to type
		/// and bought changes, usage-limited sales to type changes, and product sales to bought
		/// changes. It then schedules FinishSale at the end time.
		/// </summary>
		private void InitSale(string saleId, SaleData sale)
		{
			if(_saleTicks.ContainsKey(saleId))
			{
				_saleTicks[saleId].Dispose();
				_saleTicks.Remove(saleId);
			}

			if((_gemEndTick != null) && (_sales != null) && (_sales.ContainsKey(saleId))
				&& (_sales[saleId].slot == SLOT_INAPPS))
			{
				_gemEndTick.Dispose();
				_gemEndTick = null;
			}

			if(sale == null)
			{
				return;
			}
			if(sale.type.gem != null)
			{
				sale.typeChanged += OnSaleDataTypeChanged;
				sale.boughtChanged += OnSaleBoughtChanged;
				InitGemTick(sale.type.gem);
			}
			else if(sale.type.upgrades != null || sale.type.research != null || sale.type.skillRerandom != null || sale.type.craft != null)
			{
				sale.typeChanged += OnSaleDataTypeChanged;
			}
			else if(sale.type.products != null)
			{
				sale.boughtChanged += OnSaleBoughtChanged;
			}
			_saleTicks.Add(saleId, Logic.GlobalTicks.AddAt(GetSaleEndTime(sale), () => FinishSale(saleId)));
		}
	
		/// <summary>
		/// Only a gemEndTime still in the future gets a tick; a past or missing one leaves no gem
		/// tick.
		/// </summary>
		private void InitGemTick(GemSaleCachedData gemSale)
		{
			_gemEndTick?.Dispose();
			_gemEndTick = null;
			if (gemSale.gemEndTime == null || gemSale.gemEndTime <= Logic.TimeProvider.GetTime())
				return;
			_gemEndTick = Logic.GlobalTicks.AddAt(gemSale.gemEndTime.Value, () =>
			{
				InappSaleChanged?.Invoke();
				Updated?.Invoke();
			});
		}

		/// <summary>
		/// Takes startTime plus duration and extends it to gemEndTime when that is later. Example:
		/// start 1000 and duration 3600 give 4600; a gemEndTime of 5000 gives 5000, and one of 4000
		/// leaves 4600.
		/// </summary>
		private double GetSaleEndTime(SaleData sale)
		{
			double serverEndTime = sale.startTime + sale.duration;
			if(sale.type.gem != null)
			{
				if(sale.type.gem.gemEndTime != null)
				{
					return Math.Max(sale.type.gem.gemEndTime.Value, serverEndTime);
				}
			}
			return serverEndTime;
		}

		public bool HasGem()
		{
			return GetActiveGemSale() != null;
		}

		public bool HasMarketSale()
		{
			return GetActiveInappSale() != null || GetFirstActiveChestSale() != null;
		}

		private void FinishSale(string saleId)
		{
			Logic.Commands.FinishSale(saleId, () => Updated?.Invoke());
		}

		/// <summary>
		/// Only the first matching branch runs, and a gem change without gemEndTime raises nothing.
		/// The gem branch also sends an EmeraldGainEvent tagged with the inapps sale's group when
		/// one is found.
		/// </summary>
		private void OnSaleDataTypeChanged(SaleTypeData saleTypeData)
		{
			if(saleTypeData.gem != null && saleTypeData.gem.gemEndTime != null)
			{
				if (StatisticSystem.TryCreateEvent<EmeraldGainEvent>(out var statEvent))
				{
					var gemSale = GetFirstSaleBySlot(SLOT_INAPPS);
					if (gemSale != null)
						statEvent.CohortGroup = gemSale.group.ToString();
					StatisticSystem.SendEvent(statEvent);
				}

				InitGemTick(saleTypeData.gem);
				InappSaleChanged?.Invoke();
				Updated?.Invoke();
			}
			else if(saleTypeData.upgrades != null)
			{
				UpgradeSaleChanged?.Invoke();
			}
			else if(saleTypeData.craft != null)
			{
				CraftSaleChanged?.Invoke();
			}
			else if(saleTypeData.research != null)
			{
				ResearchSaleChanged?.Invoke();
			}
			else if(saleTypeData.skillRerandom != null)
			{
				SkillRerandomSaleChanged?.Invoke();
			}
		}
	
		private void OnSaleBoughtChanged(bool? bought)
		{
			InappSaleChanged?.Invoke();
			Updated?.Invoke();
		}

		/// <summary>
		/// A non-gem inapps sale is returned as the query gives it; a gem sale counts only while
		/// its gemEndTime is in the future.
		/// </summary>
		public SaleData GetActiveInappSale()
		{
			var currentTime = Logic.TimeProvider.GetTime();
			var sale = Logic.Queries.GetFirstActiveSaleBySlot(SLOT_INAPPS, currentTime);
			if (sale == null)
			{
				return null;
			}
			if(sale.type.gem == null)
			{
				return sale;
			}
			return sale.type.gem.gemEndTime != null && (sale.type.gem.gemEndTime.Value > currentTime) ? sale : null;
		}
	
		public void UpdateSales()
		{
			Logic.Commands.UpdateSales(null);
		}

		public SaleData GetFirstSaleBySlot(string slot)
		{
			if (Logic == null) 
				return null;
			return Logic.Queries.GetFirstSaleBySlot(slot);
		}

		public SaleData GetActiveGemSale()
		{
			var currentTime = Logic.TimeProvider.GetTime();
			var sale = Logic.Queries.GetFirstActiveSaleBySlot(SLOT_INAPPS, currentTime);
			if(sale != null && sale.type.gem != null)
			{
				if(sale.type.gem.gemEndTime != null && sale.type.gem.gemEndTime.Value > currentTime)
				{
					return sale;
				}
			}
			return null;
		}

		public SaleData GetFirstActiveChestSale()
		{
			var currentTime = Logic.TimeProvider.GetTime();
			return Logic.Queries.GetFirstActiveSaleBySlot(SLOT_CHESTS, currentTime);
		}

		public SaleData GetActiveChestSale(string chestId)
		{
			var currentTime = Logic.TimeProvider.GetTime();
			return Logic.Queries.GetActiveChestSale(chestId, currentTime);
		}

		/// <summary>
		/// A usage-limited sale stays active only while usedCount is below maxCount, so with 3 of 3
		/// used this returns null; the next three queries apply the same rule to their slots.
		/// </summary>
		public SaleData GetActiveUpgradeSale()
		{
			var sale = Logic.Queries.GetFirstActiveSaleBySlot(SLOT_UPGRADES, Logic.TimeProvider.GetTime());
			return sale != null && sale.type.upgrades.usedCount < sale.type.upgrades.maxCount ? sale : null;
		}

		public SaleData GetActiveResearchSale()
		{
			var sale = Logic.Queries.GetFirstActiveSaleBySlot(SLOT_RESEARCH, Logic.TimeProvider.GetTime());
			return sale != null && sale.type.research.usedCount < sale.type.research.maxCount ? sale : null;
		}

		public SaleData GetActiveSkillRerandomSale()
		{
			var sale = Logic.Queries.GetFirstActiveSaleBySlot(SLOT_SKILL_RERANDOM, Logic.TimeProvider.GetTime());
			return sale != null && sale.type.skillRerandom.usedCount < sale.type.skillRerandom.maxCount ? sale : null;
		}

		public SaleData GetActiveCraftSale()
		{
			var sale = Logic.Queries.GetFirstActiveSaleBySlot(SLOT_CRAFT, Logic.TimeProvider.GetTime());
			return sale != null && sale.type.craft.usedCount < sale.type.craft.maxCount ? sale : null;
		}
	}
}
