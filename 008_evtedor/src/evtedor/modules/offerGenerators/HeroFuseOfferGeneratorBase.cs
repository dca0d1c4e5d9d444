/*
 * Builds a fusion material offer for a single hero. Starting at the fusion after the hero's
 * fusionCounter, it buys successive entries from the heroFuses defs while each one's realCost fits
 * the remaining budget. It sums their materials for the hero skill's type. What is left of the
 * budget is split between boost consumables and chests, and the offer object is returned to the
 * caller rather than stored. __hx_getField and __hx_invokeField let dynamic callers reach
 * createOfferForHero by name.
 */
using System;

using haxe.root;

namespace evtedor.modules.offerGenerators
{
	public class HeroFuseOfferGeneratorBase : evtedor.modules.offerGenerators.OfferGeneratorBase
	{
		public HeroFuseOfferGeneratorBase(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public HeroFuseOfferGeneratorBase(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.RandomModule random, evtedor.modules.OffersModule offers) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.offerGenerators.HeroFuseOfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_HeroFuseOfferGeneratorBase(this, storage, defs, random, offers);
		}
		
		
		protected static void __hx_ctor_rambo_modules_offerGenerators_HeroFuseOfferGeneratorBase(global::evtedor.modules.offerGenerators.HeroFuseOfferGeneratorBase __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.RandomModule random, evtedor.modules.OffersModule offers)
		{
			evtedor.modules.offerGenerators.OfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(__hx_this, defs, random, offers, storage);
		}
		
		
		/// <summary>
		/// Returns null when no fuse is affordable. Otherwise it returns the offer built from the
		/// materials. A missing hero def or skill def throws before any budget is spent.
		/// </summary>
		public virtual   object createOfferForHero(object hero, object budgetData, object tier, string slot, double time)
		{
			object heroDef = this.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))}));
			if (heroDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/offerGenerators/HeroFuseOfferGeneratorBase.hx:20: characters 23-58)");
			}
			
			object skillDef = this.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true))}));
			if (skillDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/offerGenerators/HeroFuseOfferGeneratorBase.hx:21: characters 25-69)");
			}
			
			int budget = ((int) (global::haxe.lang.Runtime.getField_f(budgetData, "budget", 1329795589, true)) );
			object fuseMaterials = new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			global::haxe.root.Array fusesDefList = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) );
			// Fuses are bought strictly in list order from fusionCounter + 1, stopping at the
			// first one that costs too much or at the end of the list. For fusionCounter 1 and a
			// budget of 100, with costs 40, 50 and 30 at indexes 2, 3 and 4, fuses 2 and 3 are
			// bought, leaving 10, and fuse 4 stops the loop.
			int nextFuseIndex = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ) + 1;
			object nextFuse = ((fusesDefList.length > nextFuseIndex) ? fusesDefList.__get(nextFuseIndex) : null);
			while (((nextFuse != null) && ( ((int) (global::haxe.lang.Runtime.getField_f(nextFuse, "realCost", 82918603, true)) ) <= budget )))
			{
				global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat("fusion cost = ", global::haxe.lang.Runtime.toString(((object) (((int) (global::haxe.lang.Runtime.getField_f(nextFuse, "realCost", 82918603, true)) )) ))), 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"createOfferForHero", "rambo.modules.offerGenerators.HeroFuseOfferGeneratorBase", "HeroFuseOfferGeneratorBase.hx"}, new int[]{1981972957}, new double[]{29d}));
				// Each fuse's materials are grouped by skill type, and only the group matching
				// this hero's skill type is used.
				global::haxe.root.Array materialsList = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(nextFuse, "materials", 537638380, true), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillDef, "type", 1292432058, true))));
				{
					int _g1 = 0;
					while (( _g1 < materialsList.length ))
					{
						string materialId = global::haxe.lang.Runtime.toString(materialsList.__get(_g1++));
						// A material starts at 0 the first time it is seen, so the same material
						// appearing in several fuses is summed into one count.
						if ( ! (global::haxe.root.Reflect.hasField(fuseMaterials, materialId)) )
						{
							global::haxe.root.Reflect.setField(fuseMaterials, materialId, ((object) (0) ));
						}
						
						object materialsForSkill = global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(nextFuse, "materials", 537638380, true), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillDef, "type", 1292432058, true)));
						global::haxe.root.Reflect.setField(fuseMaterials, materialId, ((object) (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(fuseMaterials, materialId)) + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(materialsForSkill, materialId)) )) ));
					}
					
				}
				
				budget -= ((int) (global::haxe.lang.Runtime.getField_f(nextFuse, "realCost", 82918603, true)) );
				nextFuse = ((fusesDefList.length > ( ++nextFuseIndex )) ? fusesDefList.__get(nextFuseIndex) : null);
			}
			
			// If no fuse was bought, or the bought fuses listed no materials for this type, there
			// is no offer.
			if (( global::haxe.root.Reflect.fields(fuseMaterials).length <= 0 ))
			{
				return null;
			}
			
			{
				global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat("add fuse materials = ", global::haxe.root.Std.@string(fuseMaterials)), 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"createOfferForHero", "rambo.modules.offerGenerators.HeroFuseOfferGeneratorBase", "HeroFuseOfferGeneratorBase.hx"}, new int[]{1981972957}, new double[]{41d}));
				global::haxe.root.Array materials = new global::haxe.root.Array();
				global::haxe.root.Array materialsList1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(fuseMaterials);
				{
					int _g3 = 0;
					while (( _g3 < materialsList1.length ))
					{
						string materialId1 = global::haxe.lang.Runtime.toString(materialsList1.__get(_g3++));
						object data1 = global::haxe.root.Reflect.@field(fuseMaterials, materialId1);
						// Each material becomes an entry holding its id, a false flag and the
						// summed count.
						object material = new global::haxe.lang.DynamicObject(new int[]{23515, 1084899632, 1248019663}, new object[]{materialId1, false, data1}, new int[0], new double[0]);
						materials.push(material);
					}
					
				}
				
				global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat("remaining budget = ", global::haxe.lang.Runtime.toString(((object) (budget) ))), 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"createOfferForHero", "rambo.modules.offerGenerators.HeroFuseOfferGeneratorBase", "HeroFuseOfferGeneratorBase.hx"}, new int[]{1981972957}, new double[]{52d}));
				object boostReward = this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "medalBudget", this.getType()}));
				// The boost share uses the same medalBudget setting with a 0.2 default, truncated
				// to int. For example, 10 left gives a boost of 2.
				int budgetBoost = ((int) ((((double) (budget) ) * ((boostReward != null) ? global::haxe.lang.Runtime.toDouble(boostReward) : 0.2))) );
				object boosterReward = this.createBoostConsumablesReward(budgetBoost);
				if (boosterReward != null)
				{
					global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("add consumables = { ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(boosterReward, "id", 23515, true))), " : "), global::haxe.lang.Runtime.toString(((object) (((int) (global::haxe.lang.Runtime.getField_f(boosterReward, "count", 1248019663, true)) )) ))), " }"), 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"createOfferForHero", "rambo.modules.offerGenerators.HeroFuseOfferGeneratorBase", "HeroFuseOfferGeneratorBase.hx"}, new int[]{1981972957}, new double[]{58d}));
					materials.push(boosterReward);
				}
				
				// Chests get the remaining budget minus the boost, so the two parts always add up
				// to the remaining budget.
				global::haxe.root.Array chestsRewards = this.createChestReward(( budget - budgetBoost ));
				// The boost consumable, if any, is pushed into the same array as the materials.
				object rewards = new global::haxe.lang.DynamicObject(new int[]{758636583}, new object[]{materials}, new int[0], new double[0]);
				if (chestsRewards != null)
				{
					global::haxe.lang.Runtime.setField(rewards, "chests", 974865042, ((object) (chestsRewards) ));
				}
				
				if (( ((int) (global::haxe.lang.Runtime.getField_f(budgetData, "bonusReal", 551098781, true)) ) > 0 ))
				{
					global::haxe.lang.Runtime.setField(rewards, "realBonus", 985241185, ((object) (((int) (global::haxe.lang.Runtime.getField_f(budgetData, "bonusReal", 551098781, true)) )) ));
				}
				
				global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat("RESULTING REWARDS = ", global::haxe.root.Std.@string(rewards)), 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"createOfferForHero", "rambo.modules.offerGenerators.HeroFuseOfferGeneratorBase", "HeroFuseOfferGeneratorBase.hx"}, new int[]{1981972957}, new double[]{74d}));
				string offerType = this.getType();
				string offerTypeSlot = this.getTypeSlot();
				string offerTier = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tier, "tier", 1291633954, true));
				int bonusPct = ((int) (global::haxe.lang.Runtime.getField_f(budgetData, "bonusPct", 310530498, true)) );
				double packDuration = this.getPackDuration();
				object stage = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object sessionNumber = ((stage != null) ? ((object) (global::haxe.lang.Runtime.getField_f(stage, "sessionNumber", 294139583, true)) ) : null);
				// The offer holds the caller's slot, the rewards, the type slot, the tier's tier
				// string and the type. Its numeric values are the session number (0 when storage
				// has no self object), time, time plus the pack duration, and bonusPct.
				return new global::haxe.lang.DynamicObject(new int[]{255585722, 733865508, 958456280, 1291633954, 1292432058}, new object[]{slot, rewards, offerTypeSlot, offerTier, offerType}, new int[]{88341268, 99632527, 790726024, 894630852}, new double[]{((sessionNumber != null) ? global::haxe.lang.Runtime.toInt(sessionNumber) : 0), time, (time + packDuration), bonusPct});
			}
		}
		
		
		public   override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			if (hash == 942444163)
			{
				return new global::haxe.lang.Closure(this, "createOfferForHero", 942444163);
			}
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
		/// <summary>
		/// Dynamic call path: it converts the fourth argument to string and the fifth to double
		/// before calling createOfferForHero. Other hashes go to the base.
		/// </summary>
		public   override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 942444163:
				{
					return this.createOfferForHero(dynargs[0], dynargs[1], dynargs[2], global::haxe.lang.Runtime.toString(dynargs[3]), global::haxe.lang.Runtime.toDouble(dynargs[4]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
	}
}
