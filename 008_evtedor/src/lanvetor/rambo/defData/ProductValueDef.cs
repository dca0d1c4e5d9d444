namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// One-argument function object whose float-returning invoke path converts its argument to int;
	/// Fun_1 reaches it through Delegate and the cached __hx_current instance.
	/// </summary>
	public class ProductSaleType_new_711__Fun_2 : haxe.lang.Function {
		
		/// <summary>
		/// Fun_1.Delegate fills this on first use and reuses the same instance on every later call.
		/// </summary>
		public static ProductSaleType_new_711__Fun_2 __hx_current;
		
		public ProductSaleType_new_711__Fun_2() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Runtime entry point for a one-argument call that expects a numeric result.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// Haxe passes a numeric argument through the float slot and marks the dynamic slot as
			// undefined. This picks whichever slot actually holds the argument.
			object v1 = ((object) (__fn_dyn1 ) == ((object) (global::haxe.lang.Runtime.undefined) ) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
			// The int returned by Delegate widens to double without loss, because this overload is
			// the float-returning invoke path.
			return this.Delegate(v1);
		}
		
		
		/// <summary>
		/// Converts each dictionary value to int. It is used as the value converter of the
		/// DispatchingDictionary built in ProductSaleType_new_711__Fun_1.
		/// </summary>
		public  int Delegate(object v1) {
			// The runtime's toInt decides how a fractional or non-numeric value is turned into an
			// int.
			return global::haxe.lang.Runtime.toInt(v1);
		}
		
	}
}
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Factory function whose Delegate pairs the cached Fun_3 and Fun_2 instances as the two
	/// converters handed to a new DispatchingDictionary.
	/// </summary>
	public class ProductSaleType_new_711__Fun_1 : haxe.lang.Function {
		
		public static ProductSaleType_new_711__Fun_1 __hx_current;
		
		public ProductSaleType_new_711__Fun_1() : base(1, 0) {
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Picks the argument slot the same way as Fun_2: the float slot is used only when the
			// dynamic slot holds the runtime's undefined marker.
			object v = ((object) (__fn_dyn1 ) == ((object) (global::haxe.lang.Runtime.undefined) ) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
			return this.Delegate(v);
		}
		
		
		/// <summary>
		/// Wraps a raw object as a dictionary from string to int that accepts change dispatches.
		/// Keys pass through unchanged and values go through toInt.
		/// </summary>
		public  global::lanvetor.DispatchingDictionary< string, int, global::System.Nullable< int > > Delegate(object v) {
			{
				// This local ends up holding the shared Fun_3 instance, whether it was found in
				// __hx_current or just created.
				ProductSaleType_new_711__Fun_3 new_697__hx_local_8 = default(ProductSaleType_new_711__Fun_3);
				// Each converter is created once and cached in its static __hx_current, so every
				// later call reuses the same instance.
				if ((lanvetor.rambo.defData.ProductSaleType_new_711__Fun_3.__hx_current != null)) {
					new_697__hx_local_8 = ((lanvetor.rambo.defData.ProductSaleType_new_711__Fun_3) (lanvetor.rambo.defData.ProductSaleType_new_711__Fun_3.__hx_current) );
				}
				else {
					// The chained assignment stores the new instance for later calls and also
					// keeps it in the local for this one.
					lanvetor.rambo.defData.ProductSaleType_new_711__Fun_3.__hx_current = (new_697__hx_local_8 = new lanvetor.rambo.defData.ProductSaleType_new_711__Fun_3());
				}
				
				// Fun_3.Delegate is wrapped as a Func, so the dictionary receives a plain delegate
				// rather than the function object.
				System.Func<string, string> new_698__hx_local_9 = new System.Func<string, string>(new_697__hx_local_8.Delegate);
				ProductSaleType_new_711__Fun_2 new_698__hx_local_10 = default(ProductSaleType_new_711__Fun_2);
				// Fun_2 is fetched or created with the same cache-then-create step as Fun_3.
				if ((lanvetor.rambo.defData.ProductSaleType_new_711__Fun_2.__hx_current != null)) {
					new_698__hx_local_10 = ((lanvetor.rambo.defData.ProductSaleType_new_711__Fun_2) (lanvetor.rambo.defData.ProductSaleType_new_711__Fun_2.__hx_current) );
				}
				else {
					lanvetor.rambo.defData.ProductSaleType_new_711__Fun_2.__hx_current = (new_698__hx_local_10 = new lanvetor.rambo.defData.ProductSaleType_new_711__Fun_2());
				}
				
				// A new DispatchingDictionary is created on every call, while the two converter
				// instances are shared across calls; the raw object v goes in as the last
				// argument.
				return new global::lanvetor.DispatchingDictionary< string, int, global::System.Nullable< int > >(new_698__hx_local_9, new System.Func<object, int>(new_698__hx_local_10.Delegate), v);
			}
		}
		
	}
}
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Identity converter for string keys: all coercion of the key happens in __hx_invoke1_o before
	/// Delegate is reached.
	/// </summary>
	public class ProductSaleType_new_711__Fun_0 : haxe.lang.Function {
		
		public static ProductSaleType_new_711__Fun_0 __hx_current;
		
		public ProductSaleType_new_711__Fun_0() : base(1, 0) {
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// A key that arrives through the float slot is turned into its string form, so numeric
			// keys still become string keys.
			string k2 = ( ((object) (__fn_dyn1 ) == ((object) (global::haxe.lang.Runtime.undefined) )) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
			return this.Delegate(k2);
		}
		
		
		/// <summary>
		/// Returns the same reference, so a null key passes through as null.
		/// </summary>
		public  string Delegate(string k2) {
			return k2;
		}
		
	}
}
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Value-to-string converter, reached either directly through Delegate or through the runtime's
	/// one-argument invoke path.
	/// </summary>
	public class ProductSaleType_new_711__Fun : haxe.lang.Function {
		
		public static ProductSaleType_new_711__Fun __hx_current;
		
		public ProductSaleType_new_711__Fun() : base(1, 0) {
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The float slot is used only when the dynamic slot is the undefined marker, so a
			// number passed as a double still reaches Delegate boxed.
			object v2 = ((object) (__fn_dyn1 ) == ((object) (global::haxe.lang.Runtime.undefined) ) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
			return this.Delegate(v2);
		}
		
		
		/// <summary>
		/// Converts any value to its string form. Numbers come out as their text rather than
		/// failing a cast.
		/// </summary>
		public  string Delegate(object v2) {
			return ((string) (global::haxe.lang.Runtime.toString(v2)) );
		}
		
	}
}
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Holds an icon string, a reward definition and a whole-number usdPrice, all read from one
	/// config object.
	/// </summary>
	public class ProductValueDef {
		
		/// <summary>
		/// Unlike the optional fields elsewhere in this file, none of these three fields is guarded
		/// by hasField.
		/// </summary>
		public ProductValueDef(object value) {
			unchecked {
				this._icon = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true))) );
				this._reward = new global::lanvetor.rambo.defData.ProductValueRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
				// getField_f reads the price as a double and toInt cuts it to an int, so a config
				// price of 4.99 is stored as 4.
				this._usdPrice = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "usdPrice", 698045539, true));
			}
		}
		
		
		protected   string _get_icon() {
			unchecked {
				return this._icon;
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.ProductValueRewardDef _get_reward() {
			unchecked {
				return this._reward;
			}
		}
		
		
		protected   int _get_usdPrice() {
			unchecked {
				return this._usdPrice;
			}
		}
		
		
		public string icon {
			get {
				return this._get_icon();
			}
		}
		
		
		public global::lanvetor.rambo.defData.ProductValueRewardDef reward {
			get {
				return this._get_reward();
			}
		}
		
		
		public int usdPrice {
			get {
				return this._get_usdPrice();
			}
		}
		
		
		protected string _icon;
		
		protected global::lanvetor.rambo.defData.ProductValueRewardDef _reward;
		
		protected int _usdPrice;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Groups the two optional reward parts of a product, and each part parses its own sub-object.
	/// </summary>
	public class ProductValueRewardDef {
		
		public ProductValueRewardDef(object value) {
			unchecked {
				// Both reward parts are optional, so a product may have only instant rewards, only
				// a subscription, both, or neither. An absent part leaves its property null.
				if (global::haxe.root.Reflect.hasField(value, "instant")) {
					// The raw instant sub-object is passed on, and ProductValueRewardDef_instant
					// reads resources from it without a hasField check.
					this._instant = new global::lanvetor.rambo.defData.ProductValueRewardDef_instant(global::haxe.lang.Runtime.getField(value, "instant", 228251361, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "subscription")) {
					// ProductValueRewardDef_subscription reads period and subscriptionLink from
					// this sub-object without guards.
					this._subscription = new global::lanvetor.rambo.defData.ProductValueRewardDef_subscription(global::haxe.lang.Runtime.getField(value, "subscription", 906034973, true));
				}
				
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.ProductValueRewardDef_instant _get_instant() {
			unchecked {
				return this._instant;
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.ProductValueRewardDef_subscription _get_subscription() {
			unchecked {
				return this._subscription;
			}
		}
		
		
		public global::lanvetor.rambo.defData.ProductValueRewardDef_instant instant {
			get {
				return this._get_instant();
			}
		}
		
		
		public global::lanvetor.rambo.defData.ProductValueRewardDef_subscription subscription {
			get {
				return this._get_subscription();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ProductValueRewardDef_instant _instant;
		
		protected global::lanvetor.rambo.defData.ProductValueRewardDef_subscription _subscription;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Turns an instant reward's two name-to-amount objects into Dictionary&lt;string, int&gt;
	/// maps, with one entry per field name.
	/// </summary>
	public class ProductValueRewardDef_instant {
		
		public ProductValueRewardDef_instant(object value) {
			unchecked {
				// When bonus is absent its property stays null, not an empty dictionary. Resources
				// is read unconditionally, so that field is required.
				if (global::haxe.root.Reflect.hasField(value, "bonus")) {
					object value1 = ((object) (global::haxe.lang.Runtime.getField(value, "bonus", 922183327, true)) );
					global::System.Collections.Generic.Dictionary< string, int > _g = new global::System.Collections.Generic.Dictionary< string, int >();
					int _g1 = 0;
					// Reflect.fields lists the object's field names, and each name becomes one key
					// whose value passes through toInt; for example {gold: 100} gives gold -> 100.
					global::haxe.root.Array< object > _g2 = global::haxe.root.Reflect.fields(value1);
					while (( _g1 < _g2.length )) {
						string k = global::haxe.lang.Runtime.toString(_g2[_g1]);
						 ++ _g1;
						// Assigning through the indexer means a repeated key overwrites the
						// earlier value instead of throwing.
						_g[global::haxe.lang.Runtime.toString(k)] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value1, k));
					}
					
					this._bonus = _g;
				}
				
				// An object with no fields gives an empty resources dictionary, not null.
				object value2 = ((object) (global::haxe.lang.Runtime.getField(value, "resources", 967890917, true)) );
				global::System.Collections.Generic.Dictionary< string, int > _g3 = new global::System.Collections.Generic.Dictionary< string, int >();
				int _g4 = 0;
				global::haxe.root.Array< object > _g5 = global::haxe.root.Reflect.fields(value2);
				while (( _g4 < _g5.length )) {
					string k1 = global::haxe.lang.Runtime.toString(_g5[_g4]);
					 ++ _g4;
					_g3[global::haxe.lang.Runtime.toString(k1)] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value2, k1));
				}
				
				this._resources = _g3;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< string, int > _get_bonus() {
			unchecked {
				return this._bonus;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< string, int > _get_resources() {
			unchecked {
				return this._resources;
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< string, int > bonus {
			get {
				return this._get_bonus();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< string, int > resources {
			get {
				return this._get_resources();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary< string, int > _bonus;
		
		protected global::System.Collections.Generic.Dictionary< string, int > _resources;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Holds a subscription's period string, an optional trial period string and the link
	/// definition built by SubscriptionLinkDef.
	/// </summary>
	public class ProductValueRewardDef_subscription {
		
		public ProductValueRewardDef_subscription(object value) {
			unchecked {
				// When no trial is configured, freeTrialPeriod stays null. Period and
				// subscriptionLink are required fields.
				if (global::haxe.root.Reflect.hasField(value, "freeTrialPeriod")) {
					// The trial period is kept as the string given; nothing here parses or
					// validates its format.
					this._freeTrialPeriod = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "freeTrialPeriod", 418143019, true))) );
				}
				
				this._period = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "period", 991650049, true))) );
				// The link sub-object is passed as is to SubscriptionLinkDef, which does its own
				// field reads.
				this._subscriptionLink = new global::lanvetor.rambo.defData.SubscriptionLinkDef(global::haxe.lang.Runtime.getField(value, "subscriptionLink", 1226282423, true));
			}
		}
		
		
		protected   string _get_freeTrialPeriod() {
			unchecked {
				return this._freeTrialPeriod;
			}
		}
		
		
		protected   string _get_period() {
			unchecked {
				return this._period;
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.SubscriptionLinkDef _get_subscriptionLink() {
			unchecked {
				return this._subscriptionLink;
			}
		}
		
		
		public string freeTrialPeriod {
			get {
				return this._get_freeTrialPeriod();
			}
		}
		
		
		public string period {
			get {
				return this._get_period();
			}
		}
		
		
		public global::lanvetor.rambo.defData.SubscriptionLinkDef subscriptionLink {
			get {
				return this._get_subscriptionLink();
			}
		}
		
		
		protected string _freeTrialPeriod;
		
		protected string _period;
		
		protected global::lanvetor.rambo.defData.SubscriptionLinkDef _subscriptionLink;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Holds two int arrays, fuseRange and slotLevelRange, each copied from its own config array.
	/// </summary>
	public class RadiusSkillDef {
		
		public RadiusSkillDef(object value) {
			unchecked {
				// Both ranges are copied element by element into fresh int arrays, so they do not
				// share storage with the source array. No length or ordering is checked; a
				// two-element [min, max] pair is not enforced.
				global::haxe.root.Array< object > _g = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "fuseRange", 934993500, true)) );
				int length = _g.length;
				this._fuseRange = new int[length];
				// The array is filled from the last index down to zero. An empty source array
				// gives an empty array, not null.
				while (( length-- > 0 )) {
					// Worked example: a source [3, 7] gives length 2; the loop sets index 1 to 7,
					// then index 0 to 3, and stops once length reaches 0.
					this._fuseRange[length] = global::haxe.lang.Runtime.toInt(_g[length]);
				}
				
				// slotLevelRange is copied the same way but independently of fuseRange, so the two
				// arrays may differ in length.
				global::haxe.root.Array< object > _g1 = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "slotLevelRange", 38079799, true)) );
				int length1 = _g1.length;
				this._slotLevelRange = new int[length1];
				while (( length1-- > 0 )) {
					this._slotLevelRange[length1] = global::haxe.lang.Runtime.toInt(_g1[length1]);
				}
				
			}
		}
		
		
		protected   int[] _get_fuseRange() {
			unchecked {
				return this._fuseRange;
			}
		}
		
		
		protected   int[] _get_slotLevelRange() {
			unchecked {
				return this._slotLevelRange;
			}
		}
		
		
		public int[] slotLevelRange {
			get {
				return this._get_slotLevelRange();
			}
		}
		
		
		public int[] fuseRange {
			get {
				return this._get_fuseRange();
			}
		}
		
		
		protected int[] _fuseRange;
		
		protected int[] _slotLevelRange;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Pairs a whole-number amount with a fractional randomSpread, and both are read without a
	/// hasField check.
	/// </summary>
	public class RandomSpreadResources_value {
		
		public RandomSpreadResources_value(object value) {
			unchecked {
				// A fractional amount is truncated by toInt, while randomSpread keeps its
				// fraction.
				this._amount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true));
				this._randomSpread = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "randomSpread", 461126870, true));
			}
		}
		
		
		protected   int _get_amount() {
			unchecked {
				return this._amount;
			}
		}
		
		
		protected   double _get_randomSpread() {
			unchecked {
				return this._randomSpread;
			}
		}
		
		
		public int amount {
			get {
				return this._get_amount();
			}
		}
		
		
		public double randomSpread {
			get {
				return this._get_randomSpread();
			}
		}
		
		
		protected int _amount;
		
		protected double _randomSpread;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Adds an actionId string to the fields that RangeSkillDef already reads.
	/// </summary>
	public class RangeActionArmorSkillDef : global::lanvetor.rambo.defData.RangeSkillDef {
		
		/// <summary>
		/// The base constructor runs first, so defId and the MultiplierSkillDef fields are already
		/// set when actionId is read.
		/// </summary>
		public RangeActionArmorSkillDef(object value) : base(value) {
			unchecked {
				this._actionId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "actionId", 1628788017, true))) );
			}
		}
		
		
		protected   string _get_actionId() {
			unchecked {
				return this._actionId;
			}
		}
		
		
		public string actionId {
			get {
				return this._get_actionId();
			}
		}
		
		
		protected string _actionId;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// A map item definition with an integer range, maxRange and minRange, whose levels are built
	/// through the factory.
	/// </summary>
	public class RangeBoundedMapItemDef : global::lanvetor.rambo.defData.MapItemDef {
		
		public RangeBoundedMapItemDef(object value) : base(value) {
			unchecked {
				// No check is made that minRange is less than or equal to maxRange, so the two
				// values are stored as given.
				this._maxRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "maxRange", 238876793, true));
				// Both bounds pass through toInt, so a fractional 2.5 is stored as 2.
				this._minRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "minRange", 1532433099, true));
			}
		}
		
		
		/// <summary>
		/// Each level is built through ChildClassFactory by type name instead of a direct
		/// constructor, so a subtype registered for that name can stand in.
		/// </summary>
		protected override   global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			unchecked {
				// The raw levels value is cast to a haxe Array, so a non-array input throws
				// InvalidCastException.
				global::haxe.root.Array< object > _g = ((global::haxe.root.Array<object>) (value) );
				int length = _g.length;
				// The result array has the same length as the source, and every slot is filled
				// before it is returned; an empty source gives an empty array.
				global::lanvetor.rambo.defData.MapItemLevelDef[] res = new lanvetor.rambo.defData.MapItemLevelDef[length];
				// Filling runs from the last index down, so the factory is called for the elements
				// in reverse order.
				while (( length-- > 0 )) {
					// The factory result is cast directly; if the type built for that name is not
					// a MapItemLevelDef, the cast throws an InvalidCastException.
					res[length] = ((global::lanvetor.rambo.defData.MapItemLevelDef) (global::lanvetor.ChildClassFactory.create< object >("lanvetor.rambo.defData.MapItemLevelDef", _g[length])) );
				}
				
				return res;
			}
		}
		
		
		protected   int _get_maxRange() {
			unchecked {
				return this._maxRange;
			}
		}
		
		
		protected   int _get_minRange() {
			unchecked {
				return this._minRange;
			}
		}
		
		
		public int maxRange {
			get {
				return this._get_maxRange();
			}
		}
		
		
		public int minRange {
			get {
				return this._get_minRange();
			}
		}
		
		
		protected int _maxRange;
		
		protected int _minRange;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Adds to RangeSkillDef a stat name, an affectTemporary flag, an optional global flag and an
	/// optional fuseRadius table.
	/// </summary>
	public class RangeBuildingBoostSkillDef : global::lanvetor.rambo.defData.RangeSkillDef {
		
		public RangeBuildingBoostSkillDef(object value) : base(value) {
			unchecked {
				this._affectTemporary = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "affectTemporary", 825816508, true));
				// A null global means the field was absent, which is distinct from an explicit
				// false. affectTemporary has no such distinction, because a plain bool defaults to
				// false.
				if (global::haxe.root.Reflect.hasField(value, "global")) {
					this._global = ((global::System.Nullable< bool >) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "global", 665989475, true))) );
				}
				
				// stat is read unguarded and kept as the raw string.
				this._stat = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stat", 1281090516, true))) );
				// The boost's radius by the hero's fusion counter, as the client measures the buildings
				// in reach; absent, it stays null.
				if (global::haxe.root.Reflect.hasField(value, "fuseRadius")) {
					// DataConvert.array converts each element with toInt, so the radius table
					// holds ints even when the config lists doubles.
					this._fuseRadius = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "fuseRadius", 86844115, true), (v) => global::haxe.lang.Runtime.toInt(v));
				}
				
			}
		}
		
		
		protected   bool _get_affectTemporary() {
			unchecked {
				return this._affectTemporary;
			}
		}
		
		
		protected   global::System.Nullable< bool > _get_global() {
			unchecked {
				return this._global;
			}
		}
		
		
		protected   string _get_stat() {
			unchecked {
				return this._stat;
			}
		}
		
		
		protected   int[] _get_fuseRadius() {
			unchecked {
				return this._fuseRadius;
			}
		}
		
		
		public bool affectTemporary {
			get {
				return this._get_affectTemporary();
			}
		}
		
		
		/// <summary>
		/// The @ prefix is needed because global is a C# contextual keyword; callers still reach
		/// the property as .global.
		/// </summary>
		public global::System.Nullable< bool > @global {
			get {
				return this._get_global();
			}
		}
		
		
		public int[] fuseRadius {
			get {
				return this._get_fuseRadius();
			}
		}
		
		
		public string stat {
			get {
				return this._get_stat();
			}
		}
		
		
		protected bool _affectTemporary;
		
		protected global::System.Nullable< bool > _global;
		
		protected string _stat;
		
		protected int[] _fuseRadius;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Base for the three range skills in this file, and it adds only the optional defId on top of
	/// MultiplierSkillDef.
	/// </summary>
	public class RangeSkillDef : global::lanvetor.rambo.defData.MultiplierSkillDef {
		
		public RangeSkillDef(object value) : base(value) {
			unchecked {
				// defId is optional, and when it is absent the property stays null. Fields
				// required by the base type are read first by the base constructor.
				if (global::haxe.root.Reflect.hasField(value, "defId")) {
					this._defId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))) );
				}
				
			}
		}
		
		
		protected   string _get_defId() {
			unchecked {
				return this._defId;
			}
		}
		
		
		public string defId {
			get {
				return this._get_defId();
			}
		}
		
		
		protected string _defId;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Adds a unitId string, which is read unguarded after the base constructor has run.
	/// </summary>
	public class RangeUnitArmorSkillDef : global::lanvetor.rambo.defData.RangeSkillDef {
		
		public RangeUnitArmorSkillDef(object value) : base(value) {
			unchecked {
				this._unitId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unitId", 1670689663, true))) );
			}
		}
		
		
		protected   string _get_unitId() {
			unchecked {
				return this._unitId;
			}
		}
		
		
		public string unitId {
			get {
				return this._get_unitId();
			}
		}
		
		
		protected string _unitId;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Gathers rare hero settings from one config object: two coefficient groups, a weighted skill
	/// table, two cost maps, a cost array and a single fuse cost.
	/// </summary>
	public class RareHeroesSettings {
		
		public RareHeroesSettings(object value) {
			unchecked {
				// The coefficient sub-object is handed whole to its own class; every field in this
				// constructor is read without a hasField check.
				this._donorSacrificeCoefs = new global::lanvetor.rambo.defData.RareHeroesSettings_donorSacrificeCoefs(global::haxe.lang.Runtime.getField(value, "donorSacrificeCoefs", 2116101467, true));
				// hqLevelWeights keeps the order of the source array. The weights are not
				// normalized, and their sum can be any value, including zero.
				global::haxe.root.Array< object > _g = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "hqLevelWeights", 1998451584, true)) );
				int length = _g.length;
				// res has the same length as the source, so an empty weights array gives an empty
				// table.
				global::lanvetor.rambo.defData.RareSkillWeight[] res = new lanvetor.rambo.defData.RareSkillWeight[length];
				while (( length-- > 0 )) {
					// Each element becomes its own RareSkillWeight, which reads skillId, weight
					// and an optional restriction.
					res[length] = new global::lanvetor.rambo.defData.RareSkillWeight(_g[length]);
				}
				
				this._hqLevelWeights = res;
				this._rareHeroCoefs = new global::lanvetor.rambo.defData.RareHeroesSettings_rareHeroCoefs(global::haxe.lang.Runtime.getField(value, "rareHeroCoefs", 1646952938, true));
				// An object with no fields gives an empty rareHeroCost map, not null.
				object value1 = ((object) (global::haxe.lang.Runtime.getField(value, "rareHeroCost", 517777065, true)) );
				global::System.Collections.Generic.Dictionary< string, int > _g1 = new global::System.Collections.Generic.Dictionary< string, int >();
				int _g2 = 0;
				global::haxe.root.Array< object > _g3 = global::haxe.root.Reflect.fields(value1);
				while (( _g2 < _g3.length )) {
					string k = global::haxe.lang.Runtime.toString(_g3[_g2]);
					 ++ _g2;
					// The cost maps are keyed by the config's own string keys. A key that appears
					// more than once keeps the last value read.
					_g1[global::haxe.lang.Runtime.toString(k)] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value1, k));
				}
				
				this._rareHeroCost = _g1;
				global::haxe.root.Array< object > _g4 = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "rareSkillChangeCosts", 246004007, true)) );
				int length1 = _g4.length;
				// rareSkillChangeCosts keeps the source order while being filled from the last
				// index down; for [10, 20, 40], index 2 gets 40 first.
				this._rareSkillChangeCosts = new int[length1];
				while (( length1-- > 0 )) {
					this._rareSkillChangeCosts[length1] = global::haxe.lang.Runtime.toInt(_g4[length1]);
				}
				
				// rareSkillCost is built the same way as rareHeroCost, but as an independent
				// dictionary.
				object value2 = ((object) (global::haxe.lang.Runtime.getField(value, "rareSkillCost", 516257532, true)) );
				global::System.Collections.Generic.Dictionary< string, int > _g5 = new global::System.Collections.Generic.Dictionary< string, int >();
				int _g6 = 0;
				global::haxe.root.Array< object > _g7 = global::haxe.root.Reflect.fields(value2);
				while (( _g6 < _g7.length )) {
					string k1 = global::haxe.lang.Runtime.toString(_g7[_g6]);
					 ++ _g6;
					_g5[global::haxe.lang.Runtime.toString(k1)] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value2, k1));
				}
				
				this._rareSkillCost = _g5;
				// The single fuse cost goes through getField_f and toInt, so a fractional value is
				// cut to a whole number.
				this._rareSkillFuseCost = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "rareSkillFuseCost", 1969617597, true));
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.RareHeroesSettings_donorSacrificeCoefs _get_donorSacrificeCoefs() {
			unchecked {
				return this._donorSacrificeCoefs;
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.RareSkillWeight[] _get_hqLevelWeights() {
			unchecked {
				return this._hqLevelWeights;
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.RareHeroesSettings_rareHeroCoefs _get_rareHeroCoefs() {
			unchecked {
				return this._rareHeroCoefs;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< string, int > _get_rareHeroCost() {
			unchecked {
				return this._rareHeroCost;
			}
		}
		
		
		protected   int[] _get_rareSkillChangeCosts() {
			unchecked {
				return this._rareSkillChangeCosts;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< string, int > _get_rareSkillCost() {
			unchecked {
				return this._rareSkillCost;
			}
		}
		
		
		protected   int _get_rareSkillFuseCost() {
			unchecked {
				return this._rareSkillFuseCost;
			}
		}
		
		
		public global::lanvetor.rambo.defData.RareHeroesSettings_donorSacrificeCoefs donorSacrificeCoefs {
			get {
				return this._get_donorSacrificeCoefs();
			}
		}
		
		
		public global::lanvetor.rambo.defData.RareSkillWeight[] hqLevelWeights {
			get {
				return this._get_hqLevelWeights();
			}
		}
		
		
		public global::lanvetor.rambo.defData.RareHeroesSettings_rareHeroCoefs rareHeroCoefs {
			get {
				return this._get_rareHeroCoefs();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< string, int > rareHeroCost {
			get {
				return this._get_rareHeroCost();
			}
		}
		
		
		public int[] rareSkillChangeCosts {
			get {
				return this._get_rareSkillChangeCosts();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< string, int > rareSkillCost {
			get {
				return this._get_rareSkillCost();
			}
		}
		
		
		public int rareSkillFuseCost {
			get {
				return this._get_rareSkillFuseCost();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.RareHeroesSettings_donorSacrificeCoefs _donorSacrificeCoefs;
		
		protected global::lanvetor.rambo.defData.RareSkillWeight[] _hqLevelWeights;
		
		protected global::lanvetor.rambo.defData.RareHeroesSettings_rareHeroCoefs _rareHeroCoefs;
		
		protected global::System.Collections.Generic.Dictionary< string, int > _rareHeroCost;
		
		protected int[] _rareSkillChangeCosts;
		
		protected global::System.Collections.Generic.Dictionary< string, int > _rareSkillCost;
		
		protected int _rareSkillFuseCost;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Three double coefficients, read unguarded and kept with their fractions, with no range
	/// check; nothing here applies them.
	/// </summary>
	public class RareHeroesSettings_donorSacrificeCoefs {
		
		public RareHeroesSettings_donorSacrificeCoefs(object value) {
			unchecked {
				this._expCoef = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "expCoef", 206175562, true));
				this._expertiseCoef = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "expertiseCoef", 1294483262, true));
				this._fuseCoef = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "fuseCoef", 445231694, true));
			}
		}
		
		
		protected   double _get_expCoef() {
			unchecked {
				return this._expCoef;
			}
		}
		
		
		protected   double _get_expertiseCoef() {
			unchecked {
				return this._expertiseCoef;
			}
		}
		
		
		protected   double _get_fuseCoef() {
			unchecked {
				return this._fuseCoef;
			}
		}
		
		
		public double expCoef {
			get {
				return this._get_expCoef();
			}
		}
		
		
		public double expertiseCoef {
			get {
				return this._get_expertiseCoef();
			}
		}
		
		
		public double fuseCoef {
			get {
				return this._get_fuseCoef();
			}
		}
		
		
		protected double _expCoef;
		
		protected double _expertiseCoef;
		
		protected double _fuseCoef;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// fuseCoef has the same name as the donor coefficient but is read from this separate
	/// sub-object, so the two values can differ.
	/// </summary>
	public class RareHeroesSettings_rareHeroCoefs {
		
		public RareHeroesSettings_rareHeroCoefs(object value) {
			unchecked {
				this._boostCoef = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "boostCoef", 121361104, true));
				this._fuseCoef = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "fuseCoef", 445231694, true));
			}
		}
		
		
		protected   double _get_boostCoef() {
			unchecked {
				return this._boostCoef;
			}
		}
		
		
		protected   double _get_fuseCoef() {
			unchecked {
				return this._fuseCoef;
			}
		}
		
		
		public double boostCoef {
			get {
				return this._get_boostCoef();
			}
		}
		
		
		public double fuseCoef {
			get {
				return this._get_fuseCoef();
			}
		}
		
		
		protected double _boostCoef;
		
		protected double _fuseCoef;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// One entry of hqLevelWeights: a skillId, an int weight and an optional restriction.
	/// </summary>
	public class RareSkillWeight {
		
		public RareSkillWeight(object value) {
			unchecked {
				// When no restriction is configured, the property is null. The restriction is
				// built through the factory so that any registered subtype can be used.
				if (global::haxe.root.Reflect.hasField(value, "restriction")) {
					// The factory result is cast to RestrictionsDef, so a type built for that name
					// that is not a RestrictionsDef throws InvalidCastException.
					this._restriction = ((global::lanvetor.rambo.defData.RestrictionsDef) (global::lanvetor.ChildClassFactory.create< object >("lanvetor.rambo.defData.RestrictionsDef", global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true))) );
				}
				
				// skillId is read unguarded and kept as a string.
				this._skillId = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "skillId", 857480140, true))) );
				// The weight is truncated to an int, so for example 2.9 becomes 2.
				this._weight = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "weight", 27685240, true));
			}
		}
		
		
		protected   global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			unchecked {
				return this._restriction;
			}
		}
		
		
		protected   string _get_skillId() {
			unchecked {
				return this._skillId;
			}
		}
		
		
		protected   int _get_weight() {
			unchecked {
				return this._weight;
			}
		}
		
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._get_restriction();
			}
		}
		
		
		public string skillId {
			get {
				return this._get_skillId();
			}
		}
		
		
		public int weight {
			get {
				return this._get_weight();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		
		protected string _skillId;
		
		protected int _weight;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Holds five tables, each mapping an int parsed from a field name to an int value.
	/// </summary>
	public class RatingRewardsDef {
		
		public RatingRewardsDef(object value) {
			unchecked {
				// The five reward tables below (mine, npc, pvp, revenge, story) are built the same
				// way. Each table is required: if the field is absent, the Reflect.fields call
				// gets no object to read.
				object value1 = ((object) (global::haxe.lang.Runtime.getField(value, "mine", 1214008979, true)) );
				global::System.Collections.Generic.Dictionary< int, int > _g = new global::System.Collections.Generic.Dictionary< int, int >();
				int _g1 = 0;
				global::haxe.root.Array< object > _g2 = global::haxe.root.Reflect.fields(value1);
				while (( _g1 < _g2.length )) {
					string k = global::haxe.lang.Runtime.toString(_g2[_g1]);
					 ++ _g1;
					// Field names are numeric strings parsed with Std.parseInt and then converted
					// with toInt. For example, a key "10" with value 250 gives entry 10 -> 250.
					// Two names that parse to the same number, such as "5" and "05", collapse to
					// one entry, and the one read last wins.
					_g[global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k))] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value1, k));
				}
				
				this._mine = _g;
				// Each table starts from its own empty Dictionary, so the same key may appear in
				// all five with different values.
				object value2 = ((object) (global::haxe.lang.Runtime.getField(value, "npc", 5495265, true)) );
				global::System.Collections.Generic.Dictionary< int, int > _g3 = new global::System.Collections.Generic.Dictionary< int, int >();
				int _g4 = 0;
				global::haxe.root.Array< object > _g5 = global::haxe.root.Reflect.fields(value2);
				while (( _g4 < _g5.length )) {
					string k1 = global::haxe.lang.Runtime.toString(_g5[_g4]);
					 ++ _g4;
					_g3[global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1))] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value2, k1));
				}
				
				this._npc = _g3;
				object value3 = ((object) (global::haxe.lang.Runtime.getField(value, "pvp", 5596074, true)) );
				global::System.Collections.Generic.Dictionary< int, int > _g6 = new global::System.Collections.Generic.Dictionary< int, int >();
				int _g7 = 0;
				global::haxe.root.Array< object > _g8 = global::haxe.root.Reflect.fields(value3);
				while (( _g7 < _g8.length )) {
					string k2 = global::haxe.lang.Runtime.toString(_g8[_g7]);
					 ++ _g7;
					_g6[global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k2))] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value3, k2));
				}
				
				this._pvp = _g6;
				object value4 = ((object) (global::haxe.lang.Runtime.getField(value, "revenge", 452535722, true)) );
				global::System.Collections.Generic.Dictionary< int, int > _g9 = new global::System.Collections.Generic.Dictionary< int, int >();
				int _g10 = 0;
				global::haxe.root.Array< object > _g11 = global::haxe.root.Reflect.fields(value4);
				while (( _g10 < _g11.length )) {
					string k3 = global::haxe.lang.Runtime.toString(_g11[_g10]);
					 ++ _g10;
					_g9[global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k3))] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value4, k3));
				}
				
				this._revenge = _g9;
				object value5 = ((object) (global::haxe.lang.Runtime.getField(value, "story", 68555765, true)) );
				global::System.Collections.Generic.Dictionary< int, int > _g12 = new global::System.Collections.Generic.Dictionary< int, int >();
				int _g13 = 0;
				global::haxe.root.Array< object > _g14 = global::haxe.root.Reflect.fields(value5);
				while (( _g13 < _g14.length )) {
					string k4 = global::haxe.lang.Runtime.toString(_g14[_g13]);
					 ++ _g13;
					_g12[global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k4))] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value5, k4));
				}
				
				this._story = _g12;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< int, int > _get_mine() {
			unchecked {
				return this._mine;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< int, int > _get_npc() {
			unchecked {
				return this._npc;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< int, int > _get_pvp() {
			unchecked {
				return this._pvp;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< int, int > _get_revenge() {
			unchecked {
				return this._revenge;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< int, int > _get_story() {
			unchecked {
				return this._story;
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< int, int > story {
			get {
				return this._get_story();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< int, int > revenge {
			get {
				return this._get_revenge();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< int, int > pvp {
			get {
				return this._get_pvp();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< int, int > npc {
			get {
				return this._get_npc();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< int, int > mine {
			get {
				return this._get_mine();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary< int, int > _mine;
		
		protected global::System.Collections.Generic.Dictionary< int, int > _npc;
		
		protected global::System.Collections.Generic.Dictionary< int, int > _pvp;
		
		protected global::System.Collections.Generic.Dictionary< int, int > _revenge;
		
		protected global::System.Collections.Generic.Dictionary< int, int > _story;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Holds an enabled flag and two doubles, offset and period, that are read from config and can
	/// be changed later through Dispatch, which raises one changed event per field.
	/// </summary>
	public class RegularStartType : global::lanvetor.rambo.gameData.IDispatcher {
		
		public RegularStartType(object value) {
			unchecked {
				// The constructor raises no change events, so handlers hear only about edits that
				// arrive through Dispatch.
				this._enabled = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "enabled", 2117141633, true));
				this._offset = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "offset", 1614780307, true));
				this._period = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "period", 991650049, true));
			}
		}
		
		
		protected   bool _get_enabled() {
			unchecked {
				return this._enabled;
			}
		}
		
		
		protected   double _get_offset() {
			unchecked {
				return this._offset;
			}
		}
		
		
		protected   double _get_period() {
			unchecked {
				return this._period;
			}
		}
		
		
		/// <summary>
		/// Consumes one segment from the top of the path stack. Returns true when this object
		/// applied the change, false when the segment names no field here.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack< string > path, object value) {
			unchecked {
				// Stack.Pop throws InvalidOperationException on an empty stack, so callers must
				// pass at least one segment.
				string _g = path.Pop();
				// A remaining segment means the change targets something nested under a scalar
				// field, which cannot hold children, so each known case throws instead of applying
				// it.
				bool _g1 = ( path.Count > 0 );
				// The segment is matched case-sensitively against exactly three names, so
				// "Enabled" falls to the default branch.
				switch (((string) (_g) )) {
					case "enabled":
					{
						if (( ! _g1 )) {
							// toBool does the conversion, so the dispatched value need not already
							// be a bool.
							this._enabled = ((bool) (global::haxe.lang.Runtime.toBool(value)) );
							// The event is raised only after the field is stored, so handlers that
							// read the property see the new value. Each set raises the event even
							// when the value is the same as before.
							if (( this.enabledChanged != default(global::System.Action< bool >) )) {
								this.enabledChanged((bool) (this._enabled) );
							}
							
						}
						else {
							throw new global::System.Exception(((string) (("Invalid change dispatch: " + "enabled")) ));
						}
						
						break;
					}
					
					
					case "offset":
					{
						if (( ! _g1 )) {
							// Offset is stored as a double as given, with no rounding and no range
							// check. A negative or zero value is kept unchanged.
							this._offset = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
							if (( this.offsetChanged != default(global::System.Action< double >) )) {
								this.offsetChanged((double) (this._offset) );
							}
							
						}
						else {
							throw new global::System.Exception(((string) (("Invalid change dispatch: " + "offset")) ));
						}
						
						break;
					}
					
					
					case "period":
					{
						if (( ! _g1 )) {
							// A dispatched 30 is stored as 30.0 and then passed to periodChanged.
							this._period = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
							if (( this.periodChanged != default(global::System.Action< double >) )) {
								this.periodChanged((double) (this._period) );
							}
							
						}
						else {
							throw new global::System.Exception(((string) (("Invalid change dispatch: " + "period")) ));
						}
						
						break;
					}
					
					
					default:
					{
						// The popped segment is pushed back before returning false, so the caller
						// sees the path unchanged and can offer it to another dispatcher.
						path.Push(((string) (_g) ));
						return false;
					}
					
				}
				
				// Reached only after one of the three cases has stored a value; the throw branches
				// never get here.
				return true;
			}
		}
		
		
		public double period {
			get {
				return this._get_period();
			}
		}
		
		
		public double offset {
			get {
				return this._get_offset();
			}
		}
		
		
		public bool enabled {
			get {
				return this._get_enabled();
			}
		}
		
		
		public event System.Action< bool > enabledChanged;
		
		public event System.Action< double > offsetChanged;
		
		public event System.Action< double > periodChanged;
		
		protected bool _enabled;
		
		protected double _offset;
		
		protected double _period;
		
		/// <summary>
		/// This field is never read or written by the code in this class.
		/// </summary>
		private static System.Collections.Generic.Dictionary< string, int > nf;
		
	}
}
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Holds only unlockDelay, which getField_f reads directly as a number.
	/// </summary>
	public class RentableDef {
		
		public RentableDef(object value) {
			unchecked {
				// unlockDelay is kept as a double, with no unit conversion and no range check.
				this._unlockDelay = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "unlockDelay", 397352479, true));
			}
		}
		
		
		protected   double _get_unlockDelay() {
			unchecked {
				return this._unlockDelay;
			}
		}
		
		
		public double unlockDelay {
			get {
				return this._get_unlockDelay();
			}
		}
		
		
		protected double _unlockDelay;
		
	}
}
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Extends UpgradeSaleCategoryDef with three string lists, actions, mines and units, and an
	/// optional instantOnly flag.
	/// </summary>
	public class ResearchSaleCategoryDef : global::lanvetor.rambo.defData.UpgradeSaleCategoryDef {
		
		public ResearchSaleCategoryDef(object value) : base(value) {
			unchecked {
				global::haxe.root.Array< object > _g = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "actions", 1731068925, true)) );
				int length = _g.length;
				this._actions = new string[length];
				while (( length-- > 0 )) {
					// Each element goes through toString, so a numeric id in the list is stored as
					// its string form.
					this._actions[length] = ((string) (global::haxe.lang.Runtime.toString(_g[length])) );
				}
				
				// A null instantOnly means the field was absent, which is distinct from an
				// explicit false. The actions, mines and units arrays are required fields.
				if (global::haxe.root.Reflect.hasField(value, "instantOnly")) {
					this._instantOnly = ((global::System.Nullable< bool >) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "instantOnly", 1685196013, true))) );
				}
				
				global::haxe.root.Array< object > _g1 = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "mines", 141062784, true)) );
				int length1 = _g1.length;
				this._mines = new string[length1];
				while (( length1-- > 0 )) {
					// mines is filled with the same reverse-index loop, which keeps the source
					// order.
					this._mines[length1] = ((string) (global::haxe.lang.Runtime.toString(_g1[length1])) );
				}
				
				global::haxe.root.Array< object > _g2 = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "units", 652700015, true)) );
				int length2 = _g2.length;
				this._units = new string[length2];
				while (( length2-- > 0 )) {
					this._units[length2] = ((string) (global::haxe.lang.Runtime.toString(_g2[length2])) );
				}
				
			}
		}
		
		
		protected   string[] _get_actions() {
			unchecked {
				return this._actions;
			}
		}
		
		
		protected   global::System.Nullable< bool > _get_instantOnly() {
			unchecked {
				return this._instantOnly;
			}
		}
		
		
		protected   string[] _get_mines() {
			unchecked {
				return this._mines;
			}
		}
		
		
		protected   string[] _get_units() {
			unchecked {
				return this._units;
			}
		}
		
		
		public string[] units {
			get {
				return this._get_units();
			}
		}
		
		
		public string[] mines {
			get {
				return this._get_mines();
			}
		}
		
		
		public global::System.Nullable< bool > instantOnly {
			get {
				return this._get_instantOnly();
			}
		}
		
		
		public string[] actions {
			get {
				return this._get_actions();
			}
		}
		
		
		protected string[] _actions;
		
		protected global::System.Nullable< bool > _instantOnly;
		
		protected string[] _mines;
		
		protected string[] _units;
		
	}
}


namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// A map item definition whose levels are built as ResGeneratorLevelDef.
	/// </summary>
	public class ResGeneratorDef : global::lanvetor.rambo.defData.MapItemDef {
		
		/// <summary>
		/// Adds no fields; this type differs from MapItemDef only through its _init_levels
		/// override.
		/// </summary>
		public ResGeneratorDef(object value) : base(value) {
		}
		
		
		/// <summary>
		/// The levels are built as ResGeneratorLevelDef and returned through the base-typed array.
		/// Array covariance lets that array be returned as MapItemLevelDef[], but storing any other
		/// MapItemLevelDef subtype into it would throw at runtime.
		/// </summary>
		protected override   global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			unchecked {
				global::haxe.root.Array< object > _g = ((global::haxe.root.Array<object>) (value) );
				int length = _g.length;
				global::lanvetor.rambo.defData.ResGeneratorLevelDef[] res = new lanvetor.rambo.defData.ResGeneratorLevelDef[length];
				while (( length-- > 0 )) {
					// The factory is asked for the ResGeneratorLevelDef name, and a result of any
					// other type throws InvalidCastException at this cast.
					res[length] = ((global::lanvetor.rambo.defData.ResGeneratorLevelDef) (global::lanvetor.ChildClassFactory.create< object >("lanvetor.rambo.defData.ResGeneratorLevelDef", _g[length])) );
				}
				
				return res;
			}
		}
		
		
	}
}
namespace lanvetor.rambo.defData {
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// A level that adds per-resource capacity and rate maps to MapItemLevelDef.
	/// </summary>
	public class ResGeneratorLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef {
		
		public ResGeneratorLevelDef(object value) : base(value) {
			unchecked {
				// capacity and rate are both required maps from string to int, with one entry per
				// field name in the config. A missing field gives Reflect.fields no object to
				// read.
				object value1 = ((object) (global::haxe.lang.Runtime.getField(value, "capacity", 1136329018, true)) );
				global::System.Collections.Generic.Dictionary< string, int > _g = new global::System.Collections.Generic.Dictionary< string, int >();
				int _g1 = 0;
				global::haxe.root.Array< object > _g2 = global::haxe.root.Reflect.fields(value1);
				while (( _g1 < _g2.length )) {
					string k = global::haxe.lang.Runtime.toString(_g2[_g1]);
					 ++ _g1;
					// For a capacity object {wood: 500} this loop adds wood -> 500; an object with
					// no fields gives an empty map.
					_g[global::haxe.lang.Runtime.toString(k)] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value1, k));
				}
				
				this._capacity = _g;
				object value2 = ((object) (global::haxe.lang.Runtime.getField(value, "rate", 1269060320, true)) );
				global::System.Collections.Generic.Dictionary< string, int > _g3 = new global::System.Collections.Generic.Dictionary< string, int >();
				int _g4 = 0;
				global::haxe.root.Array< object > _g5 = global::haxe.root.Reflect.fields(value2);
				while (( _g4 < _g5.length )) {
					string k1 = global::haxe.lang.Runtime.toString(_g5[_g4]);
					 ++ _g4;
					// rate is built in its own dictionary, so a key may appear in capacity without
					// appearing in rate, and the other way round.
					_g3[global::haxe.lang.Runtime.toString(k1)] = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(value2, k1));
				}
				
				this._rate = _g3;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< string, int > _get_capacity() {
			unchecked {
				return this._capacity;
			}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary< string, int > _get_rate() {
			unchecked {
				return this._rate;
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< string, int > capacity {
			get {
				return this._get_capacity();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary< string, int > rate {
			get {
				return this._get_rate();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary< string, int > _capacity;
		
		protected global::System.Collections.Generic.Dictionary< string, int > _rate;
		
	}
}
