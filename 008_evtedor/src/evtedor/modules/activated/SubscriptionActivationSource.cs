/*
 * Answers feature questions from the subscription records in storage.data.self.subscriptions,
 * reducing each subscription through SubscriptionsModule to the features it has active and their
 * tier values. The point queries (active ids, whether one feature is active, highest tier)
 * evaluate every subscription at the given time and combine the results. getFeatureHistory instead
 * rebuilds a timeline. Records are grouped by payment method and order id, closing records are
 * added for active runs that lapsed at their expiration time, and each flip of a feature's active
 * flag becomes an entry. Same-time on/off pairs are then cancelled by removeRedundantRecords. With
 * no subscriptions stored, the point queries give empty, false or 0, while the history gives null.
 */
using global::System;

namespace evtedor.modules.activated {
	public class SubscriptionActivationSource : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.activated.IActivationSource {
		
		public SubscriptionActivationSource(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SubscriptionActivationSource(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage definitions) {
			global::evtedor.modules.activated.SubscriptionActivationSource.__hx_ctor_rambo_modules_activated_SubscriptionActivationSource(this, storage, definitions);
		}
		
		
		protected static void __hx_ctor_rambo_modules_activated_SubscriptionActivationSource(global::evtedor.modules.activated.SubscriptionActivationSource __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage definitions) {
			__hx_this.defs = definitions;
			__hx_this.data = storage;
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.core.DataStorage data;
		
		/// <summary>
		/// The ids are the field names of each subscription's getActiveFeatures result, merged into
		/// one array by concatDistinctInPlace.
		/// </summary>
		public virtual global::haxe.root.Array getActiveFeaturesIds(double time) {
			object selfData = global::haxe.lang.Runtime.getField(this.data.data, "self", 1280347020, true);
			object subscriptions = (( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "subscriptions", 182336182, true) : null);
			if (( subscriptions != null )) {
				global::haxe.root.Array s = new global::haxe.root.Array(new object[]{});
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(subscriptions);
				int _g = 0;
				while (( _g < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(_g));
					 ++_g;
					global::haxe.root.ArrayExtentions.concatDistinctInPlace(s, global::haxe.root.Reflect.fields(global::evtedor.modules.SubscriptionsModule.getActiveFeatures(global::haxe.root.Reflect.@field(subscriptions, key), time)));
				}
				return s;
			}
			return new global::haxe.root.Array(new object[]{});
		}
		
		
		/// <summary>
		/// True as soon as any subscription lists featureId among its active features at time. The
		/// loop runs in a closure that receives subscriptions as its object argument.
		/// </summary>
		public virtual bool isFeatureActive(string featureId, double time) {
			object selfData = global::haxe.lang.Runtime.getField(this.data.data, "self", 1280347020, true);
			object subscriptions = (( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "subscriptions", 182336182, true) : null);
			if (( subscriptions != null )) {
				return global::haxe.lang.Runtime.toBool(((global::haxe.lang.Function) (new global::evtedor.modules.activated.SubscriptionActivationSource_isFeatureActive_33__Fun(time, featureId)) ).__hx_invoke1_o(((double) (0) ), subscriptions));
			}
			return false;
		}
		
		
		/// <summary>
		/// Returns null, not an empty array, when no subscriptions are stored.
		/// </summary>
		public virtual global::haxe.root.Array getFeatureHistory(string featureId) {
			global::evtedor.modules.activated.SubscriptionActivationSource _gthis = this;
			object selfData = global::haxe.lang.Runtime.getField(this.data.data, "self", 1280347020, true);
			object subscriptions = (( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "subscriptions", 182336182, true) : null);
			if (( subscriptions != null )) {
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(subscriptions);
				global::haxe.root.Array rhistory = new global::haxe.root.Array(new object[]{});
				int _g = 0;
				while (( _g < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(_g));
					 ++_g;
					object groups = new global::haxe.ds._StringMap.StringMapValueIterator(global::evtedor.modules.SubscriptionsModule.groupRecordsByPaymentMethodAndOrderID(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(subscriptions, key), "records", 821774530, true)) ), null));
					while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(groups, "hasNext", 407283053, ((object[]) (null) )))) {
						global::haxe.root.Array records = ((global::haxe.root.Array) (global::haxe.lang.Runtime.callField(groups, "next", 1224901875, ((object[]) (null) ))) );
						// addClosingRecords appends inactive copies at the end of the array, so
						// the sort that follows is needed to put them at their times before the
						// walk.
						_gthis.addClosingRecords(records);
						global::evtedor.modules.SubscriptionsModule.sortRecordsIsPlace(records);
						// An entry is emitted only when the active flag flips, with lastState
						// reset to false for each group. Leading inactive records therefore
						// produce nothing, and records without featureId are skipped without
						// changing lastState. Example: active, active, closing inactive yields two
						// entries, on and then off.
						bool lastState = false;
						{
							int _g1 = 0;
							while (( _g1 < records.length )) {
								object r = records.__get(_g1);
								 ++_g1;
								if (!(global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(r, "features", 316108029, true), featureId))) {
									continue;
								}
								if (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(r, "changeData", 481070010, true), "active", 373703110, true)) == lastState )) {
									continue;
								}
								lastState = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(r, "changeData", 481070010, true), "active", 373703110, true));
								object br = null;
								double f = global::evtedor.modules.SubscriptionsModule.getChangeUseTime(global::haxe.lang.Runtime.getField(r, "changeData", 481070010, true));
								bool active = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(r, "changeData", 481070010, true), "active", 373703110, true));
								object tier = global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(r, "features", 316108029, true), featureId);
								// Entry shape: active flag, tier as the feature's value in the
								// record, and time as getChangeUseTime of changeData.
								br = new global::haxe.lang.DynamicObject(new int[]{373703110, 1291633954}, new object[]{active, tier}, new int[]{1291635725}, new double[]{f});
								rhistory.push(br);
							}
						}
					}
				}
				// Entries from all subscriptions and groups are pooled before pruning, so an off
				// in one group can cancel an on at the same time and tier in another.
				_gthis.removeRedundantRecords(rhistory);
				return rhistory;
			}
			return null;
		}
		
		
		/// <summary>
		/// Removes pairs of entries that share a time and tier but have opposite active flags. The
		/// inner scan stops at the first different time, so it relies on the sort placing equal
		/// times next to each other. Tiers are compared after truncation to int.
		/// </summary>
		public virtual void removeRedundantRecords(global::haxe.root.Array history) {
			global::evtedor.modules.activated.ActivatedFeaturesModule.sortFeatureActivationHistory(history);
			int i = 0;
			while (( i < history.length )) {
				object end = null;
				int _g = ( i + 1 );
				int _g1 = history.length;
				while (( _g < _g1 )) {
					int j = _g++;
					if (( global::haxe.lang.Runtime.getField_f(history.__get(j), "time", 1291635725, true) != global::haxe.lang.Runtime.getField_f(history.__get(i), "time", 1291635725, true) )) {
						break;
					}
					if (( ((int) (global::haxe.lang.Runtime.getField_f(history.__get(j), "tier", 1291633954, true)) ) == ((int) (global::haxe.lang.Runtime.getField_f(history.__get(i), "tier", 1291633954, true)) ) )) {
						if (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(history.__get(j), "active", 373703110, true)) != global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(history.__get(i), "active", 373703110, true)) )) {
							end = j;
							break;
						}
					}
				}
				// The later index j is removed first so that index i still points at its entry. i
				// is not advanced because the next entry has moved into slot i. Example: [10 on
				// tier 1, 10 off tier 1, 20 on] leaves [20 on].
				if (( end != null )) {
					history.splice(global::haxe.lang.Runtime.toInt(end), 1);
					history.splice(i, 1);
				}
				else {
					 ++i;
				}
			}
		}
		
		
		/// <summary>
		/// Returns the highest tier any subscription grants featureId at time. result starts at 0,
		/// so 0 also means not granted, and a tier of 0 or below never raises it. Example: tiers 2
		/// and 3 in two subscriptions give 3.
		/// </summary>
		public virtual int getFeatureTierLevel(string featureId, double time) {
			object selfData = global::haxe.lang.Runtime.getField(this.data.data, "self", 1280347020, true);
			object subscriptions = (( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "subscriptions", 182336182, true) : null);
			if (( subscriptions != null )) {
				int result = 0;
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(subscriptions);
				int _g = 0;
				while (( _g < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(_g));
					 ++_g;
					object levels = global::evtedor.modules.SubscriptionsModule.getActiveFeatures(global::haxe.root.Reflect.@field(subscriptions, key), time);
					if (!(global::haxe.root.Reflect.hasField(levels, featureId))) {
						continue;
					}
					if (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(levels, featureId)) > result )) {
						result = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(levels, featureId));
					}
				}
				return result;
			}
			return 0;
		}
		
		
		/// <summary>
		/// For each active record that lapsed before the next record took effect, appends a copy
		/// marked inactive at its expirationTime. A final active record also gets one.
		/// </summary>
		public virtual void addClosingRecords(global::haxe.root.Array records) {
			global::evtedor.modules.activated.SubscriptionActivationSource_addClosingRecords_117__Fun closer;
			// The closer has no fields, so one instance is created on first use and reused through
			// the static __hx_current.
			if (( global::evtedor.modules.activated.SubscriptionActivationSource_addClosingRecords_117__Fun.__hx_current != null )) {
				closer = global::evtedor.modules.activated.SubscriptionActivationSource_addClosingRecords_117__Fun.__hx_current;
			}
			else {
				closer = new global::evtedor.modules.activated.SubscriptionActivationSource_addClosingRecords_117__Fun();
				global::evtedor.modules.activated.SubscriptionActivationSource_addClosingRecords_117__Fun.__hx_current = closer;
			}
			global::haxe.lang.Function cl = closer;
			global::evtedor.modules.SubscriptionsModule.sortRecordsIsPlace(records);
			// len is read before any push, so the appended closing records are never scanned
			// themselves.
			int len = records.length;
			{
				int _g = 1;
				while (( _g < len )) {
					int i = _g++;
					object prev = records.__get(i - 1);
					if (!(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(prev, "changeData", 481070010, true), "active", 373703110, true)))) {
						continue;
					}
					// No closing record is added when the next record's use time is at or before
					// the previous record's expiration. Example: with expiration 100, a next use
					// time of 90 adds nothing, while 150 adds an inactive copy timed 100.
					if (( global::evtedor.modules.SubscriptionsModule.getChangeUseTime(global::haxe.lang.Runtime.getField(records.__get(i), "changeData", 481070010, true)) <= global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(prev, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) )) {
						continue;
					}
					records.push(cl.__hx_invoke1_o(((double) (0) ), prev));
				}
			}
			// The last original record, if active, always gets a closing record at its expiration
			// time. No check against the current time is made.
			object last = records.__get(len - 1);
			if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(last, "changeData", 481070010, true), "active", 373703110, true))) {
				records.push(cl.__hx_invoke1_o(((double) (0) ), last));
			}
		}
		
		
		/// <summary>
		/// Dynamic writes for the two stores, matched by field-name hash; other hashes go to the
		/// base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1113806378:
				{
					this.data = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic reads: method names return closures bound to this instance, the two fields
		/// return their values, and anything else goes to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1775773774:
				{
					return new global::haxe.lang.Closure(this, "addClosingRecords", 1775773774);
				}
				
				
				case 965424162:
				{
					return new global::haxe.lang.Closure(this, "getFeatureTierLevel", 965424162);
				}
				
				
				case 1927492793:
				{
					return new global::haxe.lang.Closure(this, "removeRedundantRecords", 1927492793);
				}
				
				
				case 1791917172:
				{
					return new global::haxe.lang.Closure(this, "getFeatureHistory", 1791917172);
				}
				
				
				case 467459794:
				{
					return new global::haxe.lang.Closure(this, "isFeatureActive", 467459794);
				}
				
				
				case 1007468959:
				{
					return new global::haxe.lang.Closure(this, "getActiveFeaturesIds", 1007468959);
				}
				
				
				case 1113806378:
				{
					return this.data;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic calls by hash. The two void methods yield null; the others return their results
		/// boxed as objects.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 1775773774:
				{
					this.addClosingRecords(((global::haxe.root.Array) (dynargs[0]) ));
					break;
				}
				
				
				case 965424162:
				{
					return this.getFeatureTierLevel(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1927492793:
				{
					this.removeRedundantRecords(((global::haxe.root.Array) (dynargs[0]) ));
					break;
				}
				
				
				case 1791917172:
				{
					return this.getFeatureHistory(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 467459794:
				{
					return this.isFeatureActive(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1007468959:
				{
					return this.getActiveFeaturesIds(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			return default(object);
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("data");
			baseArr.push("defs");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace evtedor.modules.activated {
	/// <summary>
	/// Closure used by isFeatureActive, holding the query time and feature id.
	/// </summary>
	public class SubscriptionActivationSource_isFeatureActive_33__Fun : global::haxe.lang.Function {
		
		public SubscriptionActivationSource_isFeatureActive_33__Fun(double time, string featureId) : base(1, 0) {
			this.time = time;
			this.featureId = featureId;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The object argument is used when it is not undefined; the float slot is used only
			// otherwise. isFeatureActive passes 0 there with subscriptions as the object.
			object subscriptions = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1);
			global::haxe.root.Array keys = global::haxe.root.Reflect.fields(subscriptions);
			int _g = 0;
			while (( _g < keys.length )) {
				string key = global::haxe.lang.Runtime.toString(keys.__get(_g));
				 ++_g;
				if (global::haxe.root.Reflect.hasField(global::evtedor.modules.SubscriptionsModule.getActiveFeatures(global::haxe.root.Reflect.@field(subscriptions, key), this.time), this.featureId)) {
					return true;
				}
			}
			return false;
		}
		
		
		public double time;
		
		public string featureId;
		
	}
}


namespace evtedor.modules.activated {
	/// <summary>
	/// Stateless closure that turns an active record into its closing record.
	/// </summary>
	public class SubscriptionActivationSource_addClosingRecords_117__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.modules.activated.SubscriptionActivationSource_addClosingRecords_117__Fun __hx_current;
		
		public SubscriptionActivationSource_addClosingRecords_117__Fun() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object prev1 = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1);
			// Works on the copy made by copyObjectDynamic, setting changeData.active to false and
			// changeData.time to changeData.data.expirationTime.
			object obj = global::evtedor.core.CopyObject.copyObjectDynamic(prev1);
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(obj, "changeData", 481070010, true), "active", 373703110, false);
			global::haxe.lang.Runtime.setField_f(global::haxe.lang.Runtime.getField(obj, "changeData", 481070010, true), "time", 1291635725, global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(obj, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true));
			return obj;
		}
		
		
	}
}
