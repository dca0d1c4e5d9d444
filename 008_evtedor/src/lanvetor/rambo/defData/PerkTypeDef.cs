/*
 * Parses a perk type definition in which every known key is optional. When a key is present, its
 * sub-object is parsed into its own definition type, and when it is absent the matching property
 * stays null. The constructor runs the checks one after another and each is independent of the
 * others, so an object may carry any combination of keys. Which properties are non-null therefore
 * tells which keys the source object carried. The properties only return the stored fields and
 * never parse again.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PerkTypeDef
	{
		
		/// <summary>
		/// value must expose its fields to Reflect.hasField. Each branch hands the raw sub-object
		/// to the nested type's constructor, which does its own parsing.
		/// </summary>
		public PerkTypeDef(object value)
		{
			// Only present keys are parsed, so for an object holding only a "hero" key every
			// property except hero stays null.
			if (global::haxe.root.Reflect.hasField(value, "battleBuilding"))
			{
				this._battleBuilding = new global::lanvetor.rambo.defData.MapItemBattlePerkTypeDef(global::haxe.lang.Runtime.getField(value, "battleBuilding", 703749068, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleBuildingsCommon"))
			{
				// battleBuildingsCommon gets its own CommonMapItemBattlePerkTypeDef, separate from
				// the type used for battleBuilding, so the two can be present together.
				this._battleBuildingsCommon = new global::lanvetor.rambo.defData.CommonMapItemBattlePerkTypeDef(global::haxe.lang.Runtime.getField(value, "battleBuildingsCommon", 83441586, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleCommon"))
			{
				// battleCommon is the only key kept as a plain string rather than wrapped in a
				// definition object.
				this._battleCommon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battleCommon", 1001613443, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleEnergy"))
			{
				// battleEnergy is wrapped in UnparameteredPerkDef, which still receives the raw
				// sub-object.
				this._battleEnergy = new global::lanvetor.rambo.defData.UnparameteredPerkDef(global::haxe.lang.Runtime.getField(value, "battleEnergy", 1874697248, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hero"))
			{
				// hero becomes a HeroPerkDef. The check uses the exact key name, so case matters.
				this._hero = new global::lanvetor.rambo.defData.HeroPerkDef(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroPlaceLimit"))
			{
				// heroPlaceLimit is parsed separately from hero, so an entry can carry both.
				this._heroPlaceLimit = new global::lanvetor.rambo.defData.HeroPlaceLimitPerkDef(global::haxe.lang.Runtime.getField(value, "heroPlaceLimit", 55353742, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mineProduce"))
			{
				// mineProduce and zoneProduce share ProducePerkDef, so both are read the same way
				// and differ only in the key they come from.
				this._mineProduce = new global::lanvetor.rambo.defData.ProducePerkDef(global::haxe.lang.Runtime.getField(value, "mineProduce", 825364685, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resource"))
			{
				// resource is parsed by ResourceTypePerkDef, a different type from the
				// ProducePerkDef used for the two produce keys.
				this._resource = new global::lanvetor.rambo.defData.ResourceTypePerkDef(global::haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "traininGroundCapacity"))
			{
				// The hasField check and the property both use the exact key
				// traininGroundCapacity, and any other spelling in the source leaves this property
				// null.
				this._traininGroundCapacity = new global::lanvetor.rambo.defData.TrainingGroundCapacityPerkDef(global::haxe.lang.Runtime.getField(value, "traininGroundCapacity", 607910254, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unit"))
			{
				this._unit = new global::lanvetor.rambo.defData.UnitPerkDef(global::haxe.lang.Runtime.getField(value, "unit", 1302973060, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "warReward"))
			{
				this._warReward = new global::lanvetor.rambo.defData.ClanWarRewardPerkDef(global::haxe.lang.Runtime.getField(value, "warReward", 2123529911, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "zoneProduce"))
			{
				this._zoneProduce = new global::lanvetor.rambo.defData.ProducePerkDef(global::haxe.lang.Runtime.getField(value, "zoneProduce", 1044140628, true));
			}
			
		}
		
		
		/// <summary>
		/// These fields stay null unless the constructor found the matching key, and nothing in
		/// this class assigns them after construction.
		/// </summary>
		protected global::lanvetor.rambo.defData.MapItemBattlePerkTypeDef _battleBuilding;
		
		protected global::lanvetor.rambo.defData.CommonMapItemBattlePerkTypeDef _battleBuildingsCommon;
		
		protected string _battleCommon;
		
		protected global::lanvetor.rambo.defData.UnparameteredPerkDef _battleEnergy;
		
		protected global::lanvetor.rambo.defData.HeroPerkDef _hero;
		
		protected global::lanvetor.rambo.defData.HeroPlaceLimitPerkDef _heroPlaceLimit;
		
		protected global::lanvetor.rambo.defData.ProducePerkDef _mineProduce;
		
		protected global::lanvetor.rambo.defData.ResourceTypePerkDef _resource;
		
		protected global::lanvetor.rambo.defData.TrainingGroundCapacityPerkDef _traininGroundCapacity;
		
		protected global::lanvetor.rambo.defData.UnitPerkDef _unit;
		
		protected global::lanvetor.rambo.defData.ClanWarRewardPerkDef _warReward;
		
		protected global::lanvetor.rambo.defData.ProducePerkDef _zoneProduce;
		
		/// <summary>
		/// Each public property forwards to a matching protected _get_ method. That method returns
		/// the field as stored, or null when the key was absent.
		/// </summary>
		public global::lanvetor.rambo.defData.ProducePerkDef zoneProduce
		{
			get
			{
				return this._get_zoneProduce();
			}
		}
		
		
		public global::lanvetor.rambo.defData.ClanWarRewardPerkDef warReward
		{
			get
			{
				return this._get_warReward();
			}
		}
		
		
		public global::lanvetor.rambo.defData.UnitPerkDef unit
		{
			get
			{
				return this._get_unit();
			}
		}
		
		
		public global::lanvetor.rambo.defData.TrainingGroundCapacityPerkDef traininGroundCapacity
		{
			get
			{
				return this._get_traininGroundCapacity();
			}
		}
		
		
		public global::lanvetor.rambo.defData.ResourceTypePerkDef resource
		{
			get
			{
				return this._get_resource();
			}
		}
		
		
		public global::lanvetor.rambo.defData.ProducePerkDef mineProduce
		{
			get
			{
				return this._get_mineProduce();
			}
		}
		
		
		public global::lanvetor.rambo.defData.HeroPlaceLimitPerkDef heroPlaceLimit
		{
			get
			{
				return this._get_heroPlaceLimit();
			}
		}
		
		
		public global::lanvetor.rambo.defData.HeroPerkDef hero
		{
			get
			{
				return this._get_hero();
			}
		}
		
		
		public global::lanvetor.rambo.defData.UnparameteredPerkDef battleEnergy
		{
			get
			{
				return this._get_battleEnergy();
			}
		}
		
		
		/// <summary>
		/// battleCommon returns the string stored from the source object, or null when the key was
		/// absent.
		/// </summary>
		public string battleCommon
		{
			get
			{
				return this._get_battleCommon();
			}
		}
		
		
		public global::lanvetor.rambo.defData.CommonMapItemBattlePerkTypeDef battleBuildingsCommon
		{
			get
			{
				return this._get_battleBuildingsCommon();
			}
		}
		
		
		public global::lanvetor.rambo.defData.MapItemBattlePerkTypeDef battleBuilding
		{
			get
			{
				return this._get_battleBuilding();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.MapItemBattlePerkTypeDef _get_battleBuilding()
		{
			return this._battleBuilding;
		}
		
		
		protected global::lanvetor.rambo.defData.CommonMapItemBattlePerkTypeDef _get_battleBuildingsCommon()
		{
			return this._battleBuildingsCommon;
		}
		
		
		protected string _get_battleCommon()
		{
			return this._battleCommon;
		}
		
		
		protected global::lanvetor.rambo.defData.UnparameteredPerkDef _get_battleEnergy()
		{
			return this._battleEnergy;
		}
		
		
		protected global::lanvetor.rambo.defData.HeroPerkDef _get_hero()
		{
			return this._hero;
		}
		
		
		protected global::lanvetor.rambo.defData.HeroPlaceLimitPerkDef _get_heroPlaceLimit()
		{
			return this._heroPlaceLimit;
		}
		
		
		protected global::lanvetor.rambo.defData.ProducePerkDef _get_mineProduce()
		{
			return this._mineProduce;
		}
		
		
		protected global::lanvetor.rambo.defData.ResourceTypePerkDef _get_resource()
		{
			return this._resource;
		}
		
		
		protected global::lanvetor.rambo.defData.TrainingGroundCapacityPerkDef _get_traininGroundCapacity()
		{
			return this._traininGroundCapacity;
		}
		
		
		protected global::lanvetor.rambo.defData.UnitPerkDef _get_unit()
		{
			return this._unit;
		}
		
		
		protected global::lanvetor.rambo.defData.ClanWarRewardPerkDef _get_warReward()
		{
			return this._warReward;
		}
		
		
		protected global::lanvetor.rambo.defData.ProducePerkDef _get_zoneProduce()
		{
			return this._zoneProduce;
		}
		
	}
}
