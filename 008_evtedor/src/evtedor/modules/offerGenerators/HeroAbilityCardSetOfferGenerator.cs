/*
 * Builds one local offer around a hero ability set bonus. It starts from a budget computed for the
 * tier and payment status. It collects every set in the heroAbilitySetBonuses defs that passes its
 * restriction and has an affordable rank, and picks one at random weighted by that rank's weight.
 * The cost of the chosen rank comes out of the budget. Part of the remainder buys boost
 * consumables and the rest goes to chests; the whole bundle then goes to
 * OffersModule.setCurrentOffer with a time window of time plus the pack duration.
 */
using System;

using haxe.root;

namespace evtedor.modules.offerGenerators
{
	public class HeroAbilityCardSetOfferGenerator : evtedor.modules.offerGenerators.OfferGeneratorBase
	{
		public HeroAbilityCardSetOfferGenerator(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Passes the random module and storage to the base initializer, and keeps restrictions
		/// locally for the set filter in createOffer.
		/// </summary>
		public HeroAbilityCardSetOfferGenerator(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.RandomModule random, evtedor.modules.RestrictionsModule restrictions, evtedor.modules.OffersModule offers) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator.__hx_ctor_rambo_modules_offerGenerators_HeroAbilityCardSetOfferGenerator(this, storage, defs, random, restrictions, offers);
		}
		
		
		protected static void __hx_ctor_rambo_modules_offerGenerators_HeroAbilityCardSetOfferGenerator(global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.RandomModule random, evtedor.modules.RestrictionsModule restrictions, evtedor.modules.OffersModule offers)
		{
			evtedor.modules.offerGenerators.OfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(__hx_this, defs, random, offers, storage);
			__hx_this.restrictions = restrictions;
			__hx_this.offers = offers;
		}
		
		
		public   override   string getType()
		{
			return "abilityCards";
		}
		
		
		public   override   string getTypeSlot()
		{
			return "abilityCards";
		}
		
		
		public   override   void createOffer(object tier, string paymentStatus, double time)
		{
			global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator _gthis = this;
			// budgetData supplies budget, bonusReal and bonusPct. The budget is truncated to int
			// before any comparison.
			object budgetData = this.generateOfferBudget(tier, paymentStatus);
			int budget = ((int) (global::haxe.lang.Runtime.getField_f(budgetData, "budget", 1329795589, true)) );
			global::haxe.root.Array sets = new global::haxe.root.Array();
			object setDefs = this.defs._get(new global::haxe.root.Array(new object[]{"heroAbilitySetBonuses"}));
			{
				int _g = 0;
				// Sets are visited in orderedKeys order, so the candidate list, and therefore the
				// weighted draw, sees a stable order.
				global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(setDefs);
				while (( _g < _g1.length ))
				{
					string setId = global::haxe.lang.Runtime.toString(_g1.__get(_g++));
					object setDef = global::haxe.root.Reflect.@field(setDefs, setId);
					bool valid = true;
					object restriction = global::haxe.lang.Runtime.getField(setDef, "offerRestriction", 922783696, true);
					if (restriction != null)
					{
						valid = _gthis.restrictions.areRestrictionsMet(restriction);
					}
					
					if ( ! (valid) )
					{
						continue;
					}
					
					// The ranks scan stops at the first rank that has offerSettings and costs more
					// than the budget. Ranks without offerSettings are skipped without stopping
					// the scan. For a budget of 100 and realCosts 30, 60, 120, 80, the result is
					// rank 1: rank 3 is never reached even though it would fit.
					int greatestAffordableRank = -1;
					{
						int _g2 = 0;
						int _g3 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(setDef, "ranks", 1679796551, true)) ).length;
						while (( _g2 < _g3 ))
						{
							int i = _g2++;
							bool _break = false;
							object rankSettings = global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(setDef, "ranks", 1679796551, true)) ).__get(i), "offerSettings", 2066487967, true);
							if (rankSettings != null)
							{
								if (( ((int) (global::haxe.lang.Runtime.getField_f(rankSettings, "realCost", 82918603, true)) ) > budget ))
								{
									_break = true;
								}
								else
								{
									greatestAffordableRank = i;
								}
								
							}
							
							if (_break)
							{
								break;
							}
							
						}
						
					}
					
					// A set where even the first priced rank is too expensive, or where no rank
					// has offerSettings, is left out.
					if (( greatestAffordableRank < 0 ))
					{
						continue;
					}
					
					object rankOfferSettings = global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(setDef, "ranks", 1679796551, true)) ).__get(greatestAffordableRank), "offerSettings", 2066487967, true);
					if (rankOfferSettings != null)
					{
						int weight = ((int) (global::haxe.lang.Runtime.getField_f(rankOfferSettings, "weight", 27685240, true)) );
						// Each candidate records the set id, the weight of its best affordable
						// rank and that rank's index.
						sets.push(new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{setId}, new int[]{27685240, 1269058988}, new double[]{weight, greatestAffordableRank}));
					}
					
				}
				
			}
			
			// With no candidates the method returns without setting any offer.
			if (( sets.length == 0 ))
			{
				return;
			}
			
			global::evtedor.modules.RandomModule random = this.random;
			global::haxe.root.Array value = sets;
			// The weight function is created once and cached in a static field, then reused on
			// later calls.
			global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator_createOffer_73__Fun f;
			if (global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator_createOffer_73__Fun.__hx_current != null)
			{
				f = global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator_createOffer_73__Fun.__hx_current;
			}
			else
			{
				f = new global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator_createOffer_73__Fun();
				global::evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator_createOffer_73__Fun.__hx_current = f;
			}
			
			object selectedSet = random.weightedRandom(value, f);
			// The chosen set id is looked up again, and a missing def throws.
			object setDef1 = this.defs._get(new global::haxe.root.Array(new object[]{"heroAbilitySetBonuses", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selectedSet, "id", 23515, true))}));
			if (setDef1 == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/offerGenerators/HeroAbilityCardSetOfferGenerator.hx:74: characters 30-84)");
			}
			
			string selectedSetId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(selectedSet, "id", 23515, true));
			int selectedRank = ((int) (global::haxe.lang.Runtime.getField_f(selectedSet, "rank", 1269058988, true)) );
			object setBonus = new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{selectedSetId}, new int[]{1269058988}, new double[]{selectedRank});
			object setBonusCardPackReward = new global::haxe.lang.DynamicObject(new int[]{1944876226}, new object[]{setBonus}, new int[0], new double[0]);
			object offerSettings = global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(setDef1, "ranks", 1679796551, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(selectedSet, "rank", 1269058988, true)) )), "offerSettings", 2066487967, true);
			if (offerSettings != null)
			{
				// Only the chosen rank's realCost is deducted. For example, a budget of 100 with a
				// chosen cost of 60 leaves 40.
				budget -= ((int) (global::haxe.lang.Runtime.getField_f(offerSettings, "realCost", 82918603, true)) );
			}
			
			object boostReward = this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "medalBudget", this.getType()}));
			// The boost share comes from offerSettings.local.medalBudget under this type and
			// defaults to 0.2. With 40 left, that gives 8 for boosts and (int)(40 * 0.8) = 32 for
			// chests. Each part is truncated on its own, so the two can add up to less than the
			// remaining budget.
			double setupRatio = ((boostReward != null) ? global::haxe.lang.Runtime.toDouble(boostReward) : 0.2);
			int budgetBoost = ((int) ((((double) (budget) ) * setupRatio)) );
			object boosterReward = this.createBoostConsumablesReward(budgetBoost);
			if (boosterReward != null)
			{
				// Boost consumables are attached only when createBoostConsumablesReward returns a
				// value, and then as a one-element array.
				global::haxe.lang.Runtime.setField(setBonusCardPackReward, "heroBoostConsumables", 758636583, ((object) (new global::haxe.root.Array(new object[]{boosterReward})) ));
			}
			
			global::haxe.root.Array chestRewards = this.createChestReward(((int) ((((double) (budget) ) * (1.0 - setupRatio))) ));
			if (chestRewards != null)
			{
				global::haxe.lang.Runtime.setField(setBonusCardPackReward, "chests", 974865042, ((object) (chestRewards) ));
			}
			
			// realBonus is added only when the budget's bonusReal is above zero.
			if (( ((int) (global::haxe.lang.Runtime.getField_f(budgetData, "bonusReal", 551098781, true)) ) > 0 ))
			{
				global::haxe.lang.Runtime.setField(setBonusCardPackReward, "realBonus", 985241185, ((object) (((int) (global::haxe.lang.Runtime.getField_f(budgetData, "bonusReal", 551098781, true)) )) ));
			}
			
			string offerType = this.getType();
			string offerTypeSlot = this.getTypeSlot();
			string offerTier = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tier, "tier", 1291633954, true));
			int bonusPct = ((int) (global::haxe.lang.Runtime.getField_f(budgetData, "bonusPct", 310530498, true)) );
			double packDuration = this.getPackDuration();
			object stage = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object sessionNumber = ((stage != null) ? ((object) (global::haxe.lang.Runtime.getField_f(stage, "sessionNumber", 294139583, true)) ) : null);
			// The offer holds the literal "local1", the set bonus bundle, the type slot, the
			// tier's tier string and the type. Its numeric values are the session number (0 when
			// storage has no self object), time, time plus the pack duration, and bonusPct.
			this.offers.setCurrentOffer(new global::haxe.lang.DynamicObject(new int[]{255585722, 733865508, 958456280, 1291633954, 1292432058}, new object[]{"local1", setBonusCardPackReward, offerTypeSlot, offerTier, offerType}, new int[]{88341268, 99632527, 790726024, 894630852}, new double[]{((sessionNumber != null) ? global::haxe.lang.Runtime.toInt(sessionNumber) : 0), time, (time + packDuration), bonusPct}));
		}
		
		
		/// <summary>
		/// Only the restrictions field is settable here by hash; everything else goes to the base.
		/// </summary>
		public   override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			if (hash == 1109859047)
			{
				this.restrictions = ((evtedor.modules.RestrictionsModule) (value) );
				return value;
			}
			
			return base.__hx_setField(field, hash, value, handleProperties);
		}
		
		
		/// <summary>
		/// Exposes restrictions and wraps the three overridden methods in Closures for dynamic
		/// calls.
		/// </summary>
		public   override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1109859047:
				{
					return this.restrictions;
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
		
		
		public   override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("restrictions");
			base.__hx_getFields(baseArr);
		}
		
		
		public  evtedor.modules.RestrictionsModule restrictions;
		
	}
}
