/*
 * Decides which reward list a reward pack gives at a given time. getRewards looks up the pack
 * under rewardPacks in context.defs. It prefers the pack's increasedRewards list when
 * getIncreasedRewards finds that the linked activity is active at that time, and otherwise returns
 * the pack's plain rewards. Finding the activity may create it and register it in the activities
 * module's map as a side effect. Activity timing comes from the player's stored activity state
 * when present, or else from the activity definition's start type and stage durations, and
 * ActivityTools.isActive makes the final call.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules{
	public class RewardPacksModule : global::haxe.lang.HxObject {
		
		
		public RewardPacksModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public RewardPacksModule(global::evtedor.Context context) {
			global::evtedor.modules.RewardPacksModule.__hx_ctor_rambo_modules_RewardPacksModule(this, context);
		}
		
		
		protected static void __hx_ctor_rambo_modules_RewardPacksModule(global::evtedor.modules.RewardPacksModule __hx_this, global::evtedor.Context context) {
			__hx_this.context = context;
		}
		
		
		/// <summary>
		/// packId must name an existing entry under rewardPacks in defs, or a "Value is null!"
		/// exception is thrown. time is passed unchanged to the activity check.
		/// </summary>
		public virtual global::haxe.root.Array getRewards(string packId, double time) {
			object pack = this.context.defs._get(new global::haxe.root.Array(new object[]{"rewardPacks", packId}));
			if (( pack != default(object) )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/RewardPacksModule.hx:20: characters 40-84)");
			}
			
			global::haxe.root.Array increasedRewards = this.getIncreasedRewards(pack, time);
			// A null here means either that the pack has no increasedRewards record or that its
			// activity is not active at time. Both cases fall back to the base rewards.
			if (( increasedRewards != default(global::haxe.root.Array) )) {
				return increasedRewards;
			}
			
			return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(pack, "rewards", 733865508, true))
				 );
		}
		
		
		/// <summary>
		/// Returns the record's rewards only when its activity is active at time. Every other path
		/// that does not throw returns null.
		/// </summary>
		public virtual global::haxe.root.Array getIncreasedRewards(object pack, double time) {
			object record = global::haxe.lang.Runtime.getField(pack, "increasedRewards", 1071738850, true);
			if (( record != default(object) )) {
				global::evtedor.modules.ActivitiesModule activities = this.context.modules.activities;
				string activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(record, "activityId", 1492434826, true));
				global::evtedor.modules.Activity activity = default(global::evtedor.modules.Activity);
				// Reuses an Activity already created for this id. Otherwise it checks that
				// defs.activities has the id and throws if not, then builds a new Activity from
				// the activities module's defs, storage and scheduler. The new Activity is stored
				// in the map so later calls reuse it.
				if (((global::haxe.ds.StringMap) ((object) (activities.activities) )).exists(activityId)) {
					activity = ((global::evtedor.modules.Activity) (((global::haxe.ds.StringMap) ((object) (activities.activities) )).@get(activityId)) );
				}
				else {
					global::haxe.IMap map = activities.activities;
					if ((!(global::haxe.root.Reflect.hasField(activities.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)))) {
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
					}
					
					global::evtedor.modules.Activity activity1 = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (activities) ), activityId, activities.defs, activities.storage, activities.scheduler);
					((global::haxe.ds.StringMap) ((object) (map) )).@set(activityId, ((object) (activity1) ));
					activity = activity1;
				}
				
				// Stored state under self.activities[activityId] takes priority over the
				// definition. Any missing link in that chain yields null, which sends control to
				// the definition branch.
				object self = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
				object activityState = ( (( self != default(object) )) ? (global::haxe.lang.Runtime.getField(self, "activities", 1491645421, true)) : (default(object)) );
				object result = ( (( activityState != default(object) )) ? (global::haxe.root.Reflect.field(activityState, activity.activityId)) : (default(object)) );
				object definition_;
				if ((result != default(object))) {
					object temp = default(object);
					if ((result != default(object))) {
						temp = result;
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:70: characters 40-59)");
					}
					
					definition_ = temp;
				}
				else {
					// Without stored state the activity definition is required, and a missing one
					// throws.
					object definition = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
					if (( definition != default(object) )) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
					}
					
					object startType = global::haxe.lang.Runtime.getField(definition, "startType", 100428860, true);
					double startTime = 0;
					// Only the first field name of startType is used. "scheduled" asks the
					// scheduler for the start time, "single" reads single.startTime, and any other
					// key throws "invalid choice".
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0))) {
						case "scheduled":
						{
							startTime = activity.scheduler.getActivityStartTime(activity.activityId);
							break;
						}
						
						
						case "single":
						{
							startTime = ((double) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true)) );
							break;
						}
						
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					
					global::haxe.root.Array durations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(definition, "stageDurations", 957253633, true)) );
					// Builds a minimal object carrying only stageDurations and startTime for
					// isActive.
					definition_ = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{durations}, new int[]{99632527}, new double[]{startTime});
				}
				
				if (global::evtedor.ActivityTools.isActive(definition_, time)) {
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(record, "rewards", 733865508, true))
						 );
				}
				
				return default(global::haxe.root.Array);
			}
			
			return default(global::haxe.root.Array);
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 427267567:{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 2047334552:{
					return new global::haxe.lang.Closure(this, "getIncreasedRewards", 2047334552);
				}
				
				
				case 2065656878:{
					return new global::haxe.lang.Closure(this, "getRewards", 2065656878);
				}
				
				
				case 427267567:{
					return this.context;
				}
				
				
				default:{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 2047334552:{
					return this.getIncreasedRewards(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 2065656878:{
					return this.getRewards(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				default:{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
		
		public global::evtedor.Context context;
		
	}
}
