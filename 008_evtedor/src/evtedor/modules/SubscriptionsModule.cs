/*
 * Keeps a player's subscription history in persistent storage and answers questions about it at a
 * given moment. A subscription change comes in through applySubscriptionChange. The product's
 * definition leads to a subscription link. The active flag and the feature set are then worked out
 * from the existing records, and a new record of {features, changeData} is appended under
 * self.subscriptions[subscriptionId].records. Static helpers group those records, filter them by
 * time and pick the newest qualifying record at or before a time. The instance queries for active,
 * paused, trial, tier, product and platform state are built on these helpers. All state lives in
 * the storage and definition objects given to the constructor; records are untyped objects read
 * through the runtime's reflective field access.
 */
using haxe.lang;
using System;

namespace evtedor.modules {
	/// <summary>
	/// Derives from the runtime's dynamic object base, so its fields and methods can also be
	/// reached by name through the overrides near the end of the class.
	/// </summary>
	public class SubscriptionsModule : HxObject {
		
		/// <summary>
		/// Constructor that skips initialisation, used by the runtime; every dependency field stays
		/// null until set.
		/// </summary>
		public SubscriptionsModule(haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// Forwards to the static initialiser so that derived classes can run the same field setup
		/// from their own constructors.
		/// </summary>
		public SubscriptionsModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.activated.ActivatedFeaturesModule features, global::evtedor.modules.RestrictionsModule restrictions, evtedor.core.TransactionManager statReporter, evtedor.modules.player.CurrentLevelProvider levelProvider, evtedor.core.TransactionManager clientEvents) {
			unchecked {
				global::evtedor.modules.SubscriptionsModule.__hx_ctor_rambo_modules_SubscriptionsModule(this, storage, defs, features, restrictions, statReporter, levelProvider, clientEvents);
			}
		}
		
		/// <summary>
		/// Stores the seven collaborators on the instance. Nothing is validated, so a null argument
		/// only fails later, when a method first uses that field.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_SubscriptionsModule(global::evtedor.modules.SubscriptionsModule __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.activated.ActivatedFeaturesModule features, global::evtedor.modules.RestrictionsModule restrictions, evtedor.core.TransactionManager statReporter, evtedor.modules.player.CurrentLevelProvider levelProvider, evtedor.core.TransactionManager clientEvents) {
			unchecked {
				__hx_this.storage = storage;
				__hx_this.defs = defs;
				__hx_this.features = features;
				__hx_this.restrictions = restrictions;
				__hx_this.statReporter = statReporter;
				__hx_this.levelProvider = levelProvider;
				__hx_this.clientEvents = clientEvents;
				__hx_this.storage = storage;
				__hx_this.defs = defs;
				__hx_this.features = features;
				__hx_this.restrictions = restrictions;
				__hx_this.statReporter = statReporter;
				__hx_this.levelProvider = levelProvider;
				__hx_this.clientEvents = clientEvents;
			}
		}
		
		
		/// <summary>
		/// A record counts as active only when its stored change was flagged active and the time
		/// lies in the half-open window [startTime, expirationTime). For example, with startTime
		/// 100 and expirationTime 200, time 100 is active, time 199.9 is active and time 200 is
		/// not.
		/// </summary>
		public static bool isRecordActive(object rec, double time) {
			unchecked {
				if (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "active", 373703110, true)) && ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true), "startTime", 99632527, true) <= time ) )) {
					// The upper bound is strict, so a record stops being active at exactly its
					// expirationTime.
					return ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) > time );
				}
				
				return false;
			}
		}
		
		
		/// <summary>
		/// Same half-open window test as isRecordActive, but gated on data.isOnPaused instead of
		/// changeData.active. A record can therefore be paused and inactive at the same time.
		/// </summary>
		public static bool isRecordPaused(object rec, double time) {
			unchecked {
				if (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true), "isOnPaused", 1239435575, true)) && ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true), "startTime", 99632527, true) <= time ) )) {
					return ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) > time );
				}
				
				return false;
			}
		}
		
		
		/// <summary>
		/// Groups records with a key helper object. It builds the key from productId, platform and
		/// orderId, using only the first two when orderId is null. A null time disables the time
		/// filter in groupRecords.
		/// </summary>
		public static global::haxe.ds.StringMap groupRecordsByPaymentMethodAndOrderID(global::haxe.root.Array records, object time) {
			unchecked {
				global::haxe.root.Array source = records;
				SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun groupIdFunc;
				// The helper object is created on the first call and kept in its static slot, so
				// later calls reuse the same instance rather than allocating one.
				if (( SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun.__hx_current != null )) {
					groupIdFunc = SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun.__hx_current;
				}
				else {
					groupIdFunc = new SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun();
					SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun.__hx_current = groupIdFunc;
				}
				return global::evtedor.modules.SubscriptionsModule.groupRecords(source, groupIdFunc, time);
			}
		}
		
		
		/// <summary>
		/// Builds a group key by joining the string forms of productId and platform, then orderId
		/// if one is given. For example, "p1", "ios", "o9" gives "p1ioso9", and a null orderId
		/// gives "p1ios". Keys have no separator, so different splits of the same characters give
		/// the same key.
		/// </summary>
		public static string generateGroupIdByOrderId(string productId, string platform, string orderId) {
			unchecked {
				if (( orderId != null )) {
					return global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.root.Std.@string(productId), global::haxe.root.Std.@string(platform)), orderId);
				}
				
				return global::haxe.lang.Runtime.concat(global::haxe.root.Std.@string(productId), global::haxe.root.Std.@string(platform));
			}
		}
		
		
		/// <summary>
		/// Reads productId and platform from changeData.data and joins them with generateGroupId.
		/// That is the key getIsActive and getFeaturesForRecord use to find earlier records of the
		/// same product on the same platform.
		/// </summary>
		public static string getGroupId(object changeData) {
			unchecked {
				return global::evtedor.modules.SubscriptionsModule.generateGroupId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(changeData, "data", 1113806378, true), "productId", 1698535658, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(changeData, "data", 1113806378, true), "platform", 1744417459, true)));
			}
		}
		
		
		/// <summary>
		/// Plain productId + platform join, built with Std.string so that null parts become text
		/// instead of failing.
		/// </summary>
		public static string generateGroupId(string productId, string platform) {
			unchecked {
				return global::haxe.lang.Runtime.concat(global::haxe.root.Std.@string(productId), global::haxe.root.Std.@string(platform));
			}
		}
		
		
		/// <summary>
		/// Groups records with the key helper used by getLastRecordInGroup, getCurrentActiveRecord
		/// and getActiveFeatures. The time argument is passed through to groupRecords' optional
		/// filter.
		/// </summary>
		public static global::haxe.ds.StringMap groupRecordsByPaymentMethod(global::haxe.root.Array records, object time) {
			unchecked {
				global::haxe.root.Array source = records;
				SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun groupIdFunc;
				if (( SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun.__hx_current != null )) {
					groupIdFunc = SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun.__hx_current;
				}
				else {
					groupIdFunc = new SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun();
					SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun.__hx_current = groupIdFunc;
				}
				return global::evtedor.modules.SubscriptionsModule.groupRecords(source, groupIdFunc, time);
			}
		}
		
		
		/// <summary>
		/// Core grouping routine shared by the three groupRecordsBy* wrappers. Each record is
		/// optionally run through the time filter helper, then appended to the list for the key
		/// that getGroupIdFunc returns. Records keep their input order inside each group. An empty
		/// input gives an empty map.
		/// </summary>
		public static global::haxe.ds.StringMap groupRecords(global::haxe.root.Array records, global::haxe.lang.Function getGroupIdFunc, object time) {
			unchecked {
				SubscriptionsModule_groupRecords_358__Fun timeFilterFunc;
				if (( SubscriptionsModule_groupRecords_358__Fun.__hx_current != null )) {
					timeFilterFunc = SubscriptionsModule_groupRecords_358__Fun.__hx_current;
				}
				else {
					timeFilterFunc = new SubscriptionsModule_groupRecords_358__Fun();
					SubscriptionsModule_groupRecords_358__Fun.__hx_current = timeFilterFunc;
				}
				global::haxe.lang.Function isInTime = timeFilterFunc;
				global::haxe.ds.StringMap @out = new global::haxe.ds.StringMap();
				{
					int index = 0;
					while (( ( index < records.length ) )) {
						object rec = records.__get(index);
						 ++index;
						// The filter runs only when time is not null. Records it rejects never
						// reach the key function, so a group whose records are all rejected is
						// never created.
						if (( ( time != default(object) ) && ( ! (global::haxe.lang.Runtime.toBool(isInTime.__hx_invoke2_o(((double) (0) ), rec, ((double) (0) ), time))) ) )) {
							continue;
						}
						
						// The key comes from the caller-supplied function, so each wrapper decides
						// what counts as one group.
						string groupId = global::haxe.lang.Runtime.toString(getGroupIdFunc.__hx_invoke1_o(((double) (0) ), rec));
						// The first record with a new key creates the list and stores it in the
						// map. Later records with that key are pushed onto the same list object.
						global::haxe.root.Array group = ((global::haxe.root.Array) (@out.@get(groupId)) );
						if (( group == default(global::haxe.root.Array) )) {
							group = new global::haxe.root.Array();
							@out.@set(groupId, ((object) (group) ));
						}
						
						group.push(rec);
					}
				}
				
				return @out;
			}
		}
		
		
		/// <summary>
		/// Groups records by the key helper that getCurrentSubscriptionProductIdForPlatform then
		/// looks up with a bare platform string. Pause and platform queries depend on this
		/// grouping.
		/// </summary>
		public static global::haxe.ds.StringMap groupRecordsByPlatform(global::haxe.root.Array records, object time) {
			unchecked {
				global::haxe.root.Array source = records;
				SubscriptionsModule_groupRecordsByPlatform_380__Fun groupIdFunc;
				if (( SubscriptionsModule_groupRecordsByPlatform_380__Fun.__hx_current != null )) {
					groupIdFunc = SubscriptionsModule_groupRecordsByPlatform_380__Fun.__hx_current;
				}
				else {
					groupIdFunc = new SubscriptionsModule_groupRecordsByPlatform_380__Fun();
					SubscriptionsModule_groupRecordsByPlatform_380__Fun.__hx_current = groupIdFunc;
				}
				return global::evtedor.modules.SubscriptionsModule.groupRecords(source, groupIdFunc, time);
			}
		}
		
		
		/// <summary>
		/// The moment a change takes effect: the change time raised to startTime, then capped at
		/// expirationTime. For example, time 100, startTime 120 and expirationTime 200 give
		/// max(100, 120) = 120, then min(200, 120) = 120. With time 250 instead, max gives 250 and
		/// min gives 200.
		/// </summary>
		public static double getChangeUseTime(object changeData) {
			unchecked {
				return global::System.Math.Min(global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(changeData, "data", 1113806378, true), "expirationTime", 384374492, true), global::System.Math.Max(global::haxe.lang.Runtime.getField_f(changeData, "time", 1291635725, true), global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(changeData, "data", 1113806378, true), "startTime", 99632527, true)));
			}
		}
		
		
		/// <summary>
		/// Sorts the given array in place by compareRecords, which is reached through a closure
		/// bound to the static method by its name.
		/// </summary>
		public static void sortRecordsIsPlace(global::haxe.root.Array records) {
			unchecked {
				global::haxe.ds.ArraySort.sort(records, new global::haxe.lang.Closure(typeof(global::evtedor.modules.SubscriptionsModule), "compareRecords", 1111090845));
			}
		}
		
		
		/// <summary>
		/// Orders records by getChangeUseTime of their changeData, earliest first. For example, use
		/// times 120 and 200 give -1. When the use times are equal, rec1 goes first if its change
		/// is active and after otherwise.
		/// </summary>
		public static int compareRecords(object rec1, object rec2) {
			unchecked {
				double dif = ( global::evtedor.modules.SubscriptionsModule.getChangeUseTime(global::haxe.lang.Runtime.getField(rec1, "changeData", 481070010, true)) - global::evtedor.modules.SubscriptionsModule.getChangeUseTime(global::haxe.lang.Runtime.getField(rec2, "changeData", 481070010, true)) );
				int result = 0;
				if (( dif > 0 )) {
					result = 1;
				}
				else if (( dif == 0 )) {
					result = 0;
				}
				else {
					result = -1;
				}
				
				// Only an exact tie in use time falls through to the active-flag check.
				if (( result != 0 )) {
					return result;
				}
				
				// The tie-break looks only at rec1's active flag; rec2's flag is never read.
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec1, "changeData", 481070010, true), "active", 373703110, true))) {
					return -1;
				}
				
				return 1;
			}
		}
		
		
		/// <summary>
		/// Groups all records as of the time, picks the group stored under groupId and returns its
		/// newest record at or before that time. An unknown groupId gives a null group, and
		/// getLastRecord then returns null.
		/// </summary>
		public static object getLastRecordInGroup(string groupId, global::haxe.root.Array records, double time) {
			unchecked {
				global::haxe.root.Array groupMap = ((global::haxe.root.Array) (global::evtedor.modules.SubscriptionsModule.groupRecordsByPaymentMethod(records, ((object) (time) )).@get(groupId)) );
				if (( groupId == default(string) )) {
					return default(object);
				}
				
				return global::evtedor.modules.SubscriptionsModule.getLastRecord(groupMap, time);
			}
		}
		
		
		/// <summary>
		/// True when getCurrentActiveRecord finds any record active at the time in any group.
		/// </summary>
		public static bool isSubscriptionActive(object subscription, double time) {
			unchecked {
				return ! (( global::evtedor.modules.SubscriptionsModule.getCurrentActiveRecord(subscription, time) == default(object) ));
			}
		}
		
		
		/// <summary>
		/// Finds the record that governs a subscription at the time. It groups the records, takes
		/// each group's last active record through getLastActiveRecord, and keeps the one whose
		/// changeData.time is greatest. Returns null when no group has an active record.
		/// </summary>
		public static object getCurrentActiveRecord(object subscription, double time) {
			unchecked {
				object result = default(object);
				// The iterator walks the grouped lists; it is driven through dynamic hasNext/next
				// calls.
				object groupIterator = new global::haxe.ds._StringMap.StringMapValueIterator(global::evtedor.modules.SubscriptionsModule.groupRecordsByPaymentMethod(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(subscription, "records", 821774530, true)) ), ((object) (time) )));
				while (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(groupIterator, "hasNext", 407283053, ((object[]) (null) ))) )) {
					global::haxe.root.Array groupRecords = ((global::haxe.root.Array) (global::haxe.lang.Runtime.callField(groupIterator, "next", 1224901875, ((object[]) (null) ))) );
					// Groups with no active record at this time are skipped, so they cannot
					// displace a result found in another group.
					object currentRecord = global::evtedor.modules.SubscriptionsModule.getLastActiveRecord(groupRecords, time);
					if (( currentRecord == default(object) )) {
						continue;
					}
					
					// The comparison is strict, so if two groups tie on change time the record
					// found first is kept.
					if (( ( result == default(object) ) || ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(result, "changeData", 481070010, true), "time", 1291635725, true) < global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "time", 1291635725, true) ) )) {
						result = currentRecord;
					}
					
				}
				
				return result;
			}
		}
		
		
		/// <summary>
		/// Merges feature values from each group's currently active record into one new object.
		/// When a feature appears in several groups, the larger value wins under the runtime's
		/// generic comparison. For example, a feature with 2 in one group and 5 in another ends up
		/// as 5. No active records gives an empty object.
		/// </summary>
		public static object getActiveFeatures(object subscription, double time) {
			unchecked {
				global::haxe.ds.StringMap groups = global::evtedor.modules.SubscriptionsModule.groupRecordsByPaymentMethod(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(subscription, "records", 821774530, true)) ), ((object) (time) ));
				// A fresh empty dynamic object, so the stored record feature objects are never
				// changed.
				object features = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object groupIterator = new global::haxe.ds._StringMap.StringMapValueIterator(groups);
				while (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(groupIterator, "hasNext", 407283053, ((object[]) (null) ))) )) {
					global::haxe.root.Array groupRecords = ((global::haxe.root.Array) (global::haxe.lang.Runtime.callField(groupIterator, "next", 1224901875, ((object[]) (null) ))) );
					// Only the last active record per group contributes; inactive or expired
					// groups add nothing.
					object currentRecord = global::evtedor.modules.SubscriptionsModule.getLastActiveRecord(groupRecords, time);
					if (( currentRecord == default(object) )) {
						continue;
					}
					
					{
						int index = 0;
						// Feature ids are read in the object's ordered-key order, and each value
						// is fetched by reflection.
						global::haxe.root.Array featureIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(currentRecord, "features", 316108029, true));
						while (( ( index < featureIds.length ) )) {
							string featureId = global::haxe.lang.Runtime.toString(featureIds.__get(index));
							 ++index;
							object v = global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(currentRecord, "features", 316108029, true), featureId);
							// The first value seen for a feature is taken as it is; later values
							// only replace it when they compare strictly greater.
							if (( ! (global::haxe.root.Reflect.hasField(features, featureId)) )) {
								global::haxe.root.Reflect.setField(features, featureId, v);
								continue;
							}
							
							// Equal or smaller values are ignored, so a tie keeps the value from
							// the group iterated first.
							if (( ! (( global::haxe.lang.Runtime.compare(v, global::haxe.root.Reflect.@field(features, featureId)) > 0 )) )) {
								continue;
							}
							
							global::haxe.root.Reflect.setField(features, featureId, v);
						}
						
					}
					
				}
				
				return features;
			}
		}
		
		
		/// <summary>
		/// Returns the record whose changeData.time is closest to time without being after it,
		/// whatever its active flag. For example, records at 10, 40 and 60 queried at 50: 60 is
		/// skipped and the diffs are 40 and 10, so the record at 40 wins. Null or empty input gives
		/// null.
		/// </summary>
		public static object getLastRecord(global::haxe.root.Array records, double time) {
			unchecked {
				// Both guards return null before the loop, so callers can pass a missing group
				// straight in.
				if (( records == default(global::haxe.root.Array) )) {
					return default(object);
				}
				
				if (( ((records).length) == 0 )) {
					return default(object);
				}
				
				object result = default(object);
				double bestDiff = default(double);
				{
					int index = 0;
					while (( ( index < records.length ) )) {
						object currentRecord = records.__get(index);
						 ++index;
						// Records stamped after the query time are ignored, which lets past states
						// be evaluated.
						if (( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "time", 1291635725, true) > time )) {
							continue;
						}
						
						double diff = ( time - global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "time", 1291635725, true) );
						// The comparison is strict, so among records with the same time the one
						// earliest in the array wins.
						if (( ( result == default(object) ) || ( diff < bestDiff ) )) {
							result = currentRecord;
							bestDiff = diff;
						}
						
					}
					
				}
				
				return result;
			}
		}
		
		
		/// <summary>
		/// Like getLastRecord, but a candidate must be active at time and must not be cancelled by
		/// a later inactive record. bestDiff moves only when a candidate is accepted. A rejected
		/// newer record therefore does not stop an older active one from being chosen. Returns null
		/// for null or empty input, or when nothing qualifies.
		/// </summary>
		public static object getLastActiveRecord(global::haxe.root.Array records, double time) {
			unchecked {
				if (( records == default(global::haxe.root.Array) )) {
					return default(object);
				}
				
				if (( ((records).length) == 0 )) {
					return default(object);
				}
				
				object result = default(object);
				double bestDiff = default(double);
				{
					int index = 0;
					while (( ( index < records.length ) )) {
						object currentRecord = records.__get(index);
						 ++index;
						// The change time is read once and reused both as the cutoff and in the
						// inner scan.
						double recordTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "time", 1291635725, true);
						if (( recordTime > time )) {
							continue;
						}
						
						double diff = ( time - recordTime );
						// Only a candidate closer to time than the best accepted one is checked
						// further; the costly inner scan runs only then.
						if (( ( result == default(object) ) || ( diff < bestDiff ) )) {
							// The candidate must pass the active window test at the query time
							// itself, not at its own change time.
							if (global::evtedor.modules.SubscriptionsModule.isRecordActive(currentRecord, time)) {
								bool skip = false;
								{
									int innerIndex = 0;
									while (( ( innerIndex < records.length ) )) {
										object processedRecord = records.__get(innerIndex);
										 ++innerIndex;
										// The inner scan looks only at inactive records stamped
										// between the candidate's change time and the query time.
										// The candidate itself is active, so it never matches
										// itself.
										if (( ( ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "time", 1291635725, true) < recordTime ) || ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "time", 1291635725, true) > time ) ) || global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "active", 373703110, true)) )) {
											continue;
										}
										
										// A later inactive record cancels the candidate if any of
										// these hold: it has the same start and expiration; it is
										// paused with the same expiration; or both carry the same
										// non-null orderId. For example, an active record for
										// order "A" followed by an inactive one for order "A"
										// means the subscription is no longer active.
										if (( ( ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "data", 1113806378, true), "startTime", 99632527, true) == global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "data", 1113806378, true), "startTime", 99632527, true) ) && ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) == global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) ) ) || ( ( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "data", 1113806378, true), "isOnPaused", 1239435575, true)) && ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) == global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) ) ) || ( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "data", 1113806378, true), "orderId", 1940451337, true)) != null ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "data", 1113806378, true), "orderId", 1940451337, true)) != null ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(processedRecord, "changeData", 481070010, true), "data", 1113806378, true), "orderId", 1940451337, true)) == global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "data", 1113806378, true), "orderId", 1940451337, true)) ) ) ) )) {
											skip = true;
										}
										
									}
									
								}
								
								// Only a candidate nothing cancelled becomes the result and sets
								// the new distance to beat.
								if (( ! (skip) )) {
									result = currentRecord;
									bestDiff = diff;
								}
								
							}
							
						}
						
					}
					
				}
				
				return result;
			}
		}
		
		/// <summary>
		/// Records one subscription change. It resolves the product to its subscription, makes sure
		/// a storage entry exists, and sets data.active from the earlier records. It then works out
		/// the features, updates the pending-payment flag or reports a renewal depending on the
		/// source, and stores the records with the new entry appended. Throws when the product has
		/// no subscription link.
		/// </summary>
		public virtual void applySubscriptionChange(object data, SubscriptionChangeSource changeSource, double time) {
			unchecked {
				// The product id inside the change decides which subscription the change belongs
				// to; getSubscriptionLinkByProductId itself throws for unknown products.
				object subscriptionLink = this.getSubscriptionLinkByProductId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "productId", 1698535658, true)));
				if (( subscriptionLink == default(object) )) {
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Unknown subscription with productId ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "productId", 1698535658, true))));
				}
				
				string subscriptionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(subscriptionLink, "subscriptionId", 2006253656, true));
				// Reads self.subscriptions step by step, treating a missing self or a missing map
				// as null.
				object subscriptions = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object subscriptionsField = ( ( subscriptions != default(object) ) ? ( global::haxe.lang.Runtime.getField(subscriptions, "subscriptions", 182336182, true) ) : ( default(object) ) );
				object subscriptionMap = ( ( subscriptionsField != default(object) ) ? ( subscriptionsField ) : ( default(object) ) );
				// Creates and stores an empty map the first time any subscription change is
				// applied.
				if (( subscriptionMap == default(object) )) {
					subscriptionMap = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "subscriptions"}), subscriptionMap);
				}
				
				object subscription = global::haxe.root.Reflect.@field(subscriptionMap, subscriptionId);
				// A subscription seen for the first time gets an entry with an empty records
				// array, stored at self.subscriptions.<subscriptionId>.
				if (( subscription == default(object) )) {
					subscription = new global::haxe.lang.DynamicObject(new int[]{821774530}, new object[]{new global::haxe.root.Array(new object[]{})}, new int[]{}, new double[]{});
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "subscriptions", subscriptionId}), subscription);
				}
				
				// The entry is read back from storage rather than reusing the local object, so the
				// rest of the method works with whatever storage now holds.
				object storedSelf = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object storedSubscriptions = ( ( storedSelf != default(object) ) ? ( global::haxe.lang.Runtime.getField(storedSelf, "subscriptions", 182336182, true) ) : ( default(object) ) );
				object storedSubscription = ( ( storedSubscriptions != default(object) ) ? ( global::haxe.root.Reflect.@field(storedSubscriptions, subscriptionId) ) : ( default(object) ) );
				object current = default(object);
				if (( storedSubscription != default(object) )) {
					current = storedSubscription;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/SubscriptionsModule.hx:67: characters 32-86)");
				}
				
				// data.active is overwritten with the value getIsActive derives from the records
				// as they were before this change. This must happen before the features and
				// renewal checks below, which read the flag.
				global::haxe.lang.Runtime.setField(data, "active", 373703110, ((object) (this.getIsActive(data, ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(current, "records", 821774530, true)) ))) ));
				// Features are resolved at the change's own time (data.time), against the records
				// before this change.
				object features = this.getFeaturesForRecord(this.getSubscriptionFeaturesIds(subscriptionLink), ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(current, "records", 821774530, true)) ), data, global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true));
				// The new record pairs the resolved features with the change object, which now
				// carries the recomputed active flag.
				object tierInfo = new global::haxe.lang.DynamicObject(new int[]{316108029, 481070010}, new object[]{features, data}, new int[]{}, new double[]{});
				// Works on a copy of the stored records array, so the stored array is replaced by
				// the _set below rather than modified in place.
				global::haxe.root.Array records = ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(current, "records", 821774530, true)) ))) );
				// The change source's index selects the bookkeeping; sources other than 0 and 1
				// skip it.
				switch (((int) (changeSource._hx_index) ))
				{
					// Index 0 marks a payment as pending in self.pendingSubscriptionPayment.
					case 0:
					{
						this.storage._set(new global::haxe.root.Array(new object[]{"self", "pendingSubscriptionPayment"}), ((object) (true) ));
						break;
					}
					
					
					// Index 1 either settles a pending payment or, when none is pending, checks
					// the previous record for an automatic renewal.
					case 1:
					{
						object selfState = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
						object pending = ( ( selfState != default(object) ) ? ( global::haxe.lang.Runtime.getField(selfState, "pendingSubscriptionPayment", 1668297554, true) ) : ( default(object) ) );
						object lastRecord = global::evtedor.modules.SubscriptionsModule.getLastRecord(records, time);
						// A pending payment is cleared here, and in that case no renewal statistic
						// is reported for this change.
						if (( ( pending != default(object) ) && (global::haxe.lang.Runtime.toBool(pending)) )) {
							this.storage._set(new global::haxe.root.Array(new object[]{"self", "pendingSubscriptionPayment"}), ((object) (false) ));
						}
						else if (( ( lastRecord != default(object) ) && (this.isAutoRenewalChange(lastRecord, tierInfo)) )) {
							this.reportAutoRenewalStat(data);
						}
						
						break;
					}
					
					default:
					{
						break;
					}
				}
				
				// The new record is appended last, after every check above has read the older
				// records.
				records.push(tierInfo);
				// Writes the full records array back at
				// self.subscriptions.<subscriptionId>.records.
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "subscriptions", subscriptionId, "records"}), ((object) (records) ));
				// The activated-features module is notified with the change's own time once
				// storage is up to date.
				this.features.notifyOnChange(global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true));
			}
		}
		
		
		/// <summary>
		/// Treats a change as an automatic renewal only if both the new and the previous record are
		/// active, the new one is neither in grace period nor paused, and it moves expirationTime
		/// forward. For example, a previous expiration of 1000 and a new one of 2000 gives true;
		/// equal expirations give false.
		/// </summary>
		public virtual bool isAutoRenewalChange(object lastRecord, object newRecord) {
			unchecked {
				if (( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(newRecord, "changeData", 481070010, true), "active", 373703110, true))) )) {
					return false;
				}
				
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(newRecord, "changeData", 481070010, true), "data", 1113806378, true), "isGracePeriod", 1735226191, true))) {
					return false;
				}
				
				if (( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "active", 373703110, true))) )) {
					return false;
				}
				
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(newRecord, "changeData", 481070010, true), "data", 1113806378, true), "isOnPaused", 1239435575, true))) {
					return false;
				}
				
				// The comparison is strict: an active change that keeps the same expiration does
				// not count as a renewal.
				return global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(newRecord, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true) > global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true);
			}
		}
		
		
		/// <summary>
		/// Creates the renewal statistic from definitions, storage, the level provider and the
		/// change. It then queues a SubscriptionRenewed client event carrying the change's
		/// productId on clientEvents.changes.
		/// </summary>
		public virtual void reportAutoRenewalStat(object change) {
			unchecked {
				// The statistic is built only through its constructor call; the returned value is
				// not kept.
				global::evtedor.modules.stats._SubscriptionAutoRenewalStat.SubscriptionAutoRenewalStat_Impl_._new(this.defs, this.storage, this.levelProvider, change);
				// The event goes onto the client events transaction's change list, where other
				// code reads it.
				this.clientEvents.changes.push(global::evtedor.core.Change.ClientEvent(global::evtedor.client.ClientEvent.SubscriptionRenewed(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(change, "data", 1113806378, true), "productId", 1698535658, true)))));
			}
		}
		
		
		/// <summary>
		/// Decides the active flag for an incoming change from its own flags and from the newest
		/// earlier record for the same product and platform at data.time. A change that is both
		/// grace period and trial is never active.
		/// </summary>
		public virtual bool getIsActive(object data, global::haxe.root.Array records) {
			unchecked {
				// The grace-plus-trial case returns false before any record lookup.
				if (( ( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "isGracePeriod", 1735226191, true)) ) && ( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "isTrial", 850084492, true)) ) )) {
					return false;
				}
				
				// With no history at all, or none in this group at this time, the change's own
				// active flag is used as it is.
				if (( ((records).length) == 0 )) {
					return global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "active", 373703110, true));
				}
				
				// The group key is productId + platform from the change, so records of other
				// products or platforms do not affect the result.
				object lastRecord = global::evtedor.modules.SubscriptionsModule.getLastRecordInGroup(global::evtedor.modules.SubscriptionsModule.getGroupId(data), records, global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true));
				if (( lastRecord == default(object) )) {
					return global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "active", 373703110, true));
				}
				
				// An active change stays active unless it is a grace-period change following a
				// trial record; an inactive change is always inactive.
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "active", 373703110, true))) {
					return ! (( ( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "data", 1113806378, true), "isGracePeriod", 1735226191, true)) ) && ( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "isTrial", 850084492, true)) ) ));
				}
				else {
					return false;
				}
			}
		}
		
		
		/// <summary>
		/// A free trial is offered only when a trial product exists for the subscription and tier,
		/// and no stored record of any subscription has ever had an active change. The time of that
		/// change does not matter. No stored subscription map gives true.
		/// </summary>
		public virtual bool isFreeTrialAvailable(string subscriptionId, object tierLevel) {
			unchecked {
				// The definitions check runs first, so subscriptions without trial products return
				// false without reading storage.
				if (( ! (this.hasFreeTrialProducts(subscriptionId, tierLevel)) )) {
					return false;
				}
				
				object subscriptions = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object subscriptionMap = ( ( subscriptions != default(object) ) ? ( global::haxe.lang.Runtime.getField(subscriptions, "subscriptions", 182336182, true) ) : ( default(object) ) );
				// A player with no subscription map has no history, so the trial is available.
				if (( subscriptionMap == default(object) )) {
					return true;
				}
				
				{
					int index = 0;
					// Every subscription is scanned, not only subscriptionId, so any earlier paid
					// or trial activity blocks the trial.
					global::haxe.root.Array subscriptionIds = global::haxe.root.Reflect.fields(subscriptionMap);
					while (( index < subscriptionIds.length )) {
						global::haxe.root.Array records = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(subscriptionMap, global::haxe.lang.Runtime.toString(subscriptionIds.__get(index++))), "records", 821774530, true)) );
						{
							int recordIndex = 0;
							while (( ( recordIndex < records.length ) )) {
								object rec = records.__get(recordIndex);
								 ++recordIndex;
								// The first record whose change was flagged active ends the scan
								// with false.
								if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "active", 373703110, true))) {
									return false;
								}
								
							}
							
						}
						
					}
					
				}
				
				return true;
			}
		}
		
		
		/// <summary>
		/// Looks through the subscription definitions in ordered-key order and returns the first
		/// subscription id with a tier whose features object has featureId as a key. Returns null
		/// when none does.
		/// </summary>
		public virtual string getSubscriptionWithFeature(string featureId) {
			unchecked {
				object subscriptions = this.defs._get(new global::haxe.root.Array(new object[]{"subscriptions"}));
				{
					int index = 0;
					// Ordered keys make the result stable when several subscriptions carry the
					// same feature.
					global::haxe.root.Array subscriptionIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(subscriptions);
					while (( index < subscriptionIds.length )) {
						string subscriptionId = global::haxe.lang.Runtime.toString(subscriptionIds.__get(index));
						 ++index;
						global::haxe.root.Array tiers = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(subscriptions, subscriptionId), "tiers", 271563025, true)) );
						{
							int tierIndex = 0;
							while (( tierIndex < tiers.length )) {
								object tier = tiers.__get(tierIndex);
								 ++tierIndex;
								// Only the presence of the key counts; the feature's value is not
								// inspected.
								if (( ! (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(tier, "features", 316108029, true), featureId)) )) {
									continue;
								}
								
								return subscriptionId;
							}
							
						}
						
					}
					
				}
				
				return default(string);
			}
		}
		
		
		/// <summary>
		/// Lists the product ids whose reward is a subscription with this id and exactly this tier
		/// level. They are sorted by a comparator built from the products and productValues
		/// definitions.
		/// </summary>
		public virtual global::haxe.root.Array getSubscriptionProducts(string subscriptionId, int tierLevel) {
			unchecked {
				object products = this.defs._get(new global::haxe.root.Array(new object[]{"products"}));
				object productValues = this.defs._get(new global::haxe.root.Array(new object[]{"productValues"}));
				global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
				{
					int index = 0;
					global::haxe.root.Array productIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(products);
					while (( index < productIds.length )) {
						string productId = global::haxe.lang.Runtime.toString(productIds.__get(index));
						 ++index;
						// Each product points through valueId to an entry in productValues, and
						// that entry holds the reward.
						string productValueId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(products, productId), "valueId", 1886141868, true));
						object reward = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(productValues, productValueId), "reward", 186260335, true);
						// The reward's first field name gives its kind; only "subscription"
						// rewards are considered here.
						switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
						{
							case "subscription":
							{
								object subscription = global::haxe.lang.Runtime.getField(reward, "subscription", 906034973, true);
								// tierLevel is stored as a number and truncated to int before the
								// exact comparison.
								if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(subscription, "subscriptionLink", 1226282423, true), "subscriptionId", 2006253656, true)) == subscriptionId ) && ( ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(subscription, "subscriptionLink", 1226282423, true), "tierLevel", 223077634, true)) ) == tierLevel ) )) {
									result.push(productId);
								}
								
								break;
							}
							
							
							default:
							{
								break;
							}
						}
						
					}
					
				}
				
				// The sort runs after filtering, so the comparator only sees matching products.
				result.sort(new SubscriptionsModule_getSubscriptionProducts_187__Fun(products, productValues));
				return result;
			}
		}
		
		
		/// <summary>
		/// Looks up the stored subscription by id and applies the static active check; an unknown
		/// id is inactive.
		/// </summary>
		public virtual bool isSubscriptionActiveInstanced(string subscriptionId, double time) {
			unchecked {
				object subscription = this.getSubscriptionData(subscriptionId);
				if (( subscription == default(object) )) {
					return false;
				}
				
				return global::evtedor.modules.SubscriptionsModule.isSubscriptionActive(subscription, time);
			}
		}
		
		
		/// <summary>
		/// True when the record governing the subscription at the time has data.isTrial set. No
		/// stored subscription or no active record gives false.
		/// </summary>
		public virtual bool isSubscriptionTrialPeriodActive(string subscriptionId, double time) {
			unchecked {
				object subscription = this.getSubscriptionData(subscriptionId);
				if (( subscription == default(object) )) {
					return false;
				}
				
				// The same record selection as isSubscriptionActive, so trial state follows
				// whichever group's active record is newest.
				object record = global::evtedor.modules.SubscriptionsModule.getCurrentActiveRecord(subscription, time);
				if (( record == default(object) )) {
					return false;
				}
				
				return global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(record, "changeData", 481070010, true), "data", 1113806378, true), "isTrial", 850084492, true));
			}
		}
		
		
		/// <summary>
		/// Reads self.subscriptions.&lt;subscriptionId&gt; from storage, giving null when any level
		/// is missing.
		/// </summary>
		public virtual object getSubscriptionData(string subscriptionId) {
			unchecked {
				object subscriptions = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object subscriptionMap = ( ( subscriptions != default(object) ) ? ( global::haxe.lang.Runtime.getField(subscriptions, "subscriptions", 182336182, true) ) : ( default(object) ) );
				if (( subscriptionMap == default(object) )) {
					return default(object);
				}
				
				return global::haxe.root.Reflect.@field(subscriptionMap, subscriptionId);
			}
		}
		
		
		/// <summary>
		/// A subscription counts as on pause only when nothing is active at the time and some
		/// platform group has a record in its paused window.
		/// </summary>
		public virtual bool isSubscriptionOnPause(string subscriptionId, double time) {
			unchecked {
				if (this.isSubscriptionActiveInstanced(subscriptionId, time)) {
					return false;
				}
				
				return ! (( this.getLastPausedSubscriptionRecord(subscriptionId, time) == default(object) ));
			}
		}
		
		
		/// <summary>
		/// Returns the soonest expirationTime after now across all records of all stored
		/// subscriptions. For example, expirations 90, 150 and 130 with now = 100 give 130. Returns
		/// 0 when there are no subscriptions or no future expiration.
		/// </summary>
		public virtual double getNextSubscriptionMilestone(double now) {
			unchecked {
				object subscriptions = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object subscriptionMap = ( ( subscriptions != default(object) ) ? ( global::haxe.lang.Runtime.getField(subscriptions, "subscriptions", 182336182, true) ) : ( default(object) ) );
				if (( subscriptionMap == default(object) )) {
					return 0;
				}
				
				// 0 marks "none found yet" and is also what callers receive when nothing lies
				// ahead.
				double result = 0;
				{
					int index = 0;
					global::haxe.root.Array subscriptionIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(subscriptionMap);
					while (( index < subscriptionIds.length )) {
						global::haxe.root.Array records = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(subscriptionMap, global::haxe.lang.Runtime.toString(subscriptionIds.__get(index++))), "records", 821774530, true)) );
						{
							int recordIndex = 0;
							while (( ( recordIndex < records.length ) )) {
								object rec = records.__get(recordIndex);
								 ++recordIndex;
								double expirationTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true), "expirationTime", 384374492, true);
								// Only expirations strictly after now count, so one exactly at now
								// is ignored.
								if (( expirationTime > now )) {
									if (( ( result == 0 ) || ( result > expirationTime ) )) {
										result = expirationTime;
									}
									
								}
								
							}
							
						}
						
					}
					
				}
				
				return result;
			}
		}
		
		
		/// <summary>
		/// Passes the time on to the activated-features module, the same notification
		/// applySubscriptionChange sends after storing a record.
		/// </summary>
		public virtual void notifyOnUpdate(double time) {
			unchecked {
				this.features.notifyOnChange(time);
			}
		}
		
		
		/// <summary>
		/// Scans every productValues entry for a subscription reward with this subscription id and
		/// a non-null freeTrialPeriod. A null tierLevel accepts any tier; otherwise the tier must
		/// match.
		/// </summary>
		public virtual bool hasFreeTrialProducts(string subscriptionId, object tierLevel) {
			unchecked {
				object productValues = this.defs._get(new global::haxe.root.Array(new object[]{"productValues"}));
				{
					int index = 0;
					global::haxe.root.Array productValueIds = global::haxe.root.Reflect.fields(productValues);
					while (( index < productValueIds.length )) {
						object reward = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(productValues, global::haxe.lang.Runtime.toString(productValueIds.__get(index++))), "reward", 186260335, true);
						switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
						{
							case "subscription":
							{
								object subscription = global::haxe.lang.Runtime.getField(reward, "subscription", 906034973, true);
								if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(subscription, "subscriptionLink", 1226282423, true), "subscriptionId", 2006253656, true)) == subscriptionId )) {
									// The stored tier is truncated to int and boxed, then compared
									// with the runtime's dynamic equality, so the boxed argument
									// is matched by value.
									if (( ( tierLevel == default(object) ) || ( global::haxe.lang.Runtime.eq(((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(subscription, "subscriptionLink", 1226282423, true), "tierLevel", 223077634, true)) )) ), tierLevel) ) )) {
										// The first matching product with a trial period answers
										// true; other matches are not inspected.
										if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(subscription, "freeTrialPeriod", 418143019, true)) != null )) {
											return true;
										}
										
									}
									
								}
								
								break;
							}
							
							
							default:
							{
								break;
							}
						}
						
					}
					
				}
				
				return false;
			}
		}
		
		
		/// <summary>
		/// Chooses the feature set for a new record. Fresh tier features are used when the group
		/// has no earlier record, or when the change turns an inactive group active. Otherwise the
		/// earlier record's features are carried over. Either way a copy is returned.
		/// </summary>
		public virtual object getFeaturesForRecord(object subscriptionFeatures, global::haxe.root.Array records, object data, double time) {
			unchecked {
				string groupId = global::evtedor.modules.SubscriptionsModule.getGroupId(data);
				object lastRecord = global::evtedor.modules.SubscriptionsModule.getLastRecordInGroup(groupId, records, time);
				// The group key is productId + platform of the incoming change, and the lookup
				// uses the time argument.
				if (( ( lastRecord == default(object) ) || ( ( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "active", 373703110, true)) ) && ( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "active", 373703110, true))) ) ) )) {
					return global::evtedor.core.CopyObject.copyObjectDynamic(subscriptionFeatures);
				}
				else {
					// Carrying the previous features forward keeps a renewal or status update on
					// the set it already had. The copy keeps the two records from sharing one
					// object.
					return global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(lastRecord, "features", 316108029, true));
				}
			}
		}
		
		
		/// <summary>
		/// Finds the newest record, at or before time, for the product on the given platform inside
		/// the subscription the product belongs to.
		/// </summary>
		public virtual object getLastRecordByGroup(string productId, string platform, double time) {
			unchecked {
				string groupId = global::evtedor.modules.SubscriptionsModule.generateGroupId(productId, platform);
				// The product's subscription link supplies the subscription id used to read the
				// stored history.
				object subscription = this.getSubscriptionData(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getSubscriptionLinkByProductId(productId), "subscriptionId", 2006253656, true)));
				if (( subscription == default(object) )) {
					return default(object);
				}
				
				return global::evtedor.modules.SubscriptionsModule.getLastRecordInGroup(groupId, ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(subscription, "records", 821774530, true)) ), time);
			}
		}
		
		
		/// <summary>
		/// Resolves a product id to the subscriptionLink object of its reward. It throws when the
		/// product is not defined, and returns null when the reward is missing or is an "instant"
		/// reward.
		/// </summary>
		public virtual object getSubscriptionLinkByProductId(string productId) {
			unchecked {
				// The product definition is read from defs under products.<productId>.
				object product = this.defs._get(new global::haxe.root.Array(new object[]{"products", productId}));
				if (( product == default(object) )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/SubscriptionsModule.hx:299: characters 23-59)");
				}
				
				// The reward is read in one path lookup: productValues.<valueId>.reward.
				object productValues = this.defs._get(new global::haxe.root.Array(new object[]{"productValues", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(product, "valueId", 1886141868, true)), "reward"}));
				object rewardValue = ( ( productValues != default(object) ) ? ( productValues ) : ( default(object) ) );
				if (( rewardValue == default(object) )) {
					return default(object);
				}
				
				object reward = rewardValue;
				// The reward's first field name selects the branch: instant gives null,
				// subscription gives its link, and any other kind throws.
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
				{
					case "instant":
					{
						return default(object);
					}
					
					
					case "subscription":
					{
						object subscription = global::haxe.lang.Runtime.getField(reward, "subscription", 906034973, true);
						return global::haxe.lang.Runtime.getField(subscription, "subscriptionLink", 1226282423, true);
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Returns the features object of the tier definition that SubscriptionTools.getTierDef
		/// resolves for the link. These are the starting features for a new active record.
		/// </summary>
		public virtual object getSubscriptionFeaturesIds(object subscriptionLink) {
			unchecked {
				return global::haxe.lang.Runtime.getField(global::evtedor.SubscriptionTools.getTierDef(subscriptionLink, this.defs), "features", 316108029, true);
			}
		}
		
		
		/// <summary>
		/// Returns the tier level of the product that governs the subscription at the time, boxed
		/// as an int, or null when nothing is active.
		/// </summary>
		public virtual object getActiveSubscriptionTier(string subscriptionId, double time) {
			unchecked {
				string productId = this.getActiveSubscriptionProductId(subscriptionId, time);
				if (( productId == default(string) )) {
					return default(object);
				}
				
				object link = this.getSubscriptionLinkByProductId(productId);
				if (( link == default(object) )) {
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Unknown subscription with productId ", productId));
				}
				
				// The link's tierLevel is stored as a number and truncated to int.
				return ((int) (global::haxe.lang.Runtime.getField_f(link, "tierLevel", 223077634, true)) );
			}
		}
		
		
		/// <summary>
		/// Like getSubscriptionData followed by getCurrentActiveRecord; null when the map, the
		/// entry or an active record is missing.
		/// </summary>
		public virtual object getCurrentActiveRecordInstanced(string subscriptionId, double time) {
			unchecked {
				object subscriptions = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object subscriptionMap = ( ( subscriptions != default(object) ) ? ( global::haxe.lang.Runtime.getField(subscriptions, "subscriptions", 182336182, true) ) : ( default(object) ) );
				if (( subscriptionMap == default(object) )) {
					return default(object);
				}
				
				object subscription = global::haxe.root.Reflect.@field(subscriptionMap, subscriptionId);
				if (( subscription == default(object) )) {
					return default(object);
				}
				
				return global::evtedor.modules.SubscriptionsModule.getCurrentActiveRecord(subscription, time);
			}
		}
		
		
		/// <summary>
		/// Reads the productId from the governing active record, or returns null when there is
		/// none.
		/// </summary>
		public virtual string getActiveSubscriptionProductId(string subscriptionId, double time) {
			unchecked {
				object activeRecord = this.getCurrentActiveRecordInstanced(subscriptionId, time);
				if (( activeRecord != default(object) )) {
					return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(activeRecord, "changeData", 481070010, true), "data", 1113806378, true), "productId", 1698535658, true));
				}
				
				return default(string);
			}
		}
		
		
		/// <summary>
		/// Returns the productId of the newest record at time in the group stored under the
		/// platform string, but only if isCurrent accepts that record. Otherwise returns null.
		/// </summary>
		public virtual string getCurrentSubscriptionProductIdForPlatform(string subscriptionId, string platform, double time) {
			unchecked {
				object subscription = this.getSubscriptionData(subscriptionId);
				if (( subscription == default(object) )) {
					return default(string);
				}
				
				// Records are grouped and filtered for the time before the platform group is
				// picked.
				global::haxe.ds.StringMap groups = global::evtedor.modules.SubscriptionsModule.groupRecordsByPlatform(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(subscription, "records", 821774530, true)) ), ((object) (time) ));
				global::haxe.root.Array groupRecords = ((global::haxe.root.Array) (groups.@get(platform)) );
				if (( groupRecords == default(global::haxe.root.Array) )) {
					return default(string);
				}
				
				// The newest record is taken regardless of its active flag; isCurrent then decides
				// whether it still counts.
				object lastRecord = global::evtedor.modules.SubscriptionsModule.getLastRecord(groupRecords, time);
				if (( ! (this.isCurrent(lastRecord)) )) {
					return default(string);
				}
				
				return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "productId", 1698535658, true));
			}
		}
		
		
		/// <summary>
		/// A record still counts as current when it is active, in grace period or paused. Otherwise
		/// its isOnHold flag decides, and when that flag is missing, its autoRenew flag decides.
		/// </summary>
		public virtual bool isCurrent(object record) {
			unchecked {
				object lastData = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(record, "changeData", 481070010, true), "data", 1113806378, true);
				// Only a record that is inactive, not in grace and not paused reaches the fallback
				// flags.
				if (( ( ( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(record, "changeData", 481070010, true), "active", 373703110, true))) ) && ( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(lastData, "isGracePeriod", 1735226191, true))) ) ) && ( ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(lastData, "isOnPaused", 1239435575, true))) ) )) {
					// A present isOnHold value, even false, takes priority over autoRenew.
					object value = global::haxe.lang.Runtime.getField(lastData, "isOnHold", 1074163080, true);
					if (( value != default(object) )) {
						return global::haxe.lang.Runtime.toBool(value);
					}
					else {
						return global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(lastData, "autoRenew", 1154464926, true));
					}
					
				}
				
				return true;
			}
		}
		
		
		/// <summary>
		/// A subscription is available unless its definition has a restriction that the
		/// restrictions module reports as unmet.
		/// </summary>
		public virtual bool isSubscriptionAvailable(string subscriptionId) {
			unchecked {
				object restriction = this.defs._get(new global::haxe.root.Array(new object[]{"subscriptions", subscriptionId, "restriction"}));
				if (( restriction != default(object) )) {
					return this.restrictions.areRestrictionsMet(restriction);
				}
				
				return true;
			}
		}
		
		
		/// <summary>
		/// Looks in each platform group for the record closest to the time that is in its paused
		/// window. It returns the one with the latest change time across groups, or null when no
		/// paused record exists.
		/// </summary>
		public virtual object getLastPausedSubscriptionRecord(string subscriptionId, double time) {
			unchecked {
				object subscription = this.getSubscriptionData(subscriptionId);
				if (( subscription == default(object) )) {
					return default(object);
				}
				
				object result = default(object);
				// Groups are filtered for the time first, and each group is then searched on its
				// own.
				object groupIterator = new global::haxe.ds._StringMap.StringMapValueIterator(global::evtedor.modules.SubscriptionsModule.groupRecordsByPlatform(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(subscription, "records", 821774530, true)) ), ((object) (time) )));
				while (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(groupIterator, "hasNext", 407283053, ((object[]) (null) ))) )) {
					global::haxe.root.Array groupRecords = ((global::haxe.root.Array) (global::haxe.lang.Runtime.callField(groupIterator, "next", 1224901875, ((object[]) (null) ))) );
					// A missing or empty group ends the whole search with null instead of moving
					// on to the next group.
					if (( groupRecords == default(global::haxe.root.Array) )) {
						return default(object);
					}
					
					if (( ((groupRecords).length) == 0 )) {
						return default(object);
					}
					
					object lastRecord = default(object);
					double bestDiff = default(double);
					{
						int index = 0;
						while (( ( index < groupRecords.length ) )) {
							object currentRecord = groupRecords.__get(index);
							 ++index;
							double recordTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(currentRecord, "changeData", 481070010, true), "time", 1291635725, true);
							if (( recordTime > time )) {
								continue;
							}
							
							double diff = ( time - recordTime );
							// bestDiff moves only when a paused record is accepted, so a newer
							// non-paused record does not hide an older paused one.
							if (( ( lastRecord == default(object) ) || ( diff < bestDiff ) )) {
								if (global::evtedor.modules.SubscriptionsModule.isRecordPaused(currentRecord, time)) {
									lastRecord = currentRecord;
									bestDiff = diff;
								}
								
							}
							
						}
						
					}
					
					// Across groups the later change time wins; the comparison is strict, so on a
					// tie the group found first is kept.
					if (( ( lastRecord != default(object) ) && ( ( result == default(object) ) || ( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "time", 1291635725, true) > global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(result, "changeData", 481070010, true), "time", 1291635725, true) ) ) )) {
						result = lastRecord;
					}
					
				}
				
				return result;
			}
		}
		
		
		/// <summary>
		/// Returns the platform stored on the selected paused record, or null when nothing is
		/// paused.
		/// </summary>
		public virtual string getPausedSubscriptionPlatform(string subscriptionId, double time) {
			unchecked {
				object lastRecord = this.getLastPausedSubscriptionRecord(subscriptionId, time);
				if (( lastRecord != default(object) )) {
					return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "platform", 1744417459, true));
				}
				else {
					return default(string);
				}
				
			}
		}
		
		
		/// <summary>
		/// Follows the paused record's product through products and productValues to its
		/// subscription reward's period string. Returns null when nothing is paused or the reward
		/// is not a subscription.
		/// </summary>
		public virtual string getPausedSubscriptionPeriod(string subscriptionId, double time) {
			global::evtedor.modules.SubscriptionsModule owner = this;
			object lastRecord = this.getLastPausedSubscriptionRecord(subscriptionId, time);
			if (( lastRecord != default(object) )) {
				string productId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "productId", 1698535658, true));
				object products = owner.defs._get(new global::haxe.root.Array(new object[]{"products"}));
				object productValues = owner.defs._get(new global::haxe.root.Array(new object[]{"productValues"}));
				// The product and its value entry are looked up directly, without the null checks
				// getSubscriptionLinkByProductId makes.
				object reward = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(productValues, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(products, productId), "valueId", 1886141868, true))), "reward", 186260335, true);
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
				{
					case "subscription":
					{
						return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "subscription", 906034973, true), "period", 991650049, true));
					}
					
					
					default:
					{
						return default(string);
					}
				}
				
			}
			else {
				return default(string);
			}
			
		}
		
		
		/// <summary>
		/// Returns the tier level of the paused record's product, or 0 when nothing is paused or
		/// the product has no subscription link.
		/// </summary>
		public virtual int getPausedSubscriptionTierLevel(string subscriptionId, double time) {
			global::evtedor.modules.SubscriptionsModule owner = this;
			object lastRecord = this.getLastPausedSubscriptionRecord(subscriptionId, time);
			if (( lastRecord != default(object) )) {
				object link = owner.getSubscriptionLinkByProductId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "productId", 1698535658, true)));
				if (( link != default(object) )) {
					return ((int) (global::haxe.lang.Runtime.getField_f(link, "tierLevel", 223077634, true)) );
				}
				else {
					return 0;
				}
				
			}
			else {
				return 0;
			}
			
		}
		
		
		/// <summary>
		/// Lists the platform of each platform group whose history at the time has an active
		/// record, or whose newest record is marked paused. An unknown subscription gives an empty
		/// list.
		/// </summary>
		public virtual global::haxe.root.Array getCurrentSubscriptionPlatforms(string subscriptionId, double time) {
			unchecked {
				global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
				object subscription = this.getSubscriptionData(subscriptionId);
				if (( subscription == default(object) )) {
					return result;
				}
				
				object groupIterator = new global::haxe.ds._StringMap.StringMapValueIterator(global::evtedor.modules.SubscriptionsModule.groupRecordsByPlatform(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(subscription, "records", 821774530, true)) ), ((object) (time) )));
				while (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(groupIterator, "hasNext", 407283053, ((object[]) (null) ))) )) {
					global::haxe.root.Array groupRecords = ((global::haxe.root.Array) (global::haxe.lang.Runtime.callField(groupIterator, "next", 1224901875, ((object[]) (null) ))) );
					object lastRecord = global::evtedor.modules.SubscriptionsModule.getLastRecord(groupRecords, time);
					// The platform pushed is read from the group's newest record, not from the
					// active record that qualified the group.
					if (( ( global::evtedor.modules.SubscriptionsModule.getLastActiveRecord(groupRecords, time) != default(object) ) || (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "isOnPaused", 1239435575, true))) )) {
						result.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(lastRecord, "changeData", 481070010, true), "data", 1113806378, true), "platform", 1744417459, true)));
					}
					
				}
				
				return result;
			}
		}
		
		
		/// <summary>
		/// Tells whether buying this product would count as a trial. That is true when a free trial
		/// is still available for its subscription and tier, or when a trial period is already
		/// active. Products with no subscription link give false.
		/// </summary>
		public virtual bool isTrialProduct(string productId, double time) {
			unchecked {
				object subscriptionLink = this.getSubscriptionLinkByProductId(productId);
				if (( subscriptionLink == default(object) )) {
					return false;
				}
				
				// When no trial is available any more, the answer falls back to whether the
				// current active record is a trial.
				if (( ! (this.isFreeTrialAvailable(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(subscriptionLink, "subscriptionId", 2006253656, true)), ((object) (((int) (global::haxe.lang.Runtime.getField_f(subscriptionLink, "tierLevel", 223077634, true)) )) ))) )) {
					return this.isSubscriptionTrialPeriodActive(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(subscriptionLink, "subscriptionId", 2006253656, true)), time);
				}
				
				return true;
			}
		}
		
		
		/// <summary>
		/// Sets one of the seven dependency fields by its field-name hash; unknown hashes go to the
		/// base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 420206532:
					{
						this.clientEvents = ((global::evtedor.core.TransactionManager) (value) );
						return value;
					}
					
					
					case 476440277:
					{
						this.levelProvider = ((global::evtedor.modules.player.CurrentLevelProvider) (value) );
						return value;
					}
					
					
					case 380091925:
					{
						this.statReporter = ((global::evtedor.core.TransactionManager) (value) );
						return value;
					}
					
					
					case 1109859047:
					{
						this.restrictions = ((global::evtedor.modules.RestrictionsModule) (value) );
						return value;
					}
					
					
					case 316108029:
					{
						this.features = ((global::evtedor.modules.activated.ActivatedFeaturesModule) (value) );
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (value) );
						return value;
					}
					
					
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Looks up a member by its field-name hash. Method names give a closure bound to this
		/// instance, and field names give the field's current value. Anything else is handled by
		/// the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1359511043:
					{
						return new global::haxe.lang.Closure(this, "isTrialProduct", 1359511043);
					}
					
					
					case 1438155840:
					{
						return new global::haxe.lang.Closure(this, "getCurrentSubscriptionPlatforms", 1438155840);
					}
					
					
					case 1368227233:
					{
						return new global::haxe.lang.Closure(this, "getPausedSubscriptionTierLevel", 1368227233);
					}
					
					
					case 525451010:
					{
						return new global::haxe.lang.Closure(this, "getPausedSubscriptionPeriod", 525451010);
					}
					
					
					case 218387188:
					{
						return new global::haxe.lang.Closure(this, "getPausedSubscriptionPlatform", 218387188);
					}
					
					
					case 477904904:
					{
						return new global::haxe.lang.Closure(this, "getLastPausedSubscriptionRecord", 477904904);
					}
					
					
					case 666885794:
					{
						return new global::haxe.lang.Closure(this, "isSubscriptionAvailable", 666885794);
					}
					
					
					case 1340217711:
					{
						return new global::haxe.lang.Closure(this, "isCurrent", 1340217711);
					}
					
					
					case 76663858:
					{
						return new global::haxe.lang.Closure(this, "getCurrentSubscriptionProductIdForPlatform", 76663858);
					}
					
					
					case 1428064625:
					{
						return new global::haxe.lang.Closure(this, "getActiveSubscriptionProductId", 1428064625);
					}
					
					
					case 1127418869:
					{
						return new global::haxe.lang.Closure(this, "getCurrentActiveRecordInstanced", 1127418869);
					}
					
					
					case 1051697659:
					{
						return new global::haxe.lang.Closure(this, "getActiveSubscriptionTier", 1051697659);
					}
					
					
					case 1173219624:
					{
						return new global::haxe.lang.Closure(this, "getSubscriptionFeaturesIds", 1173219624);
					}
					
					
					case 214120102:
					{
						return new global::haxe.lang.Closure(this, "getSubscriptionLinkByProductId", 214120102);
					}
					
					
					case 263099819:
					{
						return new global::haxe.lang.Closure(this, "getLastRecordByGroup", 263099819);
					}
					
					
					case 668647495:
					{
						return new global::haxe.lang.Closure(this, "getFeaturesForRecord", 668647495);
					}
					
					
					case 1691766356:
					{
						return new global::haxe.lang.Closure(this, "hasFreeTrialProducts", 1691766356);
					}
					
					
					case 487752817:
					{
						return new global::haxe.lang.Closure(this, "notifyOnUpdate", 487752817);
					}
					
					
					case 1259096362:
					{
						return new global::haxe.lang.Closure(this, "getNextSubscriptionMilestone", 1259096362);
					}
					
					
					case 573235696:
					{
						return new global::haxe.lang.Closure(this, "isSubscriptionOnPause", 573235696);
					}
					
					
					case 2112765085:
					{
						return new global::haxe.lang.Closure(this, "getSubscriptionData", 2112765085);
					}
					
					
					case 1256367990:
					{
						return new global::haxe.lang.Closure(this, "isSubscriptionTrialPeriodActive", 1256367990);
					}
					
					
					case 1444472354:
					{
						return new global::haxe.lang.Closure(this, "isSubscriptionActiveInstanced", 1444472354);
					}
					
					
					case 1996224087:
					{
						return new global::haxe.lang.Closure(this, "getSubscriptionProducts", 1996224087);
					}
					
					
					case 763768637:
					{
						return new global::haxe.lang.Closure(this, "getSubscriptionWithFeature", 763768637);
					}
					
					
					case 1853315177:
					{
						return new global::haxe.lang.Closure(this, "isFreeTrialAvailable", 1853315177);
					}
					
					
					case 346267654:
					{
						return new global::haxe.lang.Closure(this, "getIsActive", 346267654);
					}
					
					
					case 212202281:
					{
						return new global::haxe.lang.Closure(this, "reportAutoRenewalStat", 212202281);
					}
					
					
					case 1071924239:
					{
						return new global::haxe.lang.Closure(this, "isAutoRenewalChange", 1071924239);
					}
					
					
					case 853628283:
					{
						return new global::haxe.lang.Closure(this, "applySubscriptionChange", 853628283);
					}
					
					
					case 420206532:
					{
						return this.clientEvents;
					}
					
					
					case 476440277:
					{
						return this.levelProvider;
					}
					
					
					case 380091925:
					{
						return this.statReporter;
					}
					
					
					case 1109859047:
					{
						return this.restrictions;
					}
					
					
					case 316108029:
					{
						return this.features;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Calls a method by its field-name hash, converting the untyped arguments to the method's
		/// parameter types. The three void methods break out and return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1359511043:
					{
						return this.isTrialProduct(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1438155840:
					{
						return this.getCurrentSubscriptionPlatforms(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1368227233:
					{
						return this.getPausedSubscriptionTierLevel(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 525451010:
					{
						return this.getPausedSubscriptionPeriod(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 218387188:
					{
						return this.getPausedSubscriptionPlatform(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 477904904:
					{
						return this.getLastPausedSubscriptionRecord(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 666885794:
					{
						return this.isSubscriptionAvailable(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1340217711:
					{
						return this.isCurrent(dynargs[0]);
					}
					
					
					case 76663858:
					{
						return this.getCurrentSubscriptionProductIdForPlatform(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
					}
					
					
					case 1428064625:
					{
						return this.getActiveSubscriptionProductId(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1127418869:
					{
						return this.getCurrentActiveRecordInstanced(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1051697659:
					{
						return this.getActiveSubscriptionTier(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1173219624:
					{
						return this.getSubscriptionFeaturesIds(dynargs[0]);
					}
					
					
					case 214120102:
					{
						return this.getSubscriptionLinkByProductId(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 263099819:
					{
						return this.getLastRecordByGroup(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
					}
					
					
					case 668647495:
					{
						return this.getFeaturesForRecord(dynargs[0], ((global::haxe.root.Array) (dynargs[1]) ), dynargs[2], global::haxe.lang.Runtime.toDouble(dynargs[3]));
					}
					
					
					case 1691766356:
					{
						return this.hasFreeTrialProducts(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1]);
					}
					
					
					case 487752817:
					{
						this.notifyOnUpdate(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 1259096362:
					{
						return this.getNextSubscriptionMilestone(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 573235696:
					{
						return this.isSubscriptionOnPause(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 2112765085:
					{
						return this.getSubscriptionData(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1256367990:
					{
						return this.isSubscriptionTrialPeriodActive(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1444472354:
					{
						return this.isSubscriptionActiveInstanced(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1996224087:
					{
						return this.getSubscriptionProducts(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 763768637:
					{
						return this.getSubscriptionWithFeature(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1853315177:
					{
						return this.isFreeTrialAvailable(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1]);
					}
					
					
					case 346267654:
					{
						return this.getIsActive(dynargs[0], ((global::haxe.root.Array) (dynargs[1]) ));
					}
					
					
					case 212202281:
					{
						this.reportAutoRenewalStat(dynargs[0]);
						break;
					}
					
					
					case 1071924239:
					{
						return this.isAutoRenewalChange(dynargs[0], dynargs[1]);
					}
					
					
					case 853628283:
					{
						this.applySubscriptionChange(dynargs[0], ((SubscriptionChangeSource) (dynargs[1]) ), global::haxe.lang.Runtime.toDouble(dynargs[2]));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
				}
				
				// Reached only after a void method call, so callers get null for those.
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds the seven dependency field names to the list before the base class appends its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("clientEvents");
				baseArr.push("levelProvider");
				baseArr.push("statReporter");
				baseArr.push("restrictions");
				baseArr.push("features");
				baseArr.push("defs");
				baseArr.push("storage");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
		/// <summary>
		/// Player data tree; the subscription state lives under its self branch.
		/// </summary>
		public evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Definition tree read for products, productValues and subscriptions.
		/// </summary>
		public evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Receives notifyOnChange after a change is stored and on notifyOnUpdate.
		/// </summary>
		public evtedor.modules.activated.ActivatedFeaturesModule features;
		
		/// <summary>
		/// Checks definition restrictions for isSubscriptionAvailable.
		/// </summary>
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		public evtedor.core.TransactionManager statReporter;
		
		/// <summary>
		/// Passed to the renewal statistic together with defs and storage.
		/// </summary>
		public evtedor.modules.player.CurrentLevelProvider levelProvider;
		
		/// <summary>
		/// Transaction whose changes list receives SubscriptionRenewed events.
		/// </summary>
		public evtedor.core.TransactionManager clientEvents;
		
		
		private static global::System.Collections.Generic.Dictionary<string, int> kj;
		
	}
}
