/*
 * Holds the reward of one chest category as up to five optional parts: a hero, hero parts, a boost
 * consumable, an ability card and a resource. The constructor checks each key on the source object
 * and wraps that sub-object in the matching type only when the key exists, so every absent part
 * stays null. Nothing here limits how many parts are set, so a caller reading a reward should test
 * each property for null rather than assume exactly one is filled.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The reward of a chest category: a hero, hero parts, a consumable, an ability card or a
	/// resource.
	/// </summary>
	public class ChestReward
	{
		/// <summary>
		/// Each sub-object is handed unchanged to its type's constructor, which reads its own
		/// fields. The five checks are independent, so their order has no effect.
		/// </summary>
		public ChestReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "hero"))
			{
				this._hero = new global::lanvetor.rambo.defData.HeroBoostRewardDef(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroPart"))
			{
				this._heroPart = new global::lanvetor.rambo.defData.ChestReward_heroPart(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumable"))
			{
				this._heroBoostConsumable = new global::lanvetor.rambo.defData.ChestReward_heroBoostConsumable(global::haxe.lang.Runtime.getField(value, "heroBoostConsumable", 1380487884, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilityCard"))
			{
				this._heroAbilityCard = new global::lanvetor.rambo.defData.ChestReward_heroAbilityCard(global::haxe.lang.Runtime.getField(value, "heroAbilityCard", 693999296, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resource"))
			{
				this._resource = new global::lanvetor.rambo.defData.ChestReward_resource(global::haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			
		}
		
		/// <summary>
		/// The hero part is parsed by HeroBoostRewardDef, not by a chest-specific type like the
		/// other four parts.
		/// </summary>
		public global::lanvetor.rambo.defData.HeroBoostRewardDef hero { get { return this._get_hero(); } }
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef _get_hero() { return this._hero; }
		
		public global::lanvetor.rambo.defData.ChestReward_heroPart heroPart { get { return this._get_heroPart(); } }
		protected global::lanvetor.rambo.defData.ChestReward_heroPart _get_heroPart() { return this._heroPart; }
		
		public global::lanvetor.rambo.defData.ChestReward_heroBoostConsumable heroBoostConsumable { get { return this._get_heroBoostConsumable(); } }
		protected global::lanvetor.rambo.defData.ChestReward_heroBoostConsumable _get_heroBoostConsumable() { return this._heroBoostConsumable; }
		
		public global::lanvetor.rambo.defData.ChestReward_heroAbilityCard heroAbilityCard { get { return this._get_heroAbilityCard(); } }
		protected global::lanvetor.rambo.defData.ChestReward_heroAbilityCard _get_heroAbilityCard() { return this._heroAbilityCard; }
		
		public global::lanvetor.rambo.defData.ChestReward_resource resource { get { return this._get_resource(); } }
		protected global::lanvetor.rambo.defData.ChestReward_resource _get_resource() { return this._resource; }
		
		/// <summary>
		/// All five fields are set only in the constructor and have no setters, so they keep the
		/// values read there for the life of the object.
		/// </summary>
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef _hero;
		protected global::lanvetor.rambo.defData.ChestReward_heroPart _heroPart;
		protected global::lanvetor.rambo.defData.ChestReward_heroBoostConsumable _heroBoostConsumable;
		protected global::lanvetor.rambo.defData.ChestReward_heroAbilityCard _heroAbilityCard;
		protected global::lanvetor.rambo.defData.ChestReward_resource _resource;
	}
}
