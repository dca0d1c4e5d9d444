/*
 * Turns one configured global offer entry into live offers whose time window follows an activity.
 * A caller must first store an index into the global offer list in globalOfferIndex, either
 * directly or through the dynamic field setters. createOffer reads and clears that index and
 * resolves the entry's activity through ActivitiesModule, creating and caching it if needed. It
 * then derives the activity's start and finish times, and for each offer pack in the entry it
 * checks restrictions, picks a reward through OfferRewardSelector, and passes the result to
 * OffersModule.setCurrentOffer. The field getter and setter overrides expose the extra fields and
 * methods to dynamic access by name.
 */
using System;

using haxe.root;

namespace evtedor.modules.offerGenerators
{
	public class GlobalOfferGenerator : evtedor.modules.offerGenerators.OfferGeneratorBase
	{
		public GlobalOfferGenerator(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Normal constructor: it hands every dependency to the static initializer below, so
		/// subclasses can reuse the same setup.
		/// </summary>
		public GlobalOfferGenerator(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.OffersModule offers, evtedor.modules.RestrictionsModule restrictions, evtedor.modules.ActivitiesModule activities, evtedor.modules.OptionSelectorModule optionSelector) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.offerGenerators.GlobalOfferGenerator.__hx_ctor_rambo_modules_offerGenerators_GlobalOfferGenerator(this, storage, defs, offers, restrictions, activities, optionSelector);
		}
		
		
		protected static void __hx_ctor_rambo_modules_offerGenerators_GlobalOfferGenerator(global::evtedor.modules.offerGenerators.GlobalOfferGenerator __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.OffersModule offers, evtedor.modules.RestrictionsModule restrictions, evtedor.modules.ActivitiesModule activities, evtedor.modules.OptionSelectorModule optionSelector)
		{
			// Runs the base initializer first. The fields set after this line are assigned
			// afterwards, so the base step receives this object's random field as it stands at
			// that moment.
			evtedor.modules.offerGenerators.OfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(__hx_this, defs, __hx_this.random, offers, storage);
			__hx_this.offers = offers;
			__hx_this.restrictions = restrictions;
			__hx_this.activities = activities;
			__hx_this.optionSelector = optionSelector;
		}
		
		
		public   override   string getType()
		{
			return "global";
		}
		
		
		public   override   string getTypeSlot()
		{
			return "global";
		}
		
		
		/// <summary>
		/// Only the configured activity times, the pack list and the reward options feed the offer
		/// here. Any failed lookup along the way throws a HaxeException.
		/// </summary>
		public   override   void createOffer(object tier, string paymentStatus, double time)
		{
			// globalOfferIndex is a precondition. It is cleared a few lines below, so a second
			// call without setting it again throws here.
			if (this.globalOfferIndex == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Global offer is undefined! Use setup before create global offer.");
			}
			
			// The global offer list lives in the defs under offerSettings.global.globalOffers. The
			// stored index is converted to int, so a stored 2.0 selects element 2.
			global::haxe.root.Array globalOffers = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "global", "globalOffers"}))) );
			object globalOffer = globalOffers.__get(global::haxe.lang.Runtime.toInt(this.globalOfferIndex));
			this.globalOfferIndex = null;
			global::evtedor.modules.ActivitiesModule activities = this.activities;
			string activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(globalOffer, "activityId", 1492434826, true));
			Activity activity = null;
			// If the activity is already cached in the module's map, that instance is reused.
			// Otherwise a new Activity is built only when the defs' activities object has a field
			// with this id, and it is stored in the map so later calls find it.
			if (((global::haxe.ds.StringMap) ((object) (activities.activities) )).exists(activityId))
			{
				activity = ((Activity) (((global::haxe.ds.StringMap) ((object) (activities.activities) )).@get(activityId)) );
			}
			else
			{
				global::haxe.IMap activityMap = activities.activities;
				if ( ! (global::haxe.root.Reflect.hasField(activities.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)) )
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can't create activity: Undefined activity id \"", activityId), "\""));
				}
				
				Activity newActivity = new Activity(((global::evtedor.modules.IActivityListener) (activities) ), activityId, activities.defs, activities.storage, activities.scheduler);
				((global::haxe.ds.StringMap) ((object) (activityMap) )).@set(activityId, ((object) (newActivity) ));
				activity = newActivity;
			}
			
			// A per-activity config saved under self.activities[activityId] in storage takes
			// priority. When none is saved, a config holding stageDurations and a start time is
			// rebuilt from the activity def.
			object stage = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object act = ((stage != null) ? global::haxe.lang.Runtime.getField(stage, "activities", 1491645421, true) : null);
			object act1 = ((act != null) ? global::haxe.root.Reflect.@field(act, activity.activityId) : null);
			object config = null;
			if (act1 != null)
			{
				config = act1;
			}
			else
			{
				object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (activityDef == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				object startType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double activityStartTime = 0d;
				// Only the first key of startType chooses the case. "scheduled" asks the scheduler
				// for the start time, "single" reads startType.single.startTime, and any other key
				// throws "invalid choice". For example, {single:{startTime:1000}} yields a config
				// whose start time is 1000.
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case "scheduled":
					{
						activityStartTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					}
					
					
					case "single":
					{
						activityStartTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				global::haxe.root.Array stageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				config = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{activityStartTime});
			}
			
			// The offer's start time comes from ActivityTools.getStartTime applied to the resolved
			// config.
			double startTime = global::evtedor.ActivityTools.getStartTime(config);
			// This repeats the same config lookup in full to feed getFinishTime, so both times
			// come from the same source rules.
			object stage1 = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object act2 = ((stage1 != null) ? global::haxe.lang.Runtime.getField(stage1, "activities", 1491645421, true) : null);
			object act3 = ((act2 != null) ? global::haxe.root.Reflect.@field(act2, activity.activityId) : null);
			object config1 = null;
			if (act3 != null)
			{
				config1 = act3;
			}
			else
			{
				object activityDef1 = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if (activityDef1 == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				object startType1 = global::haxe.lang.Runtime.getField(activityDef1, "startType", 100428860, true);
				double activityStartTime1 = 0d;
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType1).__get(0)))
				{
					case "scheduled":
					{
						activityStartTime1 = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					}
					
					
					case "single":
					{
						activityStartTime1 = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType1, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				global::haxe.root.Array stageDurations1 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef1, "stageDurations", 957253633, true)) );
				config1 = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations1}, new int[]{99632527}, new double[]{activityStartTime1});
			}
			
			double endTime = global::evtedor.ActivityTools.getFinishTime(config1);
			{
				int _g = 0;
				// Packs are handled in the order they are listed in the entry's offers array. A
				// pack id that is missing from offerPacks throws.
				global::haxe.root.Array _g1 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(globalOffer, "offers", 1614086999, true)) );
				while (( _g < _g1.length ))
				{
					string offerId = global::haxe.lang.Runtime.toString(_g1.__get(_g++));
					object offerPack = this.defs._get(new global::haxe.root.Array(new object[]{"offerPacks", offerId}));
					if (offerPack == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/offerGenerators/GlobalOfferGenerator.hx:48: characters 23-54)");
					}
					
					bool _restricted = false;
					if ((global::haxe.lang.Runtime.getField(offerPack, "restriction", 996864012, true) != null))
					{
						global::evtedor.modules.RestrictionsModule restrictions = this.restrictions;
						object restriction = global::haxe.lang.Runtime.getField(offerPack, "restriction", 996864012, true);
						// The negated result of areRestrictionsMet is stored as _restricted. A true value
						// makes the return below stop the whole loop, so no later pack is
						// processed either.
						_restricted =  ! (restrictions.areRestrictionsMet(restriction)) ;
					}
					else
					{
						_restricted = false;
					}
					
					if (_restricted)
					{
						return;
					}
					
					// The reward is chosen from the pack's rewardOptions at the given time. The
					// chosen option carries both a profit value and a reward payload.
					object reward = new global::evtedor.OfferRewardSelector(this.optionSelector).getOption(global::haxe.lang.Runtime.getField(offerPack, "rewardOptions", 945691567, true), time);
					object stage2 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					// When storage has no self object, the session number falls back to 0 in the
					// offer below.
					object sessionNumber = ((stage2 != null) ? ((object) (global::haxe.lang.Runtime.getField_f(stage2, "sessionNumber", 294139583, true)) ) : null);
					string offerType = this.getType();
					string offerTypeSlot = this.getTypeSlot();
					string offerTier = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(offerPack, "tier", 1291633954, true));
					// The profit is truncated to int, so a profit of 12.9 becomes 12.
					int offerProfit = ((int) (global::haxe.lang.Runtime.getField_f(reward, "profit", 894630852, true)) );
					object offerData = global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true));
					// The offer holds the literal "global", the reward payload, the type slot, the
					// pack's tier string and the type. Its numeric values are the session number,
					// the activity start and end times, and the profit. setCurrentOffer is called
					// once for each unrestricted pack reached before any restricted one.
					object offer = new global::haxe.lang.DynamicObject(new int[]{255585722, 733865508, 958456280, 1291633954, 1292432058}, new object[]{"global", offerData, offerTypeSlot, offerTier, offerType}, new int[]{88341268, 99632527, 790726024, 894630852}, new double[]{((sessionNumber != null) ? global::haxe.lang.Runtime.toInt(sessionNumber) : 0), startTime, endTime, offerProfit});
					this.offers.setCurrentOffer(offer);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Float setter used by dynamic access. Only the globalOfferIndex hash is handled here; it
		/// stores the value boxed, and every other hash goes to the base class.
		/// </summary>
		public   override   double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			if (hash == 1575632665)
			{
				this.globalOfferIndex = value;
				return value;
			}
			
			return base.__hx_setField_f(field, hash, value, handleProperties);
		}
		
		
		/// <summary>
		/// Object setter for the fields this class adds. Unknown hashes fall through to the base,
		/// which handles the inherited fields.
		/// </summary>
		public   override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1109859047:
				{
					this.restrictions = ((evtedor.modules.RestrictionsModule) (value) );
					return value;
				}
				
				
				case 1491645421:
				{
					this.activities = ((evtedor.modules.ActivitiesModule) (value) );
					return value;
				}
				
				
				case 578404276:
				{
					this.optionSelector = ((evtedor.modules.OptionSelectorModule) (value) );
					return value;
				}
				
				
				case 1575632665:
				{
					this.globalOfferIndex = value;
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns this class's fields by hash, or wraps createOffer, getTypeSlot and getType in a
		/// Closure so they can be called dynamically. Anything else is resolved by the base.
		/// </summary>
		public   override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1109859047:
				{
					return this.restrictions;
				}
				
				
				case 1491645421:
				{
					return this.activities;
				}
				
				
				case 578404276:
				{
					return this.optionSelector;
				}
				
				
				case 1575632665:
				{
					return this.globalOfferIndex;
				}
				
				
				case 1454316800:
				{
					return new global::haxe.lang.Closure(this, "createOffer", 1454316800);
				}
				
				
				case 1595188366:
				{
					return new global::haxe.lang.Closure(this, "getTypeSlot", 1595188366);
				}
				
				
				case 529244784:
				{
					return new global::haxe.lang.Closure(this, "getType", 529244784);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public   override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			if (hash == 1575632665)
			{
				return global::haxe.lang.Runtime.toDouble(this.globalOfferIndex);
			}
			
			return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
		}
		
		
		/// <summary>
		/// Adds this class's field names before the base adds its own, so the list ends up covering
		/// the whole hierarchy.
		/// </summary>
		public   override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("globalOfferIndex");
			baseArr.push("optionSelector");
			baseArr.push("activities");
			baseArr.push("restrictions");
			base.__hx_getFields(baseArr);
		}
		
		
		public  evtedor.modules.RestrictionsModule restrictions;
		
		public  evtedor.modules.ActivitiesModule activities;
		
		public  evtedor.modules.OptionSelectorModule optionSelector;
		
		/// <summary>
		/// Stored as object so it can be null, which means no global offer has been set up.
		/// </summary>
		public  object globalOfferIndex;
		
	}
}
