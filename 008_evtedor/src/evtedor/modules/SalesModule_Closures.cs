/*
 * Holds the small callable objects that SalesModule passes to its helpers, plus two builders of
 * analytics stat records. Each Function subclass either keeps the values it needs in fields or has
 * none and a static __hx_current slot. Each one unwraps its argument, which arrives as an object
 * or, when that slot is Runtime.undefined, as a raw double. The updateSales callbacks turn config
 * tokens into wrapped sale records, pick the next gem-sale period, and write the gem-sale cooldown
 * and period index to context storage. The two stat builders map a reason's first field name to
 * reason strings, attach the userId and hand the params to StatUtils.fillPlayerResources.
 */
using haxe.lang;
using haxe.root;
using evtedor.core;
using evtedor.modules;
using evtedor.modules.stats._ChestGainedStat;
using evtedor.modules.stats._HeroPartRevealStat;
using System;

#pragma warning disable 109

namespace evtedor.modules
{
	public class SalesModule_startResourceSale_131__Fun : Function
	{
		/// <summary>
		/// Static slot for a shared instance; the class holds no state of its own.
		/// </summary>
		public static SalesModule_startResourceSale_131__Fun __hx_current;
		public SalesModule_startResourceSale_131__Fun() : base(2, 1)
		{
		}
		
		
		public override   double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			// When the object slot holds Runtime.undefined, the caller passed a plain number in
			// the float slot, so that number is stringified instead. The same unwrapping recurs in
			// every invoke method below.
			string right = ( ( __fn_dyn2 == global::haxe.lang.Runtime.undefined ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float2) )) : global::haxe.lang.Runtime.toString(__fn_dyn2) );
			string left = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			return global::haxe.root.Reflect.compare(((object) ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(left))) ) ), ((object) ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(right))) ) ));
		}
		
	}
	
	
	public class SalesModule_startResourceSale_143__Fun : Function
	{
		/// <summary>
		/// Object whose "discounts" field maps keys to numbers; read on every call, so later
		/// changes to it are seen.
		/// </summary>
		public object category;
		public SalesModule_startResourceSale_143__Fun(object category) : base(1, 1)
		{
			this.category = category;
		}
		
		
		/// <summary>
		/// Returns category.discounts[key] as a double, which lets a caller rank or map keys by
		/// their discount value.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			string key = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			return global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(this.category, "discounts", 1453005970, true), key));
		}
		
	}
	
	
	public class SalesModule_updateSales_241__Fun : Function
	{
		/// <summary>
		/// Owning module; its context storage holds the saved gem-sale period index.
		/// </summary>
		public SalesModule _gthis;
		public SalesModule_updateSales_241__Fun(global::evtedor.modules.SalesModule _gthis) : base(1, 1)
		{
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Picks the next gem-sale period: the saved gemSalePeriodIndex plus one, capped at the
		/// last index of periods. With 3 periods, a saved 1 gives min(2, 2) = 2, a saved 2 gives
		/// min(3, 2) = 2, so the last period repeats, and a missing index counts as -1 and gives 0.
		/// With an empty periods array the cap is -1, so the result is -1.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			global::haxe.root.Array periods = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((global::haxe.root.Array) ((object) (__fn_float1) )) : ((global::haxe.root.Array) (__fn_dyn1) ) );
			// Either a missing "self" record or a missing index field falls through to the -1
			// default below.
			object self = global::haxe.lang.Runtime.getField(this._gthis.context.storage.data, "self", 1280347020, true);
			object periodIndex = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "gemSalePeriodIndex", 733612859, true) : null );
			return ((int) (global::System.Math.Min(((double) (( ( periodIndex != null ) ? global::haxe.lang.Runtime.toInt(periodIndex) : -1 ) + 1) ), ((double) (periods.length - 1) ))) );
		}
		
	}
	
	
	public class SalesModule_updateSales_267__Fun : Function
	{
		public static SalesModule_updateSales_267__Fun __hx_current;
		public SalesModule_updateSales_267__Fun() : base(1, 0)
		{
		}
		
		
		/// <summary>
		/// Copies the token's "values" into a fresh object and wraps that in an outer one-field
		/// object, the shape the caller stores as a sale entry.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			object values = global::haxe.lang.Runtime.getField(token, "values", 1337394146, true);
			object sale = new global::haxe.lang.DynamicObject(new int[]{1337394146}, new object[]{values}, new int[]{}, new double[]{});
			return new global::haxe.lang.DynamicObject(new int[]{974865042}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_updateSales_300__Fun : Function
	{
		public static SalesModule_updateSales_300__Fun __hx_current;
		public SalesModule_updateSales_300__Fun() : base(1, 0)
		{
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			// discount and maxCount are read as numbers and truncated to int before being stored
			// back, so 12.7 becomes 12.
			int discount = ((int) (global::haxe.lang.Runtime.getField_f(token, "discount", 728763585, true)) );
			global::haxe.root.Array blueprints = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(token, "blueprints", 1472332224, true)) );
			int maxCount = ((int) (global::haxe.lang.Runtime.getField_f(token, "maxCount", 1954584459, true)) );
			// The sale gets the token's blueprints plus three numeric fields: discount, a zero,
			// and maxCount. The outer object wraps it under a single key that marks the sale's
			// kind.
			object sale = new global::haxe.lang.DynamicObject(new int[]{1472332224}, new object[]{blueprints}, new int[]{728763585, 1530324306, 1954584459}, new double[]{discount, 0d, maxCount});
			return new global::haxe.lang.DynamicObject(new int[]{1280292000}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_updateSales_275__Fun : Function
	{
		/// <summary>
		/// Config value whose period supplies the duration given to each sale this closure builds.
		/// </summary>
		public object value;
		public SalesModule_updateSales_275__Fun(object value) : base(1, 0)
		{
			this.value = value;
		}
		
		
		/// <summary>
		/// Builds a sale from the token's type and the captured value's period.duration, then wraps
		/// it in a one-field object. Every sale made by one instance shares the same duration.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			double duration = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(this.value, "period", 991650049, true), "duration", 344854356, true);
			object type = global::haxe.lang.Runtime.getField(token, "type", 1292432058, true);
			object sale = new global::haxe.lang.DynamicObject(new int[]{1337394146}, new object[]{type}, new int[]{1978135299}, new double[]{duration});
			return new global::haxe.lang.DynamicObject(new int[]{5144719}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_updateSales_276__Fun : Function
	{
		/// <summary>
		/// Config value whose period.cooldown is added to the activity start time.
		/// </summary>
		public object value;
		/// <summary>
		/// Activity whose saved state or definition gives the start time the cooldown counts from.
		/// </summary>
		public global::evtedor.modules.Activity activity;
		public SalesModule _gthis;
		public SalesModule_updateSales_276__Fun(object value, global::evtedor.modules.Activity activity, global::evtedor.modules.SalesModule _gthis) : base(1, 0)
		{
			this.value = value;
			this.activity = activity;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Sets self.gemSaleCooldown to the activity's start time plus value.period.cooldown and
		/// returns null; it is called only for this write. The start time comes from saved activity
		/// state if any exists. Otherwise a minimal record is built from the activity definition.
		/// For example, a start of 1000 with a cooldown of 3600 stores 4600.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The write goes to the module's context storage, while the activity state below is
			// read from the activity's own storage.
			global::evtedor.core.DataStorage storage = this._gthis.context.storage;
			object self = global::haxe.lang.Runtime.getField(this.activity.storage.data, "self", 1280347020, true);
			object activities = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true) : null );
			// The saved state is keyed by activityId under self.activities; any missing level
			// along that path leads to the definition branch.
			object activityState = ( ( activities != null ) ? global::haxe.root.Reflect.field(activities, this.activity.activityId) : null );
			object activityData = null;
			if (( activityState != null )) {
				activityData = activityState;
			}
			else {
				// No saved state yet, so the start time is rebuilt from the static definition at
				// activities.<activityId>.
				object activityDef = this.activity.defs._get(new global::haxe.root.Array(new object[]{"activities", this.activity.activityId}));
				if (( activityDef == null )) {
					// An activity with neither saved state nor a definition cannot yield a start
					// time, so this throws.
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double startTime = 0d;
				// startType carries one field whose name is its kind; only its first field name is
				// examined. "scheduled" asks the scheduler for the start time, "single" reads a
				// fixed startTime, and any other kind throws.
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0))) {
					case "scheduled":
					{
						startTime = this.activity.scheduler.getActivityStartTime(this.activity.activityId);
						break;
					}
					
					
					case "single":
					{
						startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				global::haxe.root.Array stageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				activityData = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
			}
			storage._set(new global::haxe.root.Array(new object[]{"self", "gemSaleCooldown"}), ((object) (global::evtedor.ActivityTools.getStartTime(activityData) + global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(this.value, "period", 991650049, true), "cooldown", 2040679339, true)) ));
			return null;
		}
		
	}
	
	
	public class SalesModule_updateSales_281__Fun : Function
	{
		/// <summary>
		/// Config whose periods array supplies the duration per period.
		/// </summary>
		public object value4;
		/// <summary>
		/// Index into value4.periods chosen for this update.
		/// </summary>
		public int currentPeriod;
		public SalesModule_updateSales_281__Fun(object value4, int currentPeriod) : base(1, 0)
		{
			this.value4 = value4;
			this.currentPeriod = currentPeriod;
		}
		
		
		/// <summary>
		/// Same shape as the period-based sale builder above, but the duration comes from
		/// value4.periods[currentPeriod]. An out-of-range currentPeriod is passed straight to
		/// Array.__get.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			double duration = global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(this.value4, "periods", 2094628946, true)) ).__get(this.currentPeriod), "duration", 344854356, true);
			object type = global::haxe.lang.Runtime.getField(token, "type", 1292432058, true);
			object sale = new global::haxe.lang.DynamicObject(new int[]{1337394146}, new object[]{type}, new int[]{1978135299}, new double[]{duration});
			return new global::haxe.lang.DynamicObject(new int[]{5144719}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_updateSales_282__Fun : Function
	{
		/// <summary>
		/// Config whose periods array supplies the cooldown per period.
		/// </summary>
		public object value4;
		/// <summary>
		/// Time the cooldown is counted from.
		/// </summary>
		public double time;
		/// <summary>
		/// Period that was just used; stored so the period picker can continue from it.
		/// </summary>
		public int currentPeriod;
		public SalesModule _gthis;
		public SalesModule_updateSales_282__Fun(object value4, double time, int currentPeriod, global::evtedor.modules.SalesModule _gthis) : base(1, 0)
		{
			this.value4 = value4;
			this.time = time;
			this.currentPeriod = currentPeriod;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Sets self.gemSaleCooldown to time plus periods[currentPeriod].cooldown, then saves
		/// currentPeriod as gemSalePeriodIndex and returns null. The period picker reads that index
		/// back as its starting point. For example, time 1000 with cooldown 600 in period 2 stores
		/// 1600 and index 2, so the next pick is 3, capped at the last period.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "gemSaleCooldown"}), ((object) (this.time + global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(this.value4, "periods", 2094628946, true)) ).__get(this.currentPeriod), "cooldown", 2040679339, true)) ));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "gemSalePeriodIndex"}), ((object) (this.currentPeriod) ));
			return null;
		}
		
	}
	
	
	public class SalesModule_updateSales_271__Fun : Function
	{
		public static SalesModule_updateSales_271__Fun __hx_current;
		public SalesModule_updateSales_271__Fun() : base(1, 0)
		{
		}
		
		
		/// <summary>
		/// Builds a sale holding only the token's type, wrapped in a one-field object; it has no
		/// discount or count fields.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			object type = global::haxe.lang.Runtime.getField(token, "type", 1292432058, true);
			object sale = new global::haxe.lang.DynamicObject(new int[]{1337394146}, new object[]{type}, new int[]{}, new double[]{});
			return new global::haxe.lang.DynamicObject(new int[]{1307662948}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_updateSales_309__Fun : Function
	{
		public static SalesModule_updateSales_309__Fun __hx_current;
		public SalesModule_updateSales_309__Fun() : base(1, 0)
		{
		}
		
		
		/// <summary>
		/// Copies units, mines and actions together with discount, a zero and maxCount into a new
		/// sale, then wraps it under the key for this sale kind.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			// Fractional parts are dropped by the int casts, as in the other builders.
			int discount = ((int) (global::haxe.lang.Runtime.getField_f(token, "discount", 728763585, true)) );
			global::haxe.root.Array units = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(token, "units", 652700015, true)) );
			global::haxe.root.Array mines = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(token, "mines", 141062784, true)) );
			global::haxe.root.Array actions = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(token, "actions", 1731068925, true)) );
			int maxCount = ((int) (global::haxe.lang.Runtime.getField_f(token, "maxCount", 1954584459, true)) );
			object sale = new global::haxe.lang.DynamicObject(new int[]{141062784, 652700015, 1731068925}, new object[]{mines, units, actions}, new int[]{728763585, 1530324306, 1954584459}, new double[]{discount, 0d, maxCount});
			// instantOnly is optional in the token, so it is copied only when present; absent
			// tokens leave the field off the sale entirely.
			if (( global::haxe.lang.Runtime.getField(token, "instantOnly", 1685196013, true) != null )) {
				global::haxe.lang.Runtime.setField(sale, "instantOnly", 1685196013, global::haxe.lang.Runtime.getField(token, "instantOnly", 1685196013, true));
			}
			return new global::haxe.lang.DynamicObject(new int[]{1130777435}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_updateSales_325__Fun : Function
	{
		public static SalesModule_updateSales_325__Fun __hx_current;
		public SalesModule_updateSales_325__Fun() : base(1, 0)
		{
		}
		
		
		/// <summary>
		/// Builds a sale with only the numeric fields discount, a zero and maxCount, with no item
		/// list, and wraps it in a one-field object.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			int discount = ((int) (global::haxe.lang.Runtime.getField_f(token, "discount", 728763585, true)) );
			int maxCount = ((int) (global::haxe.lang.Runtime.getField_f(token, "maxCount", 1954584459, true)) );
			object sale = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{728763585, 1530324306, 1954584459}, new double[]{discount, 0d, maxCount});
			return new global::haxe.lang.DynamicObject(new int[]{984062119}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_updateSales_291__Fun : Function
	{
		public static SalesModule_updateSales_291__Fun __hx_current;
		public SalesModule_updateSales_291__Fun() : base(1, 0)
		{
		}
		
		
		/// <summary>
		/// Same as the other discount builders, with the token's mapItems as the item list.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object token = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			int discount = ((int) (global::haxe.lang.Runtime.getField_f(token, "discount", 728763585, true)) );
			global::haxe.root.Array mapItems = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(token, "mapItems", 961485764, true)) );
			int maxCount = ((int) (global::haxe.lang.Runtime.getField_f(token, "maxCount", 1954584459, true)) );
			object sale = new global::haxe.lang.DynamicObject(new int[]{961485764}, new object[]{mapItems}, new int[]{728763585, 1530324306, 1954584459}, new double[]{discount, 0d, maxCount});
			return new global::haxe.lang.DynamicObject(new int[]{1749832791}, new object[]{sale}, new int[]{}, new double[]{});
		}
		
	}
	
	
	public class SalesModule_getFirstActiveSaleBySlot_384__Fun : Function
	{
		/// <summary>
		/// Moment at which each sale's activity is tested.
		/// </summary>
		public double time;
		/// <summary>
		/// Slot name a sale must carry to match.
		/// </summary>
		public string slot;
		public SalesModule _gthis;
		public SalesModule_getFirstActiveSaleBySlot_384__Fun(double time, string slot, global::evtedor.modules.SalesModule _gthis) : base(1, 0)
		{
			this.time = time;
			this.slot = slot;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Predicate for finding the first active sale in a slot. It returns boxed false when the
		/// sale's slot differs. Otherwise it returns whatever _gthis.isSaleActive gives for the
		/// captured time. The slot test runs first, so isSaleActive is only called for sales in the
		/// wanted slot.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object sale = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			// C# == on strings compares contents, so a sale whose slot field is missing (toString
			// gives null) does not match a non-null slot.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(sale, "slot", 1280695806, true)) == this.slot )) {
				return this._gthis.isSaleActive(sale, this.time);
			}
			return false;
		}
		
	}
	
	
	public class SalesModule_getFirstSaleBySlot_388__Fun : Function
	{
		public string slot;
		public SalesModule_getFirstSaleBySlot_388__Fun(string slot) : base(1, 0)
		{
			this.slot = slot;
		}
		
		
		/// <summary>
		/// Slot-only predicate: matches the first sale in the slot whether or not it is active.
		/// </summary>
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object sale = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(sale, "slot", 1280695806, true)) == this.slot;
		}
		
	}
}


namespace evtedor.modules.stats._ChestGainedStat
{
	public sealed class ChestGainedStat_Impl_
	{
		public ChestGainedStat_Impl_()
		{
		}
		
		
		/// <summary>
		/// Builds a "chestGained" stat record: an object with the event name, the player's userId
		/// and a params object. The params hold league, chest id and count, headquarters level plus
		/// one, the next player level and rating. Reason fields are added depending on which kind
		/// of reason was given. Throws when no userId is stored.
		/// </summary>
		public static object _new(global::evtedor.core.DefStorage defStorage, global::evtedor.core.DataStorage storage, global::evtedor.modules.player.CurrentLevelProvider levelProvider, object reason, global::evtedor.modules.PlayerModule player, string chestId, int chestCount)
		{
			// "self" is read again for each value below, and each lookup tolerates a missing
			// record by falling back to 0.
			object playerSelf = global::haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true);
			object playerData = ( ( playerSelf != null ) ? global::haxe.lang.Runtime.getField(playerSelf, "player", 934865761, true) : null );
			object rating = ( ( playerData != null ) ? global::haxe.lang.Runtime.getField(playerData, "rating", 998913053, true) : null );
			// The level reported is the one after the current level, e.g. current 7 gives 8.
			int nextLevel = levelProvider.getCurrentLevel() + 1;
			object tournamentSelf = global::haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true);
			object tournament = ( ( tournamentSelf != null ) ? global::haxe.lang.Runtime.getField(tournamentSelf, "tournament", 1585520105, true) : null );
			object leagueValue = ( ( tournament != null ) ? ((object) (global::haxe.lang.Runtime.getField_f(tournament, "league", 376426415, true)) ) : null );
			// League is reported as a string; with no tournament record it becomes "0".
			string league = global::haxe.root.Std.@string(((object) (( leagueValue != null ) ? global::haxe.lang.Runtime.toInt(leagueValue) : 0) ));
			object levelsSelf = global::haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true);
			object levels = ( ( levelsSelf != null ) ? global::haxe.lang.Runtime.getField(levelsSelf, "levels", 609205871, true) : null );
			object headquarters = ( ( levels != null ) ? global::haxe.root.Reflect.field(levels, "headquarters") : null );
			// Numeric params: headquarters level plus one (a stored 4 gives 5, a missing one gives
			// 1), nextLevel, and rating, which defaults to 0.
			object chestGainedParams = new global::haxe.lang.DynamicObject(new int[]{376426415, 499046652, 1248019663}, new object[]{league, chestId, chestCount}, new int[]{412912059, 473285433, 705660104}, new double[]{( ( headquarters != null ) ? global::haxe.lang.Runtime.toInt(headquarters) : 0 ) + 1, nextLevel, ( rating != null ) ? global::haxe.lang.Runtime.toInt(rating) : 0});
			// reason has one field whose name is the reason kind; its value, where used, carries
			// the details. Each kind sets reasonType, and some also set reasonSubType or extra
			// fields.
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reason).__get(0))) {
				case "blackMarket":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("BlackMarket") ));
					break;
				}
				
				
				case "buy":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Buy") ));
					break;
				}
				
				
				case "cheat":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Cheat") ));
					break;
				}
				
				
				case "chest":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Chest") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "chest", 1169598145, true))) ));
					break;
				}
				
				
				case "clanChest":
				{
					// clanChest holds an index into the clanChest.chests definitions; that chest's
					// week and points, truncated to int, name the reason. For example, week 2 and
					// points 500 give "ClanChestReward_2_500".
					int index = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(reason, "clanChest", 1248560907, true));
					object chest = ((global::haxe.root.Array) (defStorage._get(new global::haxe.root.Array(new object[]{"clanChest", "chests"}))) ).__get(index);
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) (global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("ClanChestReward_", global::haxe.lang.Runtime.toString(((object) ((int) (global::haxe.lang.Runtime.getField_f(chest, "week", 1324703732, true)) ) ))), "_"), global::haxe.lang.Runtime.toString(((object) ((int) (global::haxe.lang.Runtime.getField_f(chest, "points", 1999508003, true)) ) )))) ));
					break;
				}
				
				
				case "clanDonate":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("ClanDonate") ));
					break;
				}
				
				
				case "clanHeadhuntingMilestone":
				{
					// Here the milestone's own id becomes reasonType, and its groupId goes to
					// uniqueClanHHId.
					object clanHhMilestone = global::haxe.lang.Runtime.getField(reason, "clanHeadhuntingMilestone", 648485719, true);
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanHhMilestone, "milestoneId", 235215723, true))) ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "uniqueClanHHId", 950505986, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanHhMilestone, "groupId", 116883706, true))) ));
					break;
				}
				
				
				case "clanHeadhuntingMilestoneRewards":
				{
					// Unlike the milestone case above, reasonType is fixed and the milestone id
					// moves to reasonSubType.
					object clanHhRewards = global::haxe.lang.Runtime.getField(reason, "clanHeadhuntingMilestoneRewards", 1198922637, true);
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("HeadHunterMilestone") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanHhRewards, "milestoneId", 235215723, true))) ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "uniqueClanHHId", 950505986, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanHhRewards, "groupId", 116883706, true))) ));
					break;
				}
				
				
				case "competition":
				{
					// Competition reasons also carry the player's finishing position and score,
					// both truncated to int.
					object competition = global::haxe.lang.Runtime.getField(reason, "competition", 412517055, true);
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("competition") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(competition, "reasonSubType", 682615030, true))) ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "position", 1257939113, ((object) ((int) (global::haxe.lang.Runtime.getField_f(competition, "position", 1257939113, true)) ) ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "userScore", 581705991, ((object) ((int) (global::haxe.lang.Runtime.getField_f(competition, "userScore", 581705991, true)) ) ));
					break;
				}
				
				
				case "contract":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Contract") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "contract", 934403858, true))) ));
					break;
				}
				
				
				case "dailyReward":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("DailyReward") ));
					break;
				}
				
				
				case "free":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Free") ));
					break;
				}
				
				
				case "heroPartsCellBattle":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("HeroPartsCellBattle") ));
					break;
				}
				
				
				case "inbox":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Inbox") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "inbox", 1041440582, true))) ));
					break;
				}
				
				
				case "mission":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Mission") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "mission", 864337996, true))) ));
					break;
				}
				
				
				case "npcChain":
				{
					// Field mapping: eventId goes to reasonSubType, rewardValue to cohortGroup,
					// rewardType to sourceId, and groupId to uniqueClanHHId.
					object npcChain = global::haxe.lang.Runtime.getField(reason, "npcChain", 860273504, true);
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("NpcChain") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "eventId", 110805653, true))) ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "cohortGroup", 1213626314, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "rewardValue", 1072103810, true))) ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "sourceId", 1722031510, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "rewardType", 320871881, true))) ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "uniqueClanHHId", 950505986, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "groupId", 116883706, true))) ));
					break;
				}
				
				
				case "offer":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Offer") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "offer", 758375836, true))) ));
					break;
				}
				
				
				case "rare":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("RareHero") ));
					break;
				}
				
				
				case "returnReward":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("ReturnReward") ));
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "returnReward", 1064359999, true))) ));
					break;
				}
				
				
				case "subscription":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Subscription") ));
					break;
				}
				
				
				case "tournament":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Tournament") ));
					// Only the tournament position is added; the league already comes from stored
					// player data.
					global::haxe.lang.Runtime.setField(chestGainedParams, "position", 1257939113, ((object) ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(reason, "tournament", 1585520105, true), "position", 1257939113, true)) ) ));
					break;
				}
				
				
				case "tutorial":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("Tutorial") ));
					break;
				}
				
				
				case "videoOffer":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("VideoOffer") ));
					break;
				}
				
				
				case "vipReward":
				{
					global::haxe.lang.Runtime.setField(chestGainedParams, "reasonType", 607936670, ((object) ("VIPreward") ));
					break;
				}
				
				
				default:
				{
					// An unlisted reason kind is traced with its source position and leaves
					// reasonType unset; the record is still built and returned.
					global::haxe.Log.trace.__hx_invoke2_o(0d, "Unknow chest reason", 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"_new", "rambo.modules.stats._ChestGainedStat.ChestGainedStat_Impl_", "ChestGainedStat.hx"}, new int[]{1981972957}, new double[]{138d}));
					break;
				}
				
			}
			object userSelf = global::haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true);
			string userId = ( ( userSelf != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null );
			// A stat cannot be tied to a player without a userId, so a missing one throws instead
			// of emitting an anonymous record.
			if (( userId == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/stats/ChestGainedStat.hx:144: characters 26-57)");
			}
			object chestGainedStat = new global::haxe.lang.DynamicObject(new int[]{1088435744, 1738964913, 1836776262}, new object[]{"chestGained", userId, chestGainedParams}, new int[]{}, new double[]{});
			// fillPlayerResources gets the same params object that is stored in the record, so its
			// work is visible through the returned value.
			StatUtils.fillPlayerResources(global::haxe.lang.Runtime.getField(chestGainedStat, "params", 1836776262, true), storage, player);
			return chestGainedStat;
		}
		
	}
}


namespace evtedor.modules.stats._HeroPartRevealStat
{
	public sealed class HeroPartRevealStat_Impl_
	{
		public HeroPartRevealStat_Impl_()
		{
		}
		
		
		/// <summary>
		/// Builds a "heroPartReveal" stat record from hero id, level, rank and count, with reason
		/// fields chosen by the reason's first field name. reasonType and reasonSubType are created
		/// at construction, so both fields are present even when a case leaves them unchanged. Like
		/// the chest builder, it throws without a stored userId and passes params to
		/// StatUtils.fillPlayerResources.
		/// </summary>
		public static object _new(string heroId, object heroLevel, object heroRank, int count, object reason, global::evtedor.core.DataStorage storage, global::evtedor.modules.PlayerModule player)
		{
			object heroPartRevealParams = new global::haxe.lang.DynamicObject(new int[]{138734197, 607936670, 682615030, 783688490, 1495086790}, new object[]{heroId, string.Empty, string.Empty, heroLevel, heroRank}, new int[]{1248019663}, new double[]{count});
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reason).__get(0))) {
				case "chest":
				{
					// For chest reasons the chest value itself becomes reasonType, rather than a
					// fixed label.
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "reasonType", 607936670, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "chest", 1169598145, true))) ));
					break;
				}
				
				
				case "lottery":
				{
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "reasonType", 607936670, ((object) ("wheelLottery") ));
					break;
				}
				
				
				case "npcChain":
				{
					// Same npcChain field mapping as the chest stat: eventId, rewardValue,
					// rewardType and groupId fill reasonSubType, cohortGroup, sourceId and
					// uniqueClanHHId.
					object npcChain = global::haxe.lang.Runtime.getField(reason, "npcChain", 860273504, true);
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "reasonType", 607936670, ((object) ("NpcChain") ));
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "reasonSubType", 682615030, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "eventId", 110805653, true))) ));
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "cohortGroup", 1213626314, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "rewardValue", 1072103810, true))) ));
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "sourceId", 1722031510, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "rewardType", 320871881, true))) ));
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "uniqueClanHHId", 950505986, ((object) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(npcChain, "groupId", 116883706, true))) ));
					break;
				}
				
				
				case "videoOffer":
				{
					global::haxe.lang.Runtime.setField(heroPartRevealParams, "reasonType", 607936670, ((object) ("VideoOffer") ));
					break;
				}
				
				
				default:
				{
					// Unlisted reason kinds are only traced; reasonType keeps its initial value.
					global::haxe.Log.trace.__hx_invoke2_o(0d, "  ", 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"_new", "rambo.modules.stats._HeroPartRevealStat.HeroPartRevealStat_Impl_", "HeroPartRevealStat.hx"}, new int[]{1981972957}, new double[]{53d}));
					break;
				}
				
			}
			object userSelf = global::haxe.lang.Runtime.getField(storage.data, "self", 1280347020, true);
			string userId = ( ( userSelf != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(userSelf, "userId", 1106197254, true)) : null );
			// Throws rather than emitting a record without a userId.
			if (( userId == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/stats/HeroPartRevealStat.hx:59: characters 26-57)");
			}
			object heroPartRevealStat = new global::haxe.lang.DynamicObject(new int[]{1088435744, 1738964913, 1836776262}, new object[]{"heroPartReveal", userId, heroPartRevealParams}, new int[]{}, new double[]{});
			StatUtils.fillPlayerResources(global::haxe.lang.Runtime.getField(heroPartRevealStat, "params", 1836776262, true), storage, player);
			return heroPartRevealStat;
		}
		
	}
}
