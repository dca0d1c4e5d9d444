/*
 * Runs timed sales and resource offers on top of a shared definitions tree (context.defs) and a
 * persistent storage tree (context.storage). updateSales also runs on every activity update,
 * through the listener that the constructor registers. It first drops stored sales that are no
 * longer active. Then, for each sale definition whose activity window is current, it picks a
 * spending tier with getSaleCategoryIdx and writes a record under self.sales through
 * setCurrentSale. Resource offers take a separate path: updateResourceSales or
 * tryStartTriggeredResourceSale choose a resource and call startResourceSale, which stores
 * self.resourceSale and a cooldown, and purchaseResourceSale charges for the offer and clears it.
 * Lookups such as findSale, getActiveChestSale and getActiveGemSale read the stored records, and
 * tryDropSaleGem may extend a gem sale.
 */
using haxe.lang;
using evtedor.core;
using evtedor.modules;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

#pragma warning disable 109


namespace evtedor.modules
{
	/// <summary>
	/// Keeps the shared context and the ActivitiesModule. As an IActivityListener it receives
	/// activityUpdated calls, and each of them reruns updateSales over every sale.
	/// </summary>
	public class SalesModule : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.modules.IActivityListener
	{
		/// <summary>
		/// Creates an instance without calling __hx_ctor_evtedor_modules_SalesModule. context and
		/// activities stay null and no listener is registered until they are assigned, for example
		/// through __hx_setField.
		/// </summary>
		public SalesModule(haxe.lang.EmptyObject empty) : base(EmptyObject.EMPTY)
		{
		}
		
		/// <summary>
		/// Normal constructor. All setup is done by the static
		/// __hx_ctor_evtedor_modules_SalesModule method.
		/// </summary>
		public SalesModule(evtedor.Context context, evtedor.modules.ActivitiesModule activities) : base(EmptyObject.EMPTY)
		{
			evtedor.modules.SalesModule.__hx_ctor_evtedor_modules_SalesModule(this, context, activities);
		}
		
		/// <summary>
		/// Assigns both dependencies before registering. The listener is added through the
		/// activities field that was just set, so the order matters. After this, each activity
		/// update reaches activityUpdated and so updateSales.
		/// </summary>
		protected static void __hx_ctor_evtedor_modules_SalesModule(evtedor.modules.SalesModule __hx_this, evtedor.Context context, evtedor.modules.ActivitiesModule activities)
		{
			#line 12 "src/evtedor/modules/SalesModule.hx"
			__hx_this.context = context;
			#line 13 "src/evtedor/modules/SalesModule.hx"
			__hx_this.activities = activities;
			#line 14 "src/evtedor/modules/SalesModule.hx"
			__hx_this.activities.listeners.add(((evtedor.modules.IActivityListener) (__hx_this) ));
		}
		
		
		/// <summary>
		/// Resolves the Activity behind a sale. It reads the sale definition under defs.sales and
		/// takes its activity id. It returns the Activity already in the ActivitiesModule's map for
		/// that id, or creates one and caches it there. Sales that share one activity id therefore
		/// share one Activity instance.
		/// </summary>
		public virtual evtedor.modules.Activity getActivity(string saleId)
		{
			#line 19 "src/evtedor/modules/SalesModule.hx"
			object saleDef = haxe.root.Reflect.field(this.context.defs._get(new haxe.root.Array(new object[]{"sales"})), saleId);
			#line 21 "src/evtedor/modules/SalesModule.hx"
			evtedor.modules.ActivitiesModule m = this.activities;
			#line 19 "src/evtedor/modules/SalesModule.hx"
			object saleDef1 = saleDef;
			#line 22 "src/evtedor/modules/SalesModule.hx"
			string id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(saleDef1, "activity", 1706175951, true));
			#line 25 "src/evtedor/modules/SalesModule.hx"
			// Cache hit: the map already holds an Activity for this id, so no new one is built and
			// the existing instance is returned.
			if (((haxe.ds.StringMap) (((object) (m.activities)) )).exists(id)) 
			{
				#line 26 "src/evtedor/modules/SalesModule.hx"
				return ((evtedor.modules.Activity) (((haxe.ds.StringMap) (((object) (m.activities)) )).@get(id)) );
			}
			#line 28 "src/evtedor/modules/SalesModule.hx"
			haxe.IMap _this = m.activities;
			#line 30 "src/evtedor/modules/SalesModule.hx"
			// An id with no entry under defs.activities cannot be built. This throws a wrapped
			// HaxeException that quotes the id.
			if (!(haxe.root.Reflect.hasField(m.defs._get(new haxe.root.Array(new object[]{"activities"})), id))) 
			{
				#line 31 "src/evtedor/modules/SalesModule.hx"
				throw haxe.lang.HaxeException.wrap((("Can\'t create activity: Undefined activity id \"" + ((string) (id) )) + "\""));
			}
			#line 30 "src/evtedor/modules/SalesModule.hx"
			// The new Activity gets the ActivitiesModule itself as its listener, not this
			// SalesModule. It also gets that module's defs, storage and scheduler.
			evtedor.modules.Activity v = new evtedor.modules.Activity(((evtedor.modules.IActivityListener) (m) ), id, m.defs, m.storage, m.scheduler);
			#line 28 "src/evtedor/modules/SalesModule.hx"
			((haxe.ds.StringMap) (((object) (_this)) )).@set(id, ((object) (v) ));
			#line 28 "src/evtedor/modules/SalesModule.hx"
			// The Activity is put into the map before it is returned, so the next call for this id
			// takes the cache branch above.
			evtedor.modules.Activity v1 = v;
			#line 35 "src/evtedor/modules/SalesModule.hx"
			return v1;
		}
		
		
		/// <summary>
		/// Picks an index into items, the tier list, from the player's spending. For a non-paying
		/// player it returns the first item that has no moneySpent field. For a paying player it
		/// walks the items in order and keeps the last one whose moneySpent (missing counts as 0)
		/// does not exceed moneySpent. It stops at the first item that does exceed it, so
		/// thresholds are expected to rise. It returns -1 when nothing matches, including for an
		/// empty array.
		/// </summary>
		public virtual int getSaleCategoryIdx(haxe.root.Array items, int moneySpent, bool isPaying)
		{
			#line 38 "src/evtedor/modules/SalesModule.hx"
			// -1 means no tier. setCurrentSale returns without storing anything when it gets this
			// value.
			int foundIdx = -1;
			#line 39 "src/evtedor/modules/SalesModule.hx"
			{
				#line 39 "src/evtedor/modules/SalesModule.hx"
				int _g = 0;
				#line 39 "src/evtedor/modules/SalesModule.hx"
				int _g1 = ((int) (items.length) );
				#line 39 "src/evtedor/modules/SalesModule.hx"
				while (((int) (_g) < ((int) (_g1) )))
				{
					#line 39 "src/evtedor/modules/SalesModule.hx"
					int idx = _g++;
					#line 41 "src/evtedor/modules/SalesModule.hx"
					// Non-paying branch: the first item lacking a moneySpent field wins at once.
					// Example: items [{moneySpent:5}, {}, {}] give 1. Items that carry the field
					// are passed over even when its value is 0.
					if (((bool) (!(isPaying)) ) && ((bool) (( ! (haxe.lang.Runtime.getField(items.__get(idx), "moneySpent", 1204563214, true) != null) )) )) 
					{
						#line 42 "src/evtedor/modules/SalesModule.hx"
						foundIdx = idx;
						#line 43 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					else
					{
						#line 44 "src/evtedor/modules/SalesModule.hx"
						// Paying branch. A match does not break the loop, so a later item whose
						// threshold still fits overrides the earlier one. For a non-paying player,
						// an item that has the field falls through both branches and is skipped.
						if (((bool) (isPaying) )) 
						{
							#line 45 "src/evtedor/modules/SalesModule.hx"
							object o = haxe.lang.Runtime.getField(items.__get(idx), "moneySpent", 1204563214, true);
							#line 46 "src/evtedor/modules/SalesModule.hx"
							// A threshold above moneySpent ends the walk. Example: thresholds [0,
							// 10, 50] with moneySpent 30 keep index 1, and 50 stops the loop. A
							// paying player below the first threshold gets -1.
							if (moneySpent < (( o != null ) ? (haxe.lang.Runtime.toInt(o)) : (0) )) 
							{
								#line 47 "src/evtedor/modules/SalesModule.hx"
								break;
							}
							#line 48 "src/evtedor/modules/SalesModule.hx"
							foundIdx = idx;
						}
					}
				}
			}
			#line 50 "src/evtedor/modules/SalesModule.hx"
			return foundIdx;
		}
		
		
		/// <summary>
		/// Writes one sale record at self.sales.&lt;saleId&gt;, unless a record for that id already
		/// exists or no tier fits. The record holds the sale id, the slot, the type data that
		/// typeDataGenerator builds from the chosen category, startTime, duration and the tier
		/// index. onSuccess, when given, is called with the same category after the write.
		/// </summary>
		public virtual void setCurrentSale(string saleId, haxe.root.Array categories, int moneySpent, bool isPaying, double startTime, double duration, string slot, haxe.lang.Function typeDataGenerator, haxe.lang.Function onSuccess)
		{
			#line 53 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 53 "src/evtedor/modules/SalesModule.hx"
			object salesData = ( self != null ) ? (haxe.lang.Runtime.getField(self, "sales", 2005185548, true)) : (null);
			#line 55 "src/evtedor/modules/SalesModule.hx"
			// An existing record is left untouched, so a running sale keeps its tier and times.
			// updateSales calls tryFinishSale first, so the record of an ended sale is already
			// removed when this check is reached, and a new one can be written.
			if (( ( salesData != null ) ? (haxe.root.Reflect.field(salesData, saleId)) : (null) ) != null) 
			{
				#line 56 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 58 "src/evtedor/modules/SalesModule.hx"
			int categoryIdx = this.getSaleCategoryIdx(categories, moneySpent, isPaying);
			#line 59 "src/evtedor/modules/SalesModule.hx"
			// No fitting tier means no record is stored and onSuccess is not called.
			if (((bool) (((categoryIdx < 0))) )) 
			{
				#line 60 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 62 "src/evtedor/modules/SalesModule.hx"
			haxe.root.Array this1 = categories;
			#line 62 "src/evtedor/modules/SalesModule.hx"
			int index = categoryIdx;
			#line 62 "src/evtedor/modules/SalesModule.hx"
			object category = this1.__get(index);
			#line 64 "src/evtedor/modules/SalesModule.hx"
			object category1 = category;
			#line 65 "src/evtedor/modules/SalesModule.hx"
			// The generator's result becomes the record's type. isSaleActive, getActiveIapSaleType
			// and the other lookups later switch on the name of its first field.
			object typeData = typeDataGenerator.__hx_invoke1_o(((double) (0) ), category1);
			#line 67 "src/evtedor/modules/SalesModule.hx"
			// The record is a dynamic object with three object fields (id, slot, type data) and
			// three numeric fields. The tier index is stored as a double next to startTime and
			// duration.
			object @value = new haxe.lang.DynamicObject(new int[]{23515, 1280695806, 1292432058}, new object[]{saleId, slot, typeData}, new int[]{99632527, 344854356, 435467071}, new double[]{startTime, duration, categoryIdx});
			#line 75 "src/evtedor/modules/SalesModule.hx"
			// Storage path self, sales, saleId. findSale, getActiveChestSale and updateSales
			// iterate the children of self.sales.
			this.context.storage._set(new haxe.root.Array(new object[]{"self", "sales", saleId}), @value);
			#line 76 "src/evtedor/modules/SalesModule.hx"
			// onSuccess is optional. updateSales passes null for every sale type except gem and
			// gemAuto.
			if (((bool) (((onSuccess != default(haxe.lang.Function)))) )) 
			{
				#line 77 "src/evtedor/modules/SalesModule.hx"
				onSuccess.__hx_invoke1_o(((double) (0) ), category1);
			}
		}
		
		
		/// <summary>
		/// Deletes the stored record for saleId once isSaleActive reports it inactive at time. A
		/// missing record is ignored, and a still active one is kept.
		/// </summary>
		public virtual void tryFinishSale(string saleId, double time)
		{
			#line 80 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 80 "src/evtedor/modules/SalesModule.hx"
			object salesData = ( self != null ) ? (haxe.lang.Runtime.getField(self, "sales", 2005185548, true)) : (null);
			#line 81 "src/evtedor/modules/SalesModule.hx"
			object sale = ( salesData != null ) ? (haxe.root.Reflect.field(salesData, saleId)) : (null);
			#line 83 "src/evtedor/modules/SalesModule.hx"
			if (((object) (sale) != default(object) )) 
			{
				#line 84 "src/evtedor/modules/SalesModule.hx"
				// Inactive also covers a time before startTime and a bought products sale, not
				// only an elapsed duration, so such records are deleted too.
				if (((bool) (( ! (this.isSaleActive(((object) (sale) ), ((double) (time) ))) )) )) 
				{
					#line 85 "src/evtedor/modules/SalesModule.hx"
					this.context.storage._delete(new haxe.root.Array(new object[]{"self", "sales", saleId}));
				}
			}
		}
		
		
		/// <summary>
		/// Starts a resource offer tied to the headquarters level. It requires resource sales to be
		/// enabled and the IAP purchase counter to be 0 or missing. It then scans
		/// resourceSales.triggeredOffers for an entry whose hqLevel equals the stored headquarters
		/// level and offers that entry's resource, bounded by the player's limit for it. At most
		/// one entry is acted on per call.
		/// </summary>
		public virtual void tryStartTriggeredResourceSale(double time)
		{
			#line 92 "src/evtedor/modules/SalesModule.hx"
			object resourceSales = this.context.defs._get(new haxe.root.Array(new object[]{"resourceSales"}));
			#line 94 "src/evtedor/modules/SalesModule.hx"
			// A falsy enabled flag stops the method before storage is read.
			if ( ! (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(resourceSales, "enabled", 2117141633, true))) ) 
			{
				#line 95 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 99 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 99 "src/evtedor/modules/SalesModule.hx"
			object hasIapPurchase = ( self != null ) ? (haxe.lang.Runtime.getField(self, "counterIapPurchased", 1033356775, true)) : (null);
			#line 101 "src/evtedor/modules/SalesModule.hx"
			// A counterIapPurchased value above 0 disables triggered offers. A missing counter
			// counts as 0.
			if ((( hasIapPurchase != null ) ? (haxe.lang.Runtime.toInt(hasIapPurchase)) : (0) ) > 0) 
			{
				#line 102 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 106 "src/evtedor/modules/SalesModule.hx"
			int index = 0;
			#line 106 "src/evtedor/modules/SalesModule.hx"
			haxe.root.Array array = ((haxe.root.Array) (haxe.lang.Runtime.getField(resourceSales, "triggeredOffers", 1302212174, true)) );
			#line 106 "src/evtedor/modules/SalesModule.hx"
			while (((int) (index) < ((int) (array.length) )))
			{
				#line 106 "src/evtedor/modules/SalesModule.hx"
				object triggeredOffers = array.__get(index++);
				#line 108 "src/evtedor/modules/SalesModule.hx"
				// The entry's hqLevel is read as a float and truncated to an int for the
				// comparison.
				int triggerHqLevel = ((int) (haxe.lang.Runtime.getField_f(triggeredOffers, "hqLevel", 412912059, true)) );
				#line 110 "src/evtedor/modules/SalesModule.hx"
				object playerSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				#line 110 "src/evtedor/modules/SalesModule.hx"
				object levels = ( playerSelf != null ) ? (haxe.lang.Runtime.getField(playerSelf, "levels", 609205871, true)) : (null);
				#line 110 "src/evtedor/modules/SalesModule.hx"
				object headquarters = ( levels != null ) ? (haxe.root.Reflect.field(levels, "headquarters")) : (null);
				#line 110 "src/evtedor/modules/SalesModule.hx"
				// A missing headquarters level becomes -1, so it matches only an entry whose
				// hqLevel is -1.
				int playerHqLevel = ( headquarters != null ) ? (haxe.lang.Runtime.toInt(headquarters)) : (-1);
				#line 112 "src/evtedor/modules/SalesModule.hx"
				if (((bool) (((((triggerHqLevel == playerHqLevel))) )) )) 
				{
					#line 114 "src/evtedor/modules/SalesModule.hx"
					bool allow = true;
					#line 116 "src/evtedor/modules/SalesModule.hx"
					object saleSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					#line 116 "src/evtedor/modules/SalesModule.hx"
					object resourceSale = ( saleSelf != null ) ? (haxe.lang.Runtime.getField(saleSelf, "resourceSale", 330336885, true)) : (null);
					#line 118 "src/evtedor/modules/SalesModule.hx"
					// A stored offer whose endTime is still after time blocks the trigger. An
					// offer whose endTime has passed but that updateResourceSales has not yet
					// removed does not block it.
					if (( resourceSale != null ) && ( haxe.lang.Runtime.getField_f(resourceSale, "endTime", 790726024, true) > time )) 
					{
						#line 119 "src/evtedor/modules/SalesModule.hx"
						allow = false;
					}
					#line 123 "src/evtedor/modules/SalesModule.hx"
					if (((bool) (( ! (allow) )) )) 
					{
						#line 124 "src/evtedor/modules/SalesModule.hx"
						// When blocked, the loop ends instead of trying later entries, because
						// each of them would meet the same stored offer.
						break;
					}
					#line 127 "src/evtedor/modules/SalesModule.hx"
					// The limit comes from player.getResourceLimit for the entry's resource and
					// bounds the amount that startResourceSale picks. Unlike updateResourceSales,
					// this path does not check resourceSaleCooldown.
					this.startResourceSale(time, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(triggeredOffers, "resource", 312499406, true)), this.context.modules.player.getResourceLimit(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(triggeredOffers, "resource", 312499406, true))));
					#line 129 "src/evtedor/modules/SalesModule.hx"
					// After one offer starts the scan stops, so a second entry with the same
					// hqLevel is never used in this call.
					break;
				}
			}
		}
		
		
		/// <summary>
		/// Builds and stores a resource offer for one resource. It picks a tier by money spent,
		/// then the largest budget whose resource amount fits the limit, that amount rounded up, a
		/// weighted random discount and a random duration. It also sets the short cooldown.
		/// </summary>
		public virtual void startResourceSale(double time, string offerResource, int resLimit)
		{
			#line 134 "src/evtedor/modules/SalesModule.hx"
			object resourceSales = this.context.defs._get(new haxe.root.Array(new object[]{"resourceSales"}));
			#line 136 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 136 "src/evtedor/modules/SalesModule.hx"
			// Tier selection uses moneySpentIapPurchased. A missing value counts as 0, and the
			// player counts as paying only when the value is above 0.
			object hasIapPurchase = ( self != null ) ? (haxe.lang.Runtime.getField(self, "moneySpentIapPurchased", 1884821241, true)) : (null);
			#line 138 "src/evtedor/modules/SalesModule.hx"
			int moneySpent = ( hasIapPurchase != null ) ? (haxe.lang.Runtime.toInt(hasIapPurchase)) : (0);
			#line 139 "src/evtedor/modules/SalesModule.hx"
			// With isPaying false, getSaleCategoryIdx returns the first settings entry without a
			// moneySpent field. With isPaying true, it returns the highest entry whose threshold
			// is within moneySpent.
			int categoryIdx = this.getSaleCategoryIdx(((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(resourceSales, "settings", 188579043, true)) ))) ), moneySpent, ((bool) (((moneySpent > 0))) ));
			#line 141 "src/evtedor/modules/SalesModule.hx"
			// The index found above is applied directly to resourceSales.settings to fetch the
			// tier's budgets and discounts.
			object categoryData = ((haxe.root.Array) (haxe.lang.Runtime.getField(resourceSales, "settings", 188579043, true)) ).__get(categoryIdx);
			#line 143 "src/evtedor/modules/SalesModule.hx"
			int offerAmount = -1;
			#line 143 "src/evtedor/modules/SalesModule.hx"
			int offerCost = -1;
			#line 145 "src/evtedor/modules/SalesModule.hx"
			int index = 0;
			#line 145 "src/evtedor/modules/SalesModule.hx"
			// Keeps the largest budget whose resource amount (what exchangeGold says it buys) fits
			// within resLimit. It stops at the first budget that does not fit, which assumes budgets
			// are listed in rising order. Example: with amounts [40, 90, 160] and a limit of 100,
			// the budget buying 90 is chosen.
			haxe.root.Array array = ((haxe.root.Array) (haxe.lang.Runtime.getField(categoryData, "budgets", 191673038, true)) );
			#line 145 "src/evtedor/modules/SalesModule.hx"
			while (((int) (index) < ((int) (array.length) )))
			{
				#line 145 "src/evtedor/modules/SalesModule.hx"
				int budget = haxe.lang.Runtime.toInt(array.__get(index++));
				#line 147 "src/evtedor/modules/SalesModule.hx"
				// resourceExchange.exchangeGold converts each budget into an amount of
				// offerResource, and that converted figure is what gets compared with resLimit.
				int cost = ((int) (this.context.modules.resourceExchange.exchangeGold(offerResource, budget)) );
				#line 149 "src/evtedor/modules/SalesModule.hx"
				if (((bool) (((cost > resLimit))) )) 
				{
					#line 150 "src/evtedor/modules/SalesModule.hx"
					break;
				}
				#line 151 "src/evtedor/modules/SalesModule.hx"
				offerAmount = budget;
				#line 152 "src/evtedor/modules/SalesModule.hx"
				offerCost = cost;
			}
			#line 154 "src/evtedor/modules/SalesModule.hx"
			// When even the first budget exceeds resLimit, or there are no budgets, nothing is
			// stored and the cooldown is not touched.
			if (((bool) (((offerAmount == -1))) )) 
			{
				#line 155 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 157 "src/evtedor/modules/SalesModule.hx"
			// The keys of resourceSales.roundUp are numeric thresholds held as strings. They are
			// sorted with the comparator below and then scanned from the first key on.
			haxe.root.Array roundUpKeys = haxe.root.Reflect.fields(haxe.lang.Runtime.getField(resourceSales, "roundUp", 219116105, true));
			#line 159 "src/evtedor/modules/SalesModule.hx"
			haxe.root.Array this1 = roundUpKeys;
			#line 161 "src/evtedor/modules/SalesModule.hx"
			// The comparator object is created on first use and kept in a static field, so later
			// calls reuse it.
			this1.sort(( (SalesModule_startResourceSale_131__Fun.__hx_current != null) ) ? (SalesModule_startResourceSale_131__Fun.__hx_current) : (SalesModule_startResourceSale_131__Fun.__hx_current = new SalesModule_startResourceSale_131__Fun()));
			#line 164 "src/evtedor/modules/SalesModule.hx"
			// The first key after sorting is the fallback, used when offerCost is below every
			// threshold.
			string roundUpKey = haxe.lang.Runtime.toString(roundUpKeys.__get(0));
			#line 165 "src/evtedor/modules/SalesModule.hx"
			int index1 = 0;
			#line 165 "src/evtedor/modules/SalesModule.hx"
			while (((int) (index1) < ((int) (roundUpKeys.length) )))
			{
				#line 165 "src/evtedor/modules/SalesModule.hx"
				string key = haxe.lang.Runtime.toString(roundUpKeys.__get(index1++));
				#line 167 "src/evtedor/modules/SalesModule.hx"
				// Each key is parsed to an int and compared with offerCost, and the last key not
				// above offerCost is kept. Example: sorted keys 0, 100 and 1000 with offerCost 450
				// select 100, and the loop stops at 1000.
				int key1 = ((int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(key))) );
				#line 169 "src/evtedor/modules/SalesModule.hx"
				if (((bool) (( ((offerCost >= key1))) )) ) 
				{
					#line 170 "src/evtedor/modules/SalesModule.hx"
					roundUpKey = key;
				}
				else
				{
					#line 172 "src/evtedor/modules/SalesModule.hx"
					break;
				}
			}
			#line 175 "src/evtedor/modules/SalesModule.hx"
			// The amount is rounded up to the chosen precision. For example, 137 with a precision of
			// 10 becomes 140.
			offerCost = this.roundUp(offerCost, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(haxe.lang.Runtime.getField(resourceSales, "roundUp", 219116105, true), roundUpKey)));
			#line 177 "src/evtedor/modules/SalesModule.hx"
			// The discount is one key of categoryData.discounts, drawn by random.weightedRandom
			// from the ordered keys with a function object built from categoryData as its second
			// argument. The drawn key is then parsed to an int percent.
			int offerDiscount = ((int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(haxe.lang.Runtime.toString(this.context.modules.random.weightedRandom(haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(categoryData, "discounts", 1453005970, true)), new SalesModule_startResourceSale_143__Fun(categoryData)))))) );
			#line 180 "src/evtedor/modules/SalesModule.hx"
			haxe.root.Array this2 = ((haxe.root.Array) (haxe.lang.Runtime.getField(resourceSales, "durations", 1740593823, true)) );
			#line 181 "src/evtedor/modules/SalesModule.hx"
			int index2 = this2.length;
			#line 180 "src/evtedor/modules/SalesModule.hx"
			// endTime adds one entry of resourceSales.durations, picked by truncating random()
			// times the array length. Example: with 3 durations and a roll of 0.7, index 2 is
			// used.
			double endTime = ((double) (time) ) + haxe.lang.Runtime.toDouble(this2.__get(((int) (this.context.modules.random.random() * index2) )));
			#line 183 "src/evtedor/modules/SalesModule.hx"
			object sessionSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 183 "src/evtedor/modules/SalesModule.hx"
			object sessionNumber = ( sessionSelf != null ) ? ((object) (haxe.lang.Runtime.getField_f(sessionSelf, "sessionNumber", 294139583, true))) : (null);
			#line 183 "src/evtedor/modules/SalesModule.hx"
			// sessionNumber must be present. Without it this throws before anything is written, so
			// no offer or cooldown is stored.
			if (sessionNumber == null) 
			{
				#line 183 "src/evtedor/modules/SalesModule.hx"
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/SalesModule.hx:154: characters 27-73)");
			}
			#line 183 "src/evtedor/modules/SalesModule.hx"
			int session = haxe.lang.Runtime.toInt(sessionNumber);
			#line 183 "src/evtedor/modules/SalesModule.hx"
			// The stored offer holds the resource, the rounded amount, the budget as its gold cost,
			// the tier index as "group", the discount percent, endTime and the session.
			this.context.storage._set(new haxe.root.Array(new object[]{"self", "resourceSale"}), ((object) (new haxe.lang.DynamicObject(new int[]{342620840}, new object[]{offerResource}, new int[]{19558726, 88341268, 435467071, 728763585, 790726024, 2052410637}, new double[]{offerCost, session, categoryIdx, offerDiscount, endTime, offerAmount})) ));
			#line 185 "src/evtedor/modules/SalesModule.hx"
			// The short cooldown is counted from endTime. updateResourceSales will not start
			// another offer before endTime plus shortCooldown, even if this offer expires
			// unbought. purchaseResourceSale replaces this value with a long cooldown.
			this.context.storage._set(new haxe.root.Array(new object[]{"self", "resourceSaleCooldown"}), ((object) (endTime + haxe.lang.Runtime.getField_f(resourceSales, "shortCooldown", 1972267079, true)) ));
		}
		
		
		/// <summary>
		/// Rounds value up to the next multiple of precision using integer division. Example: 137
		/// with precision 25 gives 137/25 = 5, mod 125, remainder 12, so the result is 150. Exact
		/// multiples come back unchanged. precision must be nonzero, because C# integer division by
		/// zero throws. For a negative value the remainder is never positive, so the value is
		/// returned as it is: -7 with precision 5 stays -7.
		/// </summary>
		public virtual int roundUp(int value, int precision)
		{
			#line 193 "src/evtedor/modules/SalesModule.hx"
			int mod = ((value / precision) * precision);
			#line 194 "src/evtedor/modules/SalesModule.hx"
			int remainder = value - mod;
			#line 195 "src/evtedor/modules/SalesModule.hx"
			if (((bool) (((remainder > 0))) )) 
			{
				#line 196 "src/evtedor/modules/SalesModule.hx"
				value = mod + precision;
			}
			#line 198 "src/evtedor/modules/SalesModule.hx"
			return value;
		}
		
		
		/// <summary>
		/// Per-tick upkeep of resource offers. It removes an expired offer. Then, if the feature is
		/// enabled, its optional restriction is met and no cooldown is pending, it starts a new
		/// offer for the resource the player holds the smallest share of, measured against that
		/// resource's limit.
		/// </summary>
		public virtual void updateResourceSales(double time)
		{
			#line 201 "src/evtedor/modules/SalesModule.hx"
			object resourceSales = this.context.defs._get(new haxe.root.Array(new object[]{"resourceSales"}));
			#line 203 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 203 "src/evtedor/modules/SalesModule.hx"
			object resourceSale = ( self != null ) ? (haxe.lang.Runtime.getField(self, "resourceSale", 330336885, true)) : (null);
			#line 205 "src/evtedor/modules/SalesModule.hx"
			if (((object) (resourceSale) != default(object) )) 
			{
				#line 206 "src/evtedor/modules/SalesModule.hx"
				// The offer is removed only when time is strictly after endTime, so at time equal
				// to endTime it stays. purchaseResourceSale uses the same comparison.
				if (time > haxe.lang.Runtime.getField_f(resourceSale, "endTime", 790726024, true)) 
				{
					#line 207 "src/evtedor/modules/SalesModule.hx"
					this.context.storage._delete(new haxe.root.Array(new object[]{"self", "resourceSale"}));
				}
			}
			#line 211 "src/evtedor/modules/SalesModule.hx"
			bool prevented = false;
			#line 213 "src/evtedor/modules/SalesModule.hx"
			if (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(resourceSales, "enabled", 2117141633, true))) 
			{
				#line 213 "src/evtedor/modules/SalesModule.hx"
				object restriction = haxe.lang.Runtime.getField(resourceSales, "restriction", 996864012, true);
				#line 214 "src/evtedor/modules/SalesModule.hx"
				// A missing restriction never prevents an offer. A present one is checked through
				// restrictions.areRestrictionsMet.
				prevented = ( restriction != null ) && ( ! (this.context.modules.restrictions.areRestrictionsMet(restriction)) );
			}
			else
			{
				#line 215 "src/evtedor/modules/SalesModule.hx"
				prevented = true;
			}
			#line 213 "src/evtedor/modules/SalesModule.hx"
			if (prevented) 
			{
				#line 215 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 219 "src/evtedor/modules/SalesModule.hx"
			bool cooldowned = true;
			#line 221 "src/evtedor/modules/SalesModule.hx"
			object cooldownSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 221 "src/evtedor/modules/SalesModule.hx"
			object cooldown = ( cooldownSelf != null ) ? (haxe.lang.Runtime.getField(cooldownSelf, "resourceSaleCooldown", 569610048, true)) : (null);
			#line 222 "src/evtedor/modules/SalesModule.hx"
			// cooldown holds an absolute time, and no offer starts while it lies in the future.
			// startResourceSale sets it beyond the offer's endTime, so a live offer also blocks a
			// new one here.
			if (((bool) (((cooldown != null) && ((Runtime.toDouble(cooldown) > time)))) )) 
			{
				#line 223 "src/evtedor/modules/SalesModule.hx"
				cooldowned = false;
			}
			#line 227 "src/evtedor/modules/SalesModule.hx"
			if ( ! (cooldowned) ) 
			{
				#line 228 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 232 "src/evtedor/modules/SalesModule.hx"
			haxe.root.Array resources = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(resourceSales, "resources", 967890917, true));
			#line 236 "src/evtedor/modules/SalesModule.hx"
			// Candidates are the keys of resourceSales.resources. Keys with no entry under
			// self.resourceLimits in storage are removed from this working list, while the loop
			// walks the key list collected before it.
			haxe.root.Array availableResources = ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(resources)) );
			#line 237 "src/evtedor/modules/SalesModule.hx"
			int index = 0;
			#line 237 "src/evtedor/modules/SalesModule.hx"
			while (((int) (index) < ((int) (resources.length) )))
			{
				#line 237 "src/evtedor/modules/SalesModule.hx"
				string resource = haxe.lang.Runtime.toString(resources.__get(index++));
				#line 239 "src/evtedor/modules/SalesModule.hx"
				object limitsSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				#line 239 "src/evtedor/modules/SalesModule.hx"
				object resourceLimits = ( limitsSelf != null ) ? (haxe.lang.Runtime.getField(limitsSelf, "resourceLimits", 404853830, true)) : (null);
				#line 239 "src/evtedor/modules/SalesModule.hx"
				if (( ( resourceLimits != null ) ? (haxe.root.Reflect.field(resourceLimits, resource)) : (null) ) == null) 
				{
					#line 240 "src/evtedor/modules/SalesModule.hx"
					availableResources.remove(resource);
				}
			}
			#line 243 "src/evtedor/modules/SalesModule.hx"
			// No candidate left means no offer.
			if (((bool) (((availableResources.length == 0))) )) 
			{
				#line 244 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 247 "src/evtedor/modules/SalesModule.hx"
			object resLimits = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			#line 248 "src/evtedor/modules/SalesModule.hx"
			// minPercent starts at 1, so only a resource filled to at most 100% of its limit can
			// replace the default. If none qualifies, the first candidate is offered.
			double minPercent = 1d;
			#line 249 "src/evtedor/modules/SalesModule.hx"
			string minResource = haxe.lang.Runtime.toString(availableResources.__get(0));
			#line 251 "src/evtedor/modules/SalesModule.hx"
			int index1 = 0;
			#line 251 "src/evtedor/modules/SalesModule.hx"
			while (((int) (index1) < ((int) (availableResources.length) )))
			{
				#line 251 "src/evtedor/modules/SalesModule.hx"
				string resource1 = haxe.lang.Runtime.toString(availableResources.__get(index1++));
				#line 254 "src/evtedor/modules/SalesModule.hx"
				haxe.root.Reflect.setField(resLimits, resource1, ((object) (this.context.modules.player.getResourceLimit(resource1)) ));
				#line 256 "src/evtedor/modules/SalesModule.hx"
				// A limit of 0 is skipped, which also avoids dividing by it. If that resource is
				// the fallback candidate, startResourceSale receives a limit of 0.
				if ( ! (haxe.lang.Runtime.eq(haxe.root.Reflect.field(resLimits, resource1), ((object) (0) ))) ) 
				{
					#line 257 "src/evtedor/modules/SalesModule.hx"
					object playerSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					#line 257 "src/evtedor/modules/SalesModule.hx"
					object player = ( playerSelf != null ) ? (haxe.lang.Runtime.getField(playerSelf, "player", 934865761, true)) : (null);
					#line 257 "src/evtedor/modules/SalesModule.hx"
					object playerResources = ( player != null ) ? (haxe.lang.Runtime.getField(player, "resources", 967890917, true)) : (null);
					#line 257 "src/evtedor/modules/SalesModule.hx"
					object amount = ( playerResources != null ) ? (haxe.root.Reflect.field(playerResources, resource1)) : (null);
					#line 257 "src/evtedor/modules/SalesModule.hx"
					// The fill share is the current amount divided by the limit, with a missing
					// amount counting as 0. Example: wood 50 of 100 gives 0.5 and stone 20 of 100
					// gives 0.2, so stone is chosen.
					double percent = (( amount != null ) ? (haxe.lang.Runtime.toInt(amount)) : (0) ) / haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(resLimits, resource1));
					#line 259 "src/evtedor/modules/SalesModule.hx"
					// The comparison is <=, so a tie goes to the resource that comes later in key
					// order.
					if (((bool) (((percent <= minPercent))) )) 
					{
						#line 260 "src/evtedor/modules/SalesModule.hx"
						minResource = resource1;
						#line 261 "src/evtedor/modules/SalesModule.hx"
						minPercent = percent;
					}
				}
			}
			#line 265 "src/evtedor/modules/SalesModule.hx"
			// The limit just computed for the chosen resource is passed on, so startResourceSale
			// bounds the offer by it.
			this.startResourceSale(((double) (time) ), minResource, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(resLimits, minResource)));
		}
		
		
		/// <summary>
		/// Buys the stored resource offer. It charges the discounted price in the real currency,
		/// grants the resource, adds the granted amount to self.resourceSalePickupRes, starts the
		/// long cooldown and deletes the offer. It returns the amount that addOneResource reports,
		/// or 0 when no offer is stored.
		/// </summary>
		public virtual int purchaseResourceSale(double time)
		{
			#line 266 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 266 "src/evtedor/modules/SalesModule.hx"
			object __temp_resourceSale125 = ( self != null ) ? (haxe.lang.Runtime.getField(self, "resourceSale", 330336885, true)) : (null);
			#line 268 "src/evtedor/modules/SalesModule.hx"
			if (((object) (__temp_resourceSale125) != default(object) )) 
			{
				#line 268 "src/evtedor/modules/SalesModule.hx"
				object resourceSale = __temp_resourceSale125;
				#line 269 "src/evtedor/modules/SalesModule.hx"
				// An offer past its endTime throws a wrapped HaxeException whose message carries
				// both times. It does not return 0 in this case.
				if (time > haxe.lang.Runtime.getField_f(resourceSale, "endTime", 790726024, true)) 
				{
					#line 270 "src/evtedor/modules/SalesModule.hx"
					throw haxe.lang.HaxeException.wrap((((("Время акции истекло: " + haxe.lang.Runtime.toString(((object) (time) ))) + " > ") + haxe.lang.Runtime.toString(((object) (haxe.lang.Runtime.getField_f(resourceSale, "endTime", 790726024, true)) )))));
				}
				#line 273 "src/evtedor/modules/SalesModule.hx"
				int discount = ((int) (haxe.lang.Runtime.getField_f(resourceSale, "discount", 728763585, true)) );
				#line 274 "src/evtedor/modules/SalesModule.hx"
				int goldCost = 100 - discount;
				#line 275 "src/evtedor/modules/SalesModule.hx"
				// The price is goldCost * (100 - discount) / 100, truncated to an int. Example:
				// goldCost 200 and discount 30 give 70 * 200 / 100 = 140.
				int cost = ((int) (( goldCost * ((int) (haxe.lang.Runtime.getField_f(resourceSale, "goldCost", 2052410637, true)) ) ) / 100d) );
				#line 277 "src/evtedor/modules/SalesModule.hx"
				// One ResourceChangeReason is shared by the spend and the grant. It carries the
				// resource type, the tier as a string, the discount and the amount.
				evtedor.ResourceChangeReason change = evtedor.ResourceChangeReason.ResourceSaleOffer(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resourceSale, "resourceType", 342620840, true)), haxe.root.Std.@string(((object) (((int) (((int) (haxe.lang.Runtime.getField_f(resourceSale, "group", 435467071, true)) )) )) )), ((int) (haxe.lang.Runtime.getField_f(resourceSale, "discount", 728763585, true)) ), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resourceSale, "resourceType", 342620840, true)), ((int) (haxe.lang.Runtime.getField_f(resourceSale, "resourceAmount", 19558726, true)) ));
				#line 278 "src/evtedor/modules/SalesModule.hx"
				object costSet = haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (cost) ));
				#line 280 "src/evtedor/modules/SalesModule.hx"
				// Spending comes before granting. If spendResources throws, nothing is granted and
				// the offer stays stored, because the deletion comes later.
				this.context.modules.player.spendResources(costSet, change, ((object) (false) ), default(string));
				#line 281 "src/evtedor/modules/SalesModule.hx"
				int resourceAmount = this.context.modules.player.addOneResource(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resourceSale, "resourceType", 342620840, true)), ((int) (haxe.lang.Runtime.getField_f(resourceSale, "resourceAmount", 19558726, true)) ), change);
				#line 282 "src/evtedor/modules/SalesModule.hx"
				object pickupSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				#line 282 "src/evtedor/modules/SalesModule.hx"
				object pickupRes = ( pickupSelf != null ) ? (haxe.lang.Runtime.getField(pickupSelf, "resourceSalePickupRes", 1664973839, true)) : (null);
				#line 282 "src/evtedor/modules/SalesModule.hx"
				object pickedUp = ( pickupRes != null ) ? (haxe.root.Reflect.field(pickupRes, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resourceSale, "resourceType", 342620840, true)))) : (null);
				#line 282 "src/evtedor/modules/SalesModule.hx"
				// The pickup counter for this resource grows by the granted amount, starting from
				// 0 when absent.
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "resourceSalePickupRes", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(resourceSale, "resourceType", 342620840, true))}), ((object) ((( pickedUp != null ) ? (haxe.lang.Runtime.toInt(pickedUp)) : (0) ) + resourceAmount) ));
				#line 284 "src/evtedor/modules/SalesModule.hx"
				// The long cooldown is counted from the offer's endTime, not from the purchase
				// time.
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "resourceSaleCooldown"}), ((object) (haxe.lang.Runtime.getField_f(resourceSale, "endTime", 790726024, true) + haxe.lang.Runtime.toDouble(this.context.defs._get(new haxe.root.Array(new object[]{"resourceSales", "longCooldown"})))) ));
				#line 286 "src/evtedor/modules/SalesModule.hx"
				this.context.storage._delete(new haxe.root.Array(new object[]{"self", "resourceSale"}));
				#line 288 "src/evtedor/modules/SalesModule.hx"
				return resourceAmount;
			}
			#line 291 "src/evtedor/modules/SalesModule.hx"
			return 0;
		}
		
		
		/// <summary>
		/// Refreshes stored sales at time. It first removes stored sales that are no longer active.
		/// Then, for every definition that getCurrentSaleDefs returns, it works out the activity's
		/// start and duration, the player's spend and paying status, and calls setCurrentSale with
		/// the slot that matches the sale type. setCurrentSale does not replace existing records,
		/// so only newly eligible sales are added.
		/// </summary>
		public virtual void updateSales(double time)
		{
			#line 293 "src/evtedor/modules/SalesModule.hx"
			evtedor.modules.SalesModule _gthis = this;
			#line 295 "src/evtedor/modules/SalesModule.hx"
			// Function object used only in the gemAuto branch. Its result over the definition's
			// periods is cast to an int and passed on as gemLimit.
			haxe.lang.Function firstActiveSale = new SalesModule_updateSales_241__Fun(_gthis);
			#line 298 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 298 "src/evtedor/modules/SalesModule.hx"
			object salesData = ( self != null ) ? (haxe.lang.Runtime.getField(self, "sales", 2005185548, true)) : (null);
			#line 299 "src/evtedor/modules/SalesModule.hx"
			if (((object) (salesData) != default(object) )) 
			{
				#line 300 "src/evtedor/modules/SalesModule.hx"
				int index = 0;
				#line 300 "src/evtedor/modules/SalesModule.hx"
				// The keys are collected once, before tryFinishSale starts deleting records.
				haxe.root.Array array = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(salesData);
				#line 300 "src/evtedor/modules/SalesModule.hx"
				while (((int) (index) < ((int) (array.length) )))
				{
					#line 301 "src/evtedor/modules/SalesModule.hx"
					_gthis.tryFinishSale(haxe.lang.Runtime.toString(array.__get(index++)), ((double) (time) ));
				}
			}
			#line 305 "src/evtedor/modules/SalesModule.hx"
			// getCurrentSaleDefs returns an empty object until the main tutorial is done, and in
			// that case the loop below does nothing.
			object currentSaleDefs = this.getCurrentSaleDefs(((double) (time) ));
			#line 307 "src/evtedor/modules/SalesModule.hx"
			int index1 = 0;
			#line 307 "src/evtedor/modules/SalesModule.hx"
			haxe.root.Array array1 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(currentSaleDefs);
			#line 307 "src/evtedor/modules/SalesModule.hx"
			while (((int) (index1) < ((int) (array1.length) )))
			{
				#line 307 "src/evtedor/modules/SalesModule.hx"
				string saleId = haxe.lang.Runtime.toString(array1.__get(index1++));
				#line 309 "src/evtedor/modules/SalesModule.hx"
				object saleDef = haxe.root.Reflect.field(currentSaleDefs, saleId);
				#line 311 "src/evtedor/modules/SalesModule.hx"
				// getActivity may create and cache the Activity, and it throws when the activity
				// id is undefined in defs.
				evtedor.modules.Activity activity = this.getActivity(saleId);
				#line 312 "src/evtedor/modules/SalesModule.hx"
				object startSelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
				#line 312 "src/evtedor/modules/SalesModule.hx"
				object startActivities = ( startSelf != null ) ? (haxe.lang.Runtime.getField(startSelf, "activities", 1491645421, true)) : (null);
				#line 312 "src/evtedor/modules/SalesModule.hx"
				object activityData = ( startActivities != null ) ? (haxe.root.Reflect.field(startActivities, activity.activityId)) : (null);
				#line 313 "src/evtedor/modules/SalesModule.hx"
				// The start data comes from the activity's stored entry under self.activities when
				// one exists. Otherwise a fallback object is built from the activity definition:
				// its stageDurations plus a start time that depends on the startType variant.
				object startData = null;
				#line 313 "src/evtedor/modules/SalesModule.hx"
				if (activityData != null) 
				{
					#line 313 "src/evtedor/modules/SalesModule.hx"
					startData = activityData;
				}
				else
				{
					#line 313 "src/evtedor/modules/SalesModule.hx"
					object activityDef = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
					#line 313 "src/evtedor/modules/SalesModule.hx"
					if (activityDef == null) 
					{
						#line 313 "src/evtedor/modules/SalesModule.hx"
						// A missing activity definition throws before any start time is computed.
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					#line 313 "src/evtedor/modules/SalesModule.hx"
					object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
					#line 313 "src/evtedor/modules/SalesModule.hx"
					double defStartTime = 0d;
					#line 313 "src/evtedor/modules/SalesModule.hx"
					// The variant is the name of startType's first field. scheduled asks the
					// scheduler for the start time, single reads startType.single.startTime, and
					// any other name throws "invalid choice".
					switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))){
						case "scheduled":
						{
							#line 313 "src/evtedor/modules/SalesModule.hx"
							defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
							break;
						}
						
						
						case "single":
						{
							#line 313 "src/evtedor/modules/SalesModule.hx"
							defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
							break;
						}
						
						
						default:
						{
							throw haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					#line 313 "src/evtedor/modules/SalesModule.hx"
					haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
					#line 313 "src/evtedor/modules/SalesModule.hx"
					startData = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
				}
				#line 313 "src/evtedor/modules/SalesModule.hx"
				// ActivityTools.getStartTime turns the start data into the sale's start time.
				double startTime = ActivityTools.getStartTime(startData);
				#line 314 "src/evtedor/modules/SalesModule.hx"
				// The same lookup and fallback are repeated for the duration, reading storage
				// again, and the result feeds ActivityTools.getDuration.
				object durationSelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
				#line 314 "src/evtedor/modules/SalesModule.hx"
				object durationActivities = ( durationSelf != null ) ? (haxe.lang.Runtime.getField(durationSelf, "activities", 1491645421, true)) : (null);
				#line 314 "src/evtedor/modules/SalesModule.hx"
				object activityData1 = ( durationActivities != null ) ? (haxe.root.Reflect.field(durationActivities, activity.activityId)) : (null);
				#line 314 "src/evtedor/modules/SalesModule.hx"
				object durationData = null;
				#line 314 "src/evtedor/modules/SalesModule.hx"
				if (activityData1 != null) 
				{
					#line 314 "src/evtedor/modules/SalesModule.hx"
					durationData = activityData1;
				}
				else
				{
					#line 314 "src/evtedor/modules/SalesModule.hx"
					object activityDef = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
					#line 314 "src/evtedor/modules/SalesModule.hx"
					if (activityDef == null) 
					{
						#line 314 "src/evtedor/modules/SalesModule.hx"
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					#line 314 "src/evtedor/modules/SalesModule.hx"
					object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
					#line 314 "src/evtedor/modules/SalesModule.hx"
					double defStartTime = 0d;
					#line 314 "src/evtedor/modules/SalesModule.hx"
					switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))){
						case "scheduled":
						{
							#line 314 "src/evtedor/modules/SalesModule.hx"
							defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
							break;
						}
						
						
						case "single":
						{
							#line 314 "src/evtedor/modules/SalesModule.hx"
							defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
							break;
						}
						
						
						default:
						{
							throw haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					#line 314 "src/evtedor/modules/SalesModule.hx"
					haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
					#line 314 "src/evtedor/modules/SalesModule.hx"
					durationData = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
				}
				#line 314 "src/evtedor/modules/SalesModule.hx"
				double duration = ActivityTools.getDuration(durationData);
				#line 316 "src/evtedor/modules/SalesModule.hx"
				object spentSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				#line 316 "src/evtedor/modules/SalesModule.hx"
				object hasIapPurchase = ( spentSelf != null ) ? (haxe.lang.Runtime.getField(spentSelf, "moneySpentIapPurchased", 1884821241, true)) : (null);
				#line 317 "src/evtedor/modules/SalesModule.hx"
				int moneySpent = ( hasIapPurchase != null ) ? (haxe.lang.Runtime.toInt(hasIapPurchase)) : (0);
				#line 319 "src/evtedor/modules/SalesModule.hx"
				object recentSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				#line 319 "src/evtedor/modules/SalesModule.hx"
				object hasIapPurchase1 = ( recentSelf != null ) ? (haxe.lang.Runtime.getField(recentSelf, "recentIapPurchasedTime", 380164403, true)) : (null);
				#line 321 "src/evtedor/modules/SalesModule.hx"
				// isPaying holds while the last IAP purchase time plus the definition's
				// payingStatusExpirationTime is after time. With no recorded purchase the base is
				// 0. Example: purchase at 1000, expiration 500 and time 1400 give 1500 > 1400, so
				// the player counts as paying.
				bool isPaying = ( ( ( hasIapPurchase1 != null ) ? (haxe.lang.Runtime.toDouble(hasIapPurchase1)) : (0d) ) + haxe.lang.Runtime.getField_f(saleDef, "payingStatusExpirationTime", 311416648, true) ) > time;
				#line 323 "src/evtedor/modules/SalesModule.hx"
				object saleType = haxe.lang.Runtime.getField(saleDef, "type", 1292432058, true);
				#line 325 "src/evtedor/modules/SalesModule.hx"
				// The sale type is an object whose first field name picks the branch. That field's
				// value supplies the tier list. The slot stored with the record is chests, craft,
				// inapps, research, skillRerandom or upgrades, and gem, gemAuto and products all
				// use inapps.
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(saleType).__get(0))){
					case "chests":
					{
						#line 326 "src/evtedor/modules/SalesModule.hx"
						// Stateless generators are created once and cached in a static field, and
						// no onSuccess is passed.
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(saleType, "chests", 974865042, true)) ))) ), moneySpent, isPaying, startTime, duration, "chests", ( (SalesModule_updateSales_267__Fun.__hx_current != null) ) ? (SalesModule_updateSales_267__Fun.__hx_current) : (SalesModule_updateSales_267__Fun.__hx_current = new SalesModule_updateSales_267__Fun()), default(haxe.lang.Function));
						break;
					}
					
					
					case "craft":
					{
						#line 328 "src/evtedor/modules/SalesModule.hx"
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(saleType, "craft", 1280292000, true)) ))) ), moneySpent, isPaying, startTime, duration, "craft", ( (SalesModule_updateSales_300__Fun.__hx_current != null) ) ? (SalesModule_updateSales_300__Fun.__hx_current) : (SalesModule_updateSales_300__Fun.__hx_current = new SalesModule_updateSales_300__Fun()), default(haxe.lang.Function));
						break;
					}
					
					
					case "gem":
					{
						#line 330 "src/evtedor/modules/SalesModule.hx"
						object gemSale = haxe.lang.Runtime.getField(saleType, "gem", 5144719, true);
						#line 331 "src/evtedor/modules/SalesModule.hx"
						// Gem sales pass function objects built from the gem data as both
						// generator and onSuccess. The onSuccess object also captures the activity
						// and this module.
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(gemSale, "values", 1337394146, true)) ))) ), moneySpent, isPaying, startTime, duration, "inapps", new SalesModule_updateSales_275__Fun(gemSale), new SalesModule_updateSales_276__Fun(gemSale, activity, _gthis));
						break;
					}
					
					
					case "gemAuto":
					{
						#line 333 "src/evtedor/modules/SalesModule.hx"
						object gemAutoSale = haxe.lang.Runtime.getField(saleType, "gemAuto", 187400094, true);
						#line 334 "src/evtedor/modules/SalesModule.hx"
						int gemLimit = ((int) (firstActiveSale.__hx_invoke1_f(0d, ((haxe.root.Array) (haxe.lang.Runtime.getField(gemAutoSale, "periods", 2094628946, true)) ))) );
						#line 336 "src/evtedor/modules/SalesModule.hx"
						// gemAuto records start at time, not at the activity start, so their
						// window runs from when the record is first written. Both function objects
						// receive gemLimit.
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(gemAutoSale, "values", 1337394146, true)) ))) ), moneySpent, isPaying, time, duration, "inapps", new SalesModule_updateSales_281__Fun(gemAutoSale, gemLimit), new SalesModule_updateSales_282__Fun(gemAutoSale, time, gemLimit, _gthis));
						break;
					}
					
					
					case "products":
					{
						#line 338 "src/evtedor/modules/SalesModule.hx"
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(saleType, "products", 1307662948, true)) ))) ), moneySpent, isPaying, startTime, duration, "inapps", ( (SalesModule_updateSales_271__Fun.__hx_current != null) ) ? (SalesModule_updateSales_271__Fun.__hx_current) : (SalesModule_updateSales_271__Fun.__hx_current = new SalesModule_updateSales_271__Fun()), default(haxe.lang.Function));
						break;
					}
					
					
					case "research":
					{
						#line 340 "src/evtedor/modules/SalesModule.hx"
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(saleType, "research", 1130777435, true)) ))) ), moneySpent, isPaying, startTime, duration, "research", ( (SalesModule_updateSales_309__Fun.__hx_current != null) ) ? (SalesModule_updateSales_309__Fun.__hx_current) : (SalesModule_updateSales_309__Fun.__hx_current = new SalesModule_updateSales_309__Fun()), default(haxe.lang.Function));
						break;
					}
					
					
					case "skillRerandom":
					{
						#line 342 "src/evtedor/modules/SalesModule.hx"
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(((haxe.root.Array) (haxe.lang.Runtime.getField(saleType, "skillRerandom", 984062119, true)) ))) ), moneySpent, isPaying, startTime, duration, "skillRerandom", ( (SalesModule_updateSales_325__Fun.__hx_current != null) ) ? (SalesModule_updateSales_325__Fun.__hx_current) : (SalesModule_updateSales_325__Fun.__hx_current = new SalesModule_updateSales_325__Fun()), default(haxe.lang.Function));
						break;
					}
					
					
					case "upgrades":
					{
						#line 344 "src/evtedor/modules/SalesModule.hx"
						// The upgrade tiers come from UpgradeSaleSelector.getOption, applied to
						// the definition's upgrades data at time and using the shared
						// optionSelector.
						this.setCurrentSale(saleId, ((haxe.root.Array) (evtedor.core.CopyObject.copyObjectDynamic(new evtedor.UpgradeSaleSelector(this.context.modules.optionSelector).getOption(haxe.lang.Runtime.getField(saleType, "upgrades", 1749832791, true), time))) ), moneySpent, isPaying, startTime, duration, "upgrades", ( (SalesModule_updateSales_291__Fun.__hx_current != null) ) ? (SalesModule_updateSales_291__Fun.__hx_current) : (SalesModule_updateSales_291__Fun.__hx_current = new SalesModule_updateSales_291__Fun()), default(haxe.lang.Function));
						break;
					}
					
					
					default:
					{
						// An unknown sale type throws, and the remaining definitions in this pass
						// are not processed.
						throw haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Collects the definitions whose sale should exist at time, keyed by sale id. The result
		/// is empty until the main tutorial is done. Disabled definitions are skipped. The rest are
		/// judged by their activity window, and gem and gemAuto types are also gated by
		/// self.gemSaleCooldown.
		/// </summary>
		public virtual object getCurrentSaleDefs(double time)
		{
			#line 354 "src/evtedor/modules/SalesModule.hx"
			object result = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			#line 356 "src/evtedor/modules/SalesModule.hx"
			bool _g = this.context.modules.tutorial.checkMainTutorialDone();
			#line 357 "src/evtedor/modules/SalesModule.hx"
			if (( ! (_g) )) 
			{
				#line 358 "src/evtedor/modules/SalesModule.hx"
				return result;
			}
			#line 362 "src/evtedor/modules/SalesModule.hx"
			object salesDefs = this.context.defs._get(new haxe.root.Array(new object[]{"sales"}));
			#line 364 "src/evtedor/modules/SalesModule.hx"
			int index = 0;
			#line 364 "src/evtedor/modules/SalesModule.hx"
			haxe.root.Array array = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(salesDefs);
			#line 364 "src/evtedor/modules/SalesModule.hx"
			while (((int) (index) < ((int) (array.length) )))
			{
				#line 365 "src/evtedor/modules/SalesModule.hx"
				string saleId = haxe.lang.Runtime.toString(array.__get(index++));
				#line 367 "src/evtedor/modules/SalesModule.hx"
				object saleDef = haxe.root.Reflect.field(salesDefs, saleId);
				#line 369 "src/evtedor/modules/SalesModule.hx"
				object disabled = haxe.lang.Runtime.getField(saleDef, "disabled", 2080653692, true);
				#line 369 "src/evtedor/modules/SalesModule.hx"
				// A definition is skipped only when disabled is present and truthy. An absent
				// field means enabled.
				if (( disabled != null ) && haxe.lang.Runtime.toBool(disabled)) 
				{
					#line 370 "src/evtedor/modules/SalesModule.hx"
					continue;
				}
				#line 373 "src/evtedor/modules/SalesModule.hx"
				// This call also creates and caches the Activity of each enabled definition, even
				// when its sale turns out to be inactive.
				evtedor.modules.Activity activity = this.getActivity(saleId);
				#line 375 "src/evtedor/modules/SalesModule.hx"
				object startSelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
				#line 375 "src/evtedor/modules/SalesModule.hx"
				object startActivities = ( startSelf != null ) ? (haxe.lang.Runtime.getField(startSelf, "activities", 1491645421, true)) : (null);
				#line 375 "src/evtedor/modules/SalesModule.hx"
				object activityData = ( startActivities != null ) ? (haxe.root.Reflect.field(startActivities, activity.activityId)) : (null);
				#line 376 "src/evtedor/modules/SalesModule.hx"
				object startData = null;
				#line 376 "src/evtedor/modules/SalesModule.hx"
				if (activityData != null) 
				{
					#line 376 "src/evtedor/modules/SalesModule.hx"
					startData = activityData;
				}
				else
				{
					#line 376 "src/evtedor/modules/SalesModule.hx"
					object activityDef = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
					#line 376 "src/evtedor/modules/SalesModule.hx"
					if (activityDef == null) 
					{
						#line 376 "src/evtedor/modules/SalesModule.hx"
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					#line 376 "src/evtedor/modules/SalesModule.hx"
					object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
					#line 376 "src/evtedor/modules/SalesModule.hx"
					double defStartTime = 0d;
					#line 376 "src/evtedor/modules/SalesModule.hx"
					switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))){
						case "scheduled":
						{
							#line 376 "src/evtedor/modules/SalesModule.hx"
							defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
							break;
						}
						
						
						case "single":
						{
							#line 376 "src/evtedor/modules/SalesModule.hx"
							defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
							break;
						}
						
						
						default:
						{
							throw haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					#line 376 "src/evtedor/modules/SalesModule.hx"
					haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
					#line 376 "src/evtedor/modules/SalesModule.hx"
					startData = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
				}
				#line 376 "src/evtedor/modules/SalesModule.hx"
				double startTime = ActivityTools.getStartTime(startData);
				#line 377 "src/evtedor/modules/SalesModule.hx"
				object durationSelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
				#line 377 "src/evtedor/modules/SalesModule.hx"
				object durationActivities = ( durationSelf != null ) ? (haxe.lang.Runtime.getField(durationSelf, "activities", 1491645421, true)) : (null);
				#line 377 "src/evtedor/modules/SalesModule.hx"
				object activityData1 = ( durationActivities != null ) ? (haxe.root.Reflect.field(durationActivities, activity.activityId)) : (null);
				#line 377 "src/evtedor/modules/SalesModule.hx"
				object durationData = null;
				#line 377 "src/evtedor/modules/SalesModule.hx"
				if (activityData1 != null) 
				{
					#line 377 "src/evtedor/modules/SalesModule.hx"
					durationData = activityData1;
				}
				else
				{
					#line 377 "src/evtedor/modules/SalesModule.hx"
					object activityDef = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
					#line 377 "src/evtedor/modules/SalesModule.hx"
					if (activityDef == null) 
					{
						#line 377 "src/evtedor/modules/SalesModule.hx"
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					#line 377 "src/evtedor/modules/SalesModule.hx"
					object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
					#line 377 "src/evtedor/modules/SalesModule.hx"
					double defStartTime = 0d;
					#line 377 "src/evtedor/modules/SalesModule.hx"
					switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))){
						case "scheduled":
						{
							#line 377 "src/evtedor/modules/SalesModule.hx"
							defStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
							break;
						}
						
						
						case "single":
						{
							#line 377 "src/evtedor/modules/SalesModule.hx"
							defStartTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
							break;
						}
						
						
						default:
						{
							throw haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					#line 377 "src/evtedor/modules/SalesModule.hx"
					haxe.root.Array stageDurations = ((haxe.root.Array) (haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
					#line 377 "src/evtedor/modules/SalesModule.hx"
					durationData = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{defStartTime});
				}
				#line 379 "src/evtedor/modules/SalesModule.hx"
				// The window is inclusive at both ends, [start, start + duration], while
				// isSaleActive treats its end as exclusive. Example: start 100 and duration 50
				// cover 100 through 150 here.
				bool isActive = ( (startTime <= time) && (time <= (startTime + ActivityTools.getDuration(durationData))) );
				#line 381 "src/evtedor/modules/SalesModule.hx"
				object saleType = haxe.lang.Runtime.getField(saleDef, "type", 1292432058, true);
				#line 383 "src/evtedor/modules/SalesModule.hx"
				switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(saleType).__get(0))){
					case "gem":
					{
						#line 384 "src/evtedor/modules/SalesModule.hx"
						if (isActive) 
						{
							#line 385 "src/evtedor/modules/SalesModule.hx"
							object cooldownSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
							#line 385 "src/evtedor/modules/SalesModule.hx"
							object gemSaleCooldown = ( cooldownSelf != null ) ? (haxe.lang.Runtime.getField(cooldownSelf, "gemSaleCooldown", 1139331201, true)) : (null);
							#line 386 "src/evtedor/modules/SalesModule.hx"
							// gem needs both the window and a time strictly after gemSaleCooldown.
							// An absent cooldown counts as 0.
							isActive = time > (( gemSaleCooldown != null ) ? (haxe.lang.Runtime.toDouble(gemSaleCooldown)) : (0d) );
						}
						else
						{
							#line 388 "src/evtedor/modules/SalesModule.hx"
							isActive = false;
						}
						#line 390 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case "gemAuto":
					{
						#line 391 "src/evtedor/modules/SalesModule.hx"
						object cooldownSelf1 = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
						#line 391 "src/evtedor/modules/SalesModule.hx"
						object gemSaleCooldown1 = ( cooldownSelf1 != null ) ? (haxe.lang.Runtime.getField(cooldownSelf1, "gemSaleCooldown", 1139331201, true)) : (null);
						#line 392 "src/evtedor/modules/SalesModule.hx"
						// gemAuto ignores the activity window and depends only on the cooldown, so
						// with no cooldown stored it is active at any positive time.
						isActive = time > (( gemSaleCooldown1 != null ) ? (haxe.lang.Runtime.toDouble(gemSaleCooldown1)) : (0d) );
						#line 394 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					default:
					{
						#line 395 "src/evtedor/modules/SalesModule.hx"
						// Every other type keeps the window result.
						break;
					}
					
				}
				#line 398 "src/evtedor/modules/SalesModule.hx"
				if (((bool) (isActive) )) 
				{
					#line 399 "src/evtedor/modules/SalesModule.hx"
					// The definition object taken from defs is put into the result under its sale
					// id.
					haxe.root.Reflect.setField(result, saleId, saleDef);
				}
			}
			#line 402 "src/evtedor/modules/SalesModule.hx"
			return result;
		}
		
		
		/// <summary>
		/// Decides whether a stored sale record is live at time from its startTime and duration,
		/// plus type rules. A gem sale with gemEndTime set stays live until the later of gemEndTime
		/// and its normal end, unless bought. A bought products sale is never live.
		/// </summary>
		public virtual bool isSaleActive(object saleData, double time)
		{
			#line 404 "src/evtedor/modules/SalesModule.hx"
			double startTime = haxe.lang.Runtime.getField_f(saleData, "startTime", 99632527, true);
			#line 405 "src/evtedor/modules/SalesModule.hx"
			double endTime = ((double) (startTime) ) + ((double) (haxe.lang.Runtime.getField_f(saleData, "duration", 344854356, true)) );
			#line 407 "src/evtedor/modules/SalesModule.hx"
			// The base window is half-open: at time equal to startTime + duration the sale is
			// already over.
			bool result = ((bool) (( ( ((time >= startTime) && ((time < endTime))) )) ) );
			#line 408 "src/evtedor/modules/SalesModule.hx"
			object bought = haxe.lang.Runtime.getField(saleData, "bought", 1712863787, true);
			#line 409 "src/evtedor/modules/SalesModule.hx"
			// bought counts only when present and truthy.
			bool wasBought = ((bool) (((((bought != null) && ((Runtime.toBool(bought)))))) ));
			#line 410 "src/evtedor/modules/SalesModule.hx"
			object saleType = haxe.lang.Runtime.getField(saleData, "type", 1292432058, true);
			#line 412 "src/evtedor/modules/SalesModule.hx"
			switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(saleType).__get(0))){
				case "gem":
				{
					#line 413 "src/evtedor/modules/SalesModule.hx"
					object gemEndTime = haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(saleType, "gem", 5144719, true), "gemEndTime", 1847717049, true);
					#line 414 "src/evtedor/modules/SalesModule.hx"
					if (((object) (gemEndTime) != default(object) )) 
					{
						#line 415 "src/evtedor/modules/SalesModule.hx"
						// Example: start 0, duration 100 and gemEndTime 160 give a sale that is
						// live from 0 until just before 160. A gem sale without gemEndTime keeps
						// the base window and ignores bought.
						result = ((bool) (( ( ( ! (wasBought) ) && ((time >= startTime))) && ((time < System.Math.Max(Runtime.toDouble(gemEndTime), endTime)))) ));
					}
					#line 417 "src/evtedor/modules/SalesModule.hx"
					break;
				}
				
				
				case "products":
				{
					#line 418 "src/evtedor/modules/SalesModule.hx"
					// Other types keep the base window, whether or not they were bought.
					if (((bool) (wasBought) )) 
					{
						#line 419 "src/evtedor/modules/SalesModule.hx"
						result = false;
					}
					#line 420 "src/evtedor/modules/SalesModule.hx"
					break;
				}
				
				
				default:
				{
					#line 421 "src/evtedor/modules/SalesModule.hx"
					break;
				}
				
			}
			#line 424 "src/evtedor/modules/SalesModule.hx"
			return result;
		}
		
		
		/// <summary>
		/// Delegates to findSale with a predicate object built from time, slot and this module. It
		/// returns the first stored record that the predicate accepts, or null.
		/// </summary>
		public virtual object getFirstActiveSaleBySlot(string slot, double time)
		{
			#line 426 "src/evtedor/modules/SalesModule.hx"
			evtedor.modules.SalesModule _gthis = this;
			#line 428 "src/evtedor/modules/SalesModule.hx"
			object ___return = this.findSale(new SalesModule_getFirstActiveSaleBySlot_384__Fun(time, slot, _gthis));
			#line 431 "src/evtedor/modules/SalesModule.hx"
			return ___return;
		}
		
		
		/// <summary>
		/// Same search, with a predicate object built from the slot alone, so time plays no part.
		/// </summary>
		public virtual object getFirstSaleBySlot(string slot)
		{
			#line 433 "src/evtedor/modules/SalesModule.hx"
			object ___return = this.findSale(new SalesModule_getFirstSaleBySlot_388__Fun(slot));
			#line 436 "src/evtedor/modules/SalesModule.hx"
			return ___return;
		}
		
		
		/// <summary>
		/// Returns the first record under self.sales, in orderedKeys order, for which predicate
		/// returns a truthy value. It returns null when there are no stored sales or none match.
		/// The predicate is given the record itself.
		/// </summary>
		public virtual object findSale(haxe.lang.Function predicate)
		{
			#line 437 "src/evtedor/modules/SalesModule.hx"
			object ___return = null;
			#line 438 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 438 "src/evtedor/modules/SalesModule.hx"
			object saleData = ( self != null ) ? (haxe.lang.Runtime.getField(self, "sales", 2005185548, true)) : (null);
			#line 440 "src/evtedor/modules/SalesModule.hx"
			if (((object) (saleData) != default(object) )) 
			{
				#line 441 "src/evtedor/modules/SalesModule.hx"
				object data = ((object) (saleData) );
				#line 442 "src/evtedor/modules/SalesModule.hx"
				int index = 0;
				#line 442 "src/evtedor/modules/SalesModule.hx"
				haxe.root.Array array = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(data);
				#line 442 "src/evtedor/modules/SalesModule.hx"
				while (((int) (index) < ((int) (array.length) )))
				{
					#line 442 "src/evtedor/modules/SalesModule.hx"
					string key = haxe.lang.Runtime.toString(array.__get(index++));
					#line 443 "src/evtedor/modules/SalesModule.hx"
					object value = haxe.root.Reflect.field(data, key);
					#line 444 "src/evtedor/modules/SalesModule.hx"
					if (((bool) (Runtime.toBool(predicate.__hx_invoke1_o(((double) (0) ), value)))) ) 
					{
						#line 445 "src/evtedor/modules/SalesModule.hx"
						___return = value;
						#line 446 "src/evtedor/modules/SalesModule.hx"
						break;
					}
				}
			}
			#line 450 "src/evtedor/modules/SalesModule.hx"
			return ___return;
		}
		
		
		/// <summary>
		/// Returns the values list of the first active inapps sale, according to its type. A gem
		/// sale returns it only while its gemEndTime is after time, a products sale returns it at
		/// any time, and any other type gives null.
		/// </summary>
		public virtual object getActiveIapSaleType(double time)
		{
			#line 451 "src/evtedor/modules/SalesModule.hx"
			object sale = this.getFirstActiveSaleBySlot("inapps", ((double) (time) ));
			#line 453 "src/evtedor/modules/SalesModule.hx"
			if (((object) (sale) == default(object) )) 
			{
				#line 454 "src/evtedor/modules/SalesModule.hx"
				return default(object);
			}
			#line 457 "src/evtedor/modules/SalesModule.hx"
			object saleType = haxe.lang.Runtime.getField(sale, "type", 1292432058, true);
			#line 459 "src/evtedor/modules/SalesModule.hx"
			switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(saleType).__get(0))){
				case "gem":
				{
					#line 460 "src/evtedor/modules/SalesModule.hx"
					object gemSale = haxe.lang.Runtime.getField(saleType, "gem", 5144719, true);
					#line 461 "src/evtedor/modules/SalesModule.hx"
					object gemEndTime = haxe.lang.Runtime.getField(gemSale, "gemEndTime", 1847717049, true);
					#line 462 "src/evtedor/modules/SalesModule.hx"
					// A missing gemEndTime counts as 0, so a gem sale that tryDropSaleGem has not
					// yet extended gives null here.
					if (((bool) (((bool) (((((gemEndTime == null)) ? (((double) (0) )) : ((Runtime.toDouble(gemEndTime))))) > time)) )) ) 
					{
						#line 463 "src/evtedor/modules/SalesModule.hx"
						return haxe.lang.Runtime.getField(gemSale, "values", 1337394146, true);
					}
					#line 465 "src/evtedor/modules/SalesModule.hx"
					return default(object);
				}
				
				
				case "products":
				{
					#line 466 "src/evtedor/modules/SalesModule.hx"
					object products = haxe.lang.Runtime.getField(saleType, "products", 1307662948, true);
					#line 467 "src/evtedor/modules/SalesModule.hx"
					return haxe.lang.Runtime.getField(products, "values", 1337394146, true);
				}
				
				
				default:
				{
					#line 468 "src/evtedor/modules/SalesModule.hx"
					return default(object);
				}
				
			}
		}
		
		
		/// <summary>
		/// Finds the first stored sale that isSaleActive accepts at time, that has a chests type,
		/// and whose chests.values has chestId as a field. Returns null if there is none.
		/// </summary>
		public virtual object getActiveChestSale(string chestId, double time)
		{
			#line 471 "src/evtedor/modules/SalesModule.hx"
			evtedor.modules.SalesModule _gthis = this;
			#line 472 "src/evtedor/modules/SalesModule.hx"
			object ___return = null;
			#line 473 "src/evtedor/modules/SalesModule.hx"
			object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			#line 473 "src/evtedor/modules/SalesModule.hx"
			object saleData = ( self != null ) ? (haxe.lang.Runtime.getField(self, "sales", 2005185548, true)) : (null);
			#line 475 "src/evtedor/modules/SalesModule.hx"
			if (((object) (saleData) != default(object) )) 
			{
				#line 476 "src/evtedor/modules/SalesModule.hx"
				object data = ((object) (saleData) );
				#line 477 "src/evtedor/modules/SalesModule.hx"
				int index = 0;
				#line 477 "src/evtedor/modules/SalesModule.hx"
				haxe.root.Array array = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(data);
				#line 477 "src/evtedor/modules/SalesModule.hx"
				while (((int) (index) < ((int) (array.length) )))
				{
					#line 477 "src/evtedor/modules/SalesModule.hx"
					string key = haxe.lang.Runtime.toString(array.__get(index++));
					#line 478 "src/evtedor/modules/SalesModule.hx"
					object value = haxe.root.Reflect.field(data, key);
					#line 480 "src/evtedor/modules/SalesModule.hx"
					if (((bool) (( ! (_gthis.isSaleActive(((object) (value) ), ((double) (time) ))) )) )) 
					{
						#line 481 "src/evtedor/modules/SalesModule.hx"
						continue;
					}
					#line 484 "src/evtedor/modules/SalesModule.hx"
					object saleType = haxe.lang.Runtime.getField(value, "type", 1292432058, true);
					#line 486 "src/evtedor/modules/SalesModule.hx"
					// Both conditions must hold: the type's first field must be chests, and the
					// chest id must be a key of its values.
					if (( haxe.lang.Runtime.toString(haxe.root.Reflect.fields(saleType).__get(0)) == "chests" ) && haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(saleType, "chests", 974865042, true), "values", 1337394146, true), chestId)) 
					{
						#line 490 "src/evtedor/modules/SalesModule.hx"
						___return = value;
						#line 493 "src/evtedor/modules/SalesModule.hx"
						break;
					}
				}
			}
			#line 498 "src/evtedor/modules/SalesModule.hx"
			return ___return;
		}
		
		
		/// <summary>
		/// Gives the active gem sale a chance to gain a gemEndTime. Each call made while none is
		/// set rolls once, and on success gemEndTime becomes time + gemDuration. Once it is set,
		/// later calls return early, and isSaleActive keeps the sale live until the later of
		/// gemEndTime and its normal end.
		/// </summary>
		public virtual void tryDropSaleGem(double time)
		{
			#line 500 "src/evtedor/modules/SalesModule.hx"
			object iapSale = this.getActiveGemSale(((double) (time) ));
			#line 501 "src/evtedor/modules/SalesModule.hx"
			if (((object) (iapSale) == default(object) )) 
			{
				#line 502 "src/evtedor/modules/SalesModule.hx"
				return;
			}
			#line 504 "src/evtedor/modules/SalesModule.hx"
			object saleType = haxe.lang.Runtime.getField(iapSale, "type", 1292432058, true);
			#line 506 "src/evtedor/modules/SalesModule.hx"
			// getActiveGemSale returns a sale only when its type is gem, so this check repeats
			// that condition.
			if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(saleType).__get(0)) == "gem") 
			{
				#line 507 "src/evtedor/modules/SalesModule.hx"
				object gemSale = haxe.lang.Runtime.getField(saleType, "gem", 5144719, true);
				#line 509 "src/evtedor/modules/SalesModule.hx"
				object gemEndTime = haxe.lang.Runtime.getField(gemSale, "gemEndTime", 1847717049, true);
				#line 511 "src/evtedor/modules/SalesModule.hx"
				if (((object) (gemEndTime) != default(object) )) 
				{
					#line 512 "src/evtedor/modules/SalesModule.hx"
					return;
				}
				#line 515 "src/evtedor/modules/SalesModule.hx"
				// random() times 100 is truncated to an int, and values 0 to 29 pass, so a
				// random() below 0.3 succeeds.
				if (((int) (this.context.modules.random.random() * 100d) ) < 30) 
				{
					#line 516 "src/evtedor/modules/SalesModule.hx"
					// The gem data goes through copyObjectDynamic and gets gemEndTime set on the
					// result. That result is written back under self.sales.<id>.type, wrapped as
					// an object with a single gem field.
					object saleTypeData = evtedor.core.CopyObject.copyObjectDynamic(gemSale);
					#line 517 "src/evtedor/modules/SalesModule.hx"
					haxe.lang.Runtime.setField(saleTypeData, "gemEndTime", 1847717049, ((object) (time + haxe.lang.Runtime.getField_f(gemSale, "gemDuration", 1978135299, true)) ));
					#line 519 "src/evtedor/modules/SalesModule.hx"
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "sales", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(iapSale, "id", 23515, true)), "type"}), ((object) (new haxe.lang.DynamicObject(new int[]{5144719}, new object[]{saleTypeData}, new int[0], new double[0])) ));
				}
			}
		}
		
		
		/// <summary>
		/// Returns the first active inapps sale when its type is gem, otherwise null. findSale
		/// stops at the first match, so a products sale found first hides any gem sale stored
		/// later.
		/// </summary>
		public virtual object getActiveGemSale(double time)
		{
			#line 522 "src/evtedor/modules/SalesModule.hx"
			object sale = this.getFirstActiveSaleBySlot("inapps", ((double) (time) ));
			#line 524 "src/evtedor/modules/SalesModule.hx"
			if (((object) (sale) == default(object) )) 
			{
				#line 525 "src/evtedor/modules/SalesModule.hx"
				return default(object);
			}
			#line 527 "src/evtedor/modules/SalesModule.hx"
			object saleType = haxe.lang.Runtime.getField(sale, "type", 1292432058, true);
			#line 529 "src/evtedor/modules/SalesModule.hx"
			if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(saleType).__get(0)) == "gem") 
			{
				#line 529 "src/evtedor/modules/SalesModule.hx"
				return sale;
			}
			#line 531 "src/evtedor/modules/SalesModule.hx"
			return default(object);
		}
		
		
		/// <summary>
		/// Listener callback. It ignores which activity changed and reruns updateSales over all
		/// sales at time.
		/// </summary>
		public virtual void activityUpdated(string id, double time)
		{
			#line 533 "src/evtedor/modules/SalesModule.hx"
			this.updateSales(((double) (time) ));
		}
		
		
		/// <summary>
		/// Dynamic setter. The hash for activities or context assigns that field with a cast and
		/// returns the value. Any other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			unchecked 
			{
				#line 15 "src/evtedor/modules/SalesModule.hx"
				switch (hash){
					case 1491645421:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.activities = ((evtedor.modules.ActivitiesModule) (@value) );
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return @value;
					}
					
					
					case 427267567:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.context = ((evtedor.Context) (@value) );
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return @value;
					}
					
					
					default:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return base.__hx_setField(field, hash, @value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic getter. A method hash yields a Closure bound to this instance, the two field
		/// hashes yield the current field values, and anything else is handled by the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				#line 15 "src/evtedor/modules/SalesModule.hx"
				switch (hash){
					case 495494188:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "activityUpdated", 495494188);
					}
					
					
					case 954996506:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getActiveGemSale", 954996506);
					}
					
					
					case 1762376286:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "tryDropSaleGem", 1762376286);
					}
					
					
					case 471408460:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getActiveChestSale", 471408460);
					}
					
					
					case 2146958589:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getActiveIapSaleType", 2146958589);
					}
					
					
					case 518098784:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "findSale", 518098784);
					}
					
					
					case 2058610102:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getFirstSaleBySlot", 2058610102);
					}
					
					
					case 2138250908:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getFirstActiveSaleBySlot", 2138250908);
					}
					
					
					case 1965457463:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "isSaleActive", 1965457463);
					}
					
					
					case 2108009112:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getCurrentSaleDefs", 2108009112);
					}
					
					
					case 1562189123:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "updateSales", 1562189123);
					}
					
					
					case 591783894:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "purchaseResourceSale", 591783894);
					}
					
					
					case 978293909:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "updateResourceSales", 978293909);
					}
					
					
					case 219116105:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "roundUp", 219116105);
					}
					
					
					case 819746295:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "startResourceSale", 819746295);
					}
					
					
					case 1488521221:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "tryStartTriggeredResourceSale", 1488521221);
					}
					
					
					case 449935765:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "tryFinishSale", 449935765);
					}
					
					
					case 748525278:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "setCurrentSale", 748525278);
					}
					
					
					case 244238498:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getSaleCategoryIdx", 244238498);
					}
					
					
					case 195424389:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return new haxe.lang.Closure(this, "getActivity", 195424389);
					}
					
					
					case 1491645421:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.activities;
					}
					
					
					case 427267567:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.context;
					}
					
					
					default:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Dynamic invoker. It unpacks dynargs by position with runtime conversions and calls the
		/// matching method. Void methods break out of the switch and reach the final return of
		/// null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked 
			{
				#line 15 "src/evtedor/modules/SalesModule.hx"
				switch (hash){
					case 495494188:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.activityUpdated(haxe.lang.Runtime.toString(((object) (dynargs[0]) )), Runtime.toDouble(((object) (dynargs[1]) )));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 954996506:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getActiveGemSale(Runtime.toDouble(((object) (dynargs[0]) )));
					}
					
					
					case 1762376286:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.tryDropSaleGem(Runtime.toDouble(((object) (dynargs[0]) )));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 471408460:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getActiveChestSale(haxe.lang.Runtime.toString(((object) (dynargs[0]) )), Runtime.toDouble(((object) (dynargs[1]) )));
					}
					
					
					case 2146958589:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getActiveIapSaleType(Runtime.toDouble(((object) (dynargs[0]) )));
					}
					
					
					case 518098784:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.findSale(((haxe.lang.Function) (dynargs[0]) ));
					}
					
					
					case 2058610102:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getFirstSaleBySlot(haxe.lang.Runtime.toString(((object) (dynargs[0]) )));
					}
					
					
					case 2138250908:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getFirstActiveSaleBySlot(haxe.lang.Runtime.toString(((object) (dynargs[0]) )), Runtime.toDouble(((object) (dynargs[1]) )));
					}
					
					
					case 1965457463:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.isSaleActive(((object) (dynargs[0]) ), Runtime.toDouble(((object) (dynargs[1]) )));
					}
					
					
					case 2108009112:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getCurrentSaleDefs(Runtime.toDouble(((object) (dynargs[0]) )));
					}
					
					
					case 1562189123:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.updateSales(Runtime.toDouble(((object) (dynargs[0]) )));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 591783894:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.purchaseResourceSale(Runtime.toDouble(((object) (dynargs[0]) )));
					}
					
					
					case 978293909:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.updateResourceSales(Runtime.toDouble(((object) (dynargs[0]) )));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 219116105:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.roundUp(Runtime.toInt(((object) (dynargs[0]) )), Runtime.toInt(((object) (dynargs[1]) )));
					}
					
					
					case 819746295:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.startResourceSale(Runtime.toDouble(((object) (dynargs[0]) )), haxe.lang.Runtime.toString(((object) (dynargs[1]) )), Runtime.toInt(((object) (dynargs[2]) )));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 1488521221:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.tryStartTriggeredResourceSale(Runtime.toDouble(((object) (dynargs[0]) )));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 449935765:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.tryFinishSale(haxe.lang.Runtime.toString(((object) (dynargs[0]) )), Runtime.toDouble(((object) (dynargs[1]) )));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 748525278:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						this.setCurrentSale(haxe.lang.Runtime.toString(((object) (dynargs[0]) )), ((haxe.root.Array) (dynargs[1]) ), Runtime.toInt(((object) (dynargs[2]) )), Runtime.toBool(((object) (dynargs[3]) )), Runtime.toDouble(((object) (dynargs[4]) )), Runtime.toDouble(((object) (dynargs[5]) )), haxe.lang.Runtime.toString(((object) (dynargs[6]) )), ((haxe.lang.Function) (dynargs[7]) ), ((haxe.lang.Function) (dynargs[8]) ));
						#line 15 "src/evtedor/modules/SalesModule.hx"
						break;
					}
					
					
					case 244238498:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getSaleCategoryIdx(((haxe.root.Array) (dynargs[0]) ), Runtime.toInt(((object) (dynargs[1]) )), Runtime.toBool(((object) (dynargs[2]) )));
					}
					
					
					case 195424389:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return this.getActivity(haxe.lang.Runtime.toString(((object) (dynargs[0]) )));
					}
					
					
					default:
					{
						#line 15 "src/evtedor/modules/SalesModule.hx"
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				#line 15 "src/evtedor/modules/SalesModule.hx"
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Appends the two instance field names, then lets the base class add its own.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			#line 15 "src/evtedor/modules/SalesModule.hx"
			baseArr.push("activities");
			#line 15 "src/evtedor/modules/SalesModule.hx"
			baseArr.push("context");
			#line 15 "src/evtedor/modules/SalesModule.hx"
			{
				#line 15 "src/evtedor/modules/SalesModule.hx"
				base.__hx_getFields(baseArr);
			}
		}
		
		
		/// <summary>
		/// Shared context that gives access to defs, the persistent storage and the other modules.
		/// Set by the constructor or by __hx_setField.
		/// </summary>
		public evtedor.Context context;
		
		/// <summary>
		/// ActivitiesModule whose map caches Activity instances and whose listener list this module
		/// joins in the constructor.
		/// </summary>
		public evtedor.modules.ActivitiesModule activities;
	}
}
