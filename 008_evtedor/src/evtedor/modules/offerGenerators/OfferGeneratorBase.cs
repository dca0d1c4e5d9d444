/*
 * Builds personal offers. Each generator names its type, and OfferGeneratorBase turns a tier and
 * payment status into a budget and spends it on boost consumables and chests. It then wraps the
 * rewards into an offer record whose duration and budget shares are looked up by that type.
 * Subclasses override only getType and createOffer; most end by passing the record to
 * OffersModule.setCurrentOffer, while the clan generator queues a server command instead. Budget
 * objects flow from generateOfferBudget into createConsumablesRewards and makeOffer.
 */
namespace evtedor.modules.offerGenerators
{
	/// <summary>
	/// A generator of one type of personal offer.
	/// </summary>
	public interface IOfferGenerator
	{
		string getType();
		
		string getTypeSlot();
		
		void createOffer(object tier, string paymentStatus, double time);
	}
	
	
	/// <summary>
	/// What the generators share: the value budget of an offer for a tier and payment status
	/// (offerSettings.local.budgetSettings[tier][status]: budget times multiplier, the part above
	/// the budget being the bonus), spending a budget on boost consumables (the dearest one that
	/// fits, bought as often as it fits) and on chests (offerSettings.local.generatedChests), the
	/// pack duration (durations[type]) and the offer record itself.
	/// </summary>
	public class OfferGeneratorBase : global::haxe.lang.HxObject, global::evtedor.modules.offerGenerators.IOfferGenerator
	{
		public OfferGeneratorBase(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Subclasses call the EmptyObject constructor of the base and then this helper, which is
		/// where the four shared dependencies are set.
		/// </summary>
		public static void __hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(global::evtedor.modules.offerGenerators.OfferGeneratorBase __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers, global::evtedor.core.DataStorage storage)
		{
			__hx_this.defs = defs;
			__hx_this.random = random;
			__hx_this.offers = offers;
			__hx_this.storage = storage;
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.RandomModule random;
		
		public global::evtedor.modules.OffersModule offers;
		
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// The base returns null; every generator below overrides it, and the durations and
		/// medalBudget lookups use whatever it returns.
		/// </summary>
		public virtual string getType()
		{
			return null;
		}
		
		
		/// <summary>
		/// Generators that override nothing here store the same value for type and type slot in the
		/// offer.
		/// </summary>
		public virtual string getTypeSlot()
		{
			return this.getType();
		}
		
		
		/// <summary>
		/// Does nothing in the base; each generator supplies its own.
		/// </summary>
		public virtual void createOffer(object tier, string paymentStatus, double time)
		{
		}
		
		
		public virtual object generateOfferBudget(object tier, string paymentStatus)
		{
			// The tier object's tier field and the payment status pick the settings; a missing
			// pair throws with the status in the message.
			object settings = this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "budgetSettings", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tier, "tier", 1291633954, true)), paymentStatus}));
			if (( settings == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет бюджета оффера для статуса ", paymentStatus));
			}
			
			// The base budget is truncated to int before the multiplier applies.
			int budget = ((int) (global::haxe.lang.Runtime.getField_f(settings, "budget", 1329795589, true)) );
			object multiplierValue = global::haxe.lang.Runtime.getField(settings, "multiplier", 18409345, false);
			double multiplier = ( (( multiplierValue != null )) ? (global::haxe.lang.Runtime.toDouble(multiplierValue)) : (1.0) );
			// Example: budget 1000 with multiplier 1.25 gives a total of 1250, a bonus percent of
			// 25 and a bonus of 250. The returned budget field holds the total, not the base 1000.
			// Without a multiplier, every bonus is 0.
			int total = ((int) (( budget * multiplier )) );
			return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{310530498, 551098781, 1329795589}, new double[]{((double) (((int) (global::System.Math.Round(( ( multiplier - 1 ) * 100 ))) )) ), ( total - budget ), total});
		}
		
		
		public virtual object createBoostConsumablesReward(int budget)
		{
			object consumables = this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables"}));
			string bestId = null;
			int bestCost = 0;
			// Keeps the dearest consumable with a positive realCost not above the budget; on equal
			// cost, the first in key order stays.
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
			int i = 0;
			while (( i < ids.length ))
			{
				string id = global::haxe.lang.Runtime.toString(ids.__get(i++));
				object cost = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(consumables, id), "realCost", 82918603, false);
				int realCost = ( (( cost != null )) ? (global::haxe.lang.Runtime.toInt(cost)) : (0) );
				if (( ( realCost > 0 ) && ( realCost <= budget ) && ( realCost > bestCost ) ))
				{
					bestId = id;
					bestCost = realCost;
				}
				
			}
			
			// Null when nothing fits, including a budget of 0. Otherwise the count is integer
			// division: budget 250 and best cost 100 give 2, with the remaining 50 unspent.
			if (( bestId == null ))
			{
				return null;
			}
			
			return new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{bestId}, new int[]{1248019663}, new double[]{((double) (( budget / bestCost )) )});
		}
		
		
		public virtual global::haxe.root.Array createChestReward(int budget)
		{
			global::haxe.root.Array chests = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "generatedChests"}))) );
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			int i = 0;
			// Chests are tried in the order the defs list them, not by cost, and each fitting
			// chest takes as many as fit before the rest moves on. Example: budget 1000 and costs
			// 300, 150, 80 give 3 of the first (100 left), none of the second and 1 of the third,
			// with 20 unspent.
			while (( ( chests != null ) && ( i < chests.length ) ))
			{
				object chest = chests.__get(i++);
				int realCost = ((int) (global::haxe.lang.Runtime.getField_f(chest, "realCost", 82918603, true)) );
				// A chest of cost 0 or below is skipped, which also keeps the division and modulo
				// off zero.
				if (( ( realCost > 0 ) && ( realCost <= budget ) ))
				{
					result.push(new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{global::haxe.lang.Runtime.getField(chest, "chestId", 499046652, true)}, new int[]{1248019663}, new double[]{((double) (( budget / realCost )) )}));
					budget = ( budget % realCost );
				}
				
			}
			
			// Null rather than an empty list when nothing fits; createConsumablesRewards then
			// leaves the chests field out.
			return ( (( result.length > 0 )) ? (result) : (null) );
		}
		
		
		public virtual double getPackDuration()
		{
			object duration = this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "durations", this.getType()}));
			// A type without a duration falls back to 86400000, which makeOffer adds as-is to the
			// start time.
			return ( (( duration != null )) ? (global::haxe.lang.Runtime.toDouble(duration)) : (86400000.0) );
		}
		
		
		/// <summary>
		/// The offer record, starting now and lasting the pack duration.
		/// </summary>
		public virtual object makeOffer(string slot, object rewards, object tier, object budgetData, double time)
		{
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			// Missing player data or session number is stored as 0, a null tier as a null tier
			// string, and missing budget data as a bonus percent of 0.
			object sessionNumber = ( (( self != null )) ? (global::haxe.lang.Runtime.getField(self, "sessionNumber", 294139583, false)) : (null) );
			string offerTier = ( (( tier != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tier, "tier", 1291633954, true))) : (null) );
			double bonusPct = ( (( budgetData != null )) ? (global::haxe.lang.Runtime.getField_f(budgetData, "bonusPct", 310530498, true)) : (0.0) );
			// The record holds the slot, rewards, type slot, tier string and type. As numbers, it
			// holds the session number, the start time, the end time (start plus pack duration)
			// and the bonus percent.
			return new global::haxe.lang.DynamicObject(new int[]{255585722, 733865508, 958456280, 1291633954, 1292432058}, new object[]{slot, rewards, this.getTypeSlot(), offerTier, this.getType()}, new int[]{88341268, 99632527, 790726024, 894630852}, new double[]{( (( sessionNumber != null )) ? (global::haxe.lang.Runtime.toDouble(sessionNumber)) : (0.0) ), time, ( time + this.getPackDuration() ), bonusPct});
		}
		
		
		/// <summary>
		/// Spends the budget on boost consumables (the medalBudget share of the type, 0.2 by
		/// default) and chests, with the bonus real on top.
		/// </summary>
		public virtual object createConsumablesRewards(object budgetData, int budget)
		{
			object share = this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "medalBudget", this.getType()}));
			// The boost share is truncated to int and the rest goes to chests. With the total of
			// 1250 from the example above and the default 0.2, consumables get 250 and chests
			// 1000.
			int boostBudget = ((int) (( budget * ( (( share != null )) ? (global::haxe.lang.Runtime.toDouble(share)) : (0.2) ) )) );
			// Fields are set only for rewards that came out non-null, so the object can be empty.
			object rewards = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object booster = this.createBoostConsumablesReward(boostBudget);
			if (( booster != null ))
			{
				global::haxe.lang.Runtime.setField(rewards, "heroBoostConsumables", 758636583, new global::haxe.root.Array(new object[]{booster}));
			}
			
			global::haxe.root.Array chests = this.createChestReward(( budget - boostBudget ));
			if (( chests != null ))
			{
				global::haxe.lang.Runtime.setField(rewards, "chests", 974865042, chests);
			}
			
			// The bonus is added as a real reward on top of the items bought, truncated to int,
			// and only when above 0.
			if (( global::haxe.lang.Runtime.getField_f(budgetData, "bonusReal", 551098781, true) > 0 ))
			{
				global::haxe.lang.Runtime.setField(rewards, "realBonus", 985241185, ((object) (((int) (global::haxe.lang.Runtime.getField_f(budgetData, "bonusReal", 551098781, true)) )) ));
			}
			
			return rewards;
		}
		
	}
	
	
	/// <summary>
	/// A pack of boost consumables and chests for the army (type "army").
	/// </summary>
	public class ArmyBoostOfferGenerator : global::evtedor.modules.offerGenerators.OfferGeneratorBase
	{
		/// <summary>
		/// Passes EMPTY up and fills the shared fields through the helper, the way every generator
		/// here that derives straight from the base does.
		/// </summary>
		public ArmyBoostOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.offerGenerators.OfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(this, defs, random, offers, storage);
		}
		
		
		public override string getType()
		{
			return "army";
		}
		
		
		public override void createOffer(object tier, string paymentStatus, double time)
		{
			// The budget field, which already includes the multiplier, is what gets spent; every
			// pack goes to slot local1.
			object budgetData = this.generateOfferBudget(tier, paymentStatus);
			this.offers.setCurrentOffer(this.makeOffer("local1", this.createConsumablesRewards(budgetData, ((int) (global::haxe.lang.Runtime.getField_f(budgetData, "budget", 1329795589, true)) )), tier, budgetData, time));
		}
		
	}
	
	
	/// <summary>
	/// A pack of boost consumables and chests for hero abilities (type "ability").
	/// </summary>
	public class AbilityBoostOfferGenerator : global::evtedor.modules.offerGenerators.ArmyBoostOfferGenerator
	{
		/// <summary>
		/// Reuses the army constructor, so the same four dependencies are set.
		/// </summary>
		public AbilityBoostOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers) : base(storage, defs, random, offers)
		{
		}
		
		
		/// <summary>
		/// Only the type differs from the army generator. Since createConsumablesRewards and
		/// getPackDuration call getType, the ability pack uses its own medalBudget share and
		/// duration.
		/// </summary>
		public override string getType()
		{
			return "ability";
		}
		
	}
	
	
	/// <summary>
	/// A defence pack (type "defense"): boost consumables and chests, offered only while the player
	/// holds no more heroes than offerSettings.local.defenseOfferMaxHeroCounts names for the tier.
	/// </summary>
	public class DefenseBoostOfferGenerator : global::evtedor.modules.offerGenerators.ArmyBoostOfferGenerator
	{
		public DefenseBoostOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers, global::evtedor.StateMapStorage mapStorage, global::evtedor.modules.PlayerModule player) : base(storage, defs, random, offers)
		{
			this.mapStorage = mapStorage;
			this.player = player;
		}
		
		
		public global::evtedor.StateMapStorage mapStorage;
		
		public global::evtedor.modules.PlayerModule player;
		
		public override string getType()
		{
			return "defense";
		}
		
		
		public override void createOffer(object tier, string paymentStatus, double time)
		{
			object maxHeroes = this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "defenseOfferMaxHeroCounts", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tier, "tier", 1291633954, true))}));
			object heroes = this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			// The offer is skipped only when the stored hero count exceeds the tier's maximum:
			// with a maximum of 3, three heroes still get it and four do not. A missing maximum or
			// no stored heroes means no check.
			if (( ( maxHeroes != null ) && ( heroes != null ) && ( global::haxe.root.Reflect.fields(heroes).length > global::haxe.lang.Runtime.toInt(maxHeroes) ) ))
			{
				return;
			}
			
			// Runs the army generator's createOffer, whose lookups now use the type defense.
			base.createOffer(tier, paymentStatus, time);
		}
		
	}
	
	
	/// <summary>
	/// The starter pack: the pack of offerSettings.local.starterPacks the player is at
	/// (self.offers.starterPackIdx), then the next one.
	/// </summary>
	public class StarterOfferGenerator : global::evtedor.modules.offerGenerators.OfferGeneratorBase
	{
		public StarterOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers, global::evtedor.modules.PlayerModule player) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.offerGenerators.OfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(this, defs, random, offers, storage);
			this.player = player;
		}
		
		
		public global::evtedor.modules.PlayerModule player;
		
		public override string getType()
		{
			return "starter";
		}
		
		
		public override void createOffer(object tier, string paymentStatus, double time)
		{
			// The pack list depends on the payment status, while the index in
			// self.offers.starterPackIdx is one counter whatever the status.
			global::haxe.root.Array packs = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"offerSettings", "local", "starterPacks", paymentStatus}))) );
			object index = this.storage._get(new global::haxe.root.Array(new object[]{"self", "offers", "starterPackIdx"}));
			int packIndex = ( (( index != null )) ? (global::haxe.lang.Runtime.toInt(index)) : (0) );
			// Past the last pack nothing more is offered: with two packs, index 2 returns here.
			if (( ( packs == null ) || ( packIndex >= packs.length ) ))
			{
				return;
			}
			
			// The index moves on before the offer is set. The pack itself is the reward: no budget
			// is computed, and the bonus percent is 0.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "offers", "starterPackIdx"}), ((object) (( packIndex + 1 )) ));
			this.offers.setCurrentOffer(this.makeOffer("local1", global::evtedor.core.CopyObject.copyObjectDynamic(packs.__get(packIndex)), tier, null, time));
		}
		
	}
	
	
	/// <summary>
	/// Fusion materials for one of the player's heroes, the one of highest fusion that can go on
	/// (type "existingHero").
	/// </summary>
	public class ExistingHeroFuseOfferGenerator : global::evtedor.modules.offerGenerators.HeroFuseOfferGeneratorBase
	{
		public ExistingHeroFuseOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers) : base(storage, defs, random, offers)
		{
		}
		
		
		public override string getType()
		{
			return "existingHero";
		}
		
		
		public override void createOffer(object tier, string paymentStatus, double time)
		{
			// The budget is computed once and shared by every hero's attempt, and it is computed
			// even when the player has no heroes.
			object budgetData = this.generateOfferBudget(tier, paymentStatus);
			object heroes = this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			global::haxe.root.Array ids = ( (( heroes != null )) ? (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes)) : (new global::haxe.root.Array(new object[]{})) );
			object best = null;
			int i = 0;
			while (( i < ids.length ))
			{
				object hero = global::haxe.root.Reflect.field(heroes, global::haxe.lang.Runtime.toString(ids.__get(i++)));
				object offer = this.createOfferForHero(hero, budgetData, tier, "local1", time);
				// A hero counts only when createOfferForHero gives an offer. Among those, the
				// highest fusionCounter wins and ties keep the earlier hero; offerable heroes with
				// counters 2, 5, 5 leave the first 5.
				if (( ( offer != null ) && ( ( best == null ) || ( global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true) > global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(best, "hero", 1158363130, true), "fusionCounter", 245947224, true) ) ) ))
				{
					best = new global::haxe.lang.DynamicObject(new int[]{758375836, 1158363130}, new object[]{offer, hero}, new int[]{}, new double[]{});
				}
				
			}
			
			// No offerable hero means no offer is set.
			if (( best != null ))
			{
				this.offers.setCurrentOffer(global::haxe.lang.Runtime.getField(best, "offer", 758375836, true));
			}
			
		}
		
	}
	
	
	/// <summary>
	/// A hero the player does not have yet, with the materials of its first fusions (type
	/// "newHero"); the hero is drawn among the non-starter heroes of the defs.
	/// </summary>
	public class NewHeroFuseOfferGenerator : global::evtedor.modules.offerGenerators.HeroFuseOfferGeneratorBase
	{
		public NewHeroFuseOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers) : base(storage, defs, random, offers)
		{
		}
		
		
		public override string getType()
		{
			return "newHero";
		}
		
		
		public override void createOffer(object tier, string paymentStatus, double time)
		{
			object heroDefs = this.defs._get(new global::haxe.root.Array(new object[]{"heroes"}));
			// With no owned heroes, every def not excluded below is a candidate.
			object owned = this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			global::haxe.root.Array candidates = new global::haxe.root.Array(new object[]{});
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroDefs);
			int i = 0;
			while (( i < ids.length ))
			{
				string defId = global::haxe.lang.Runtime.toString(ids.__get(i++));
				object def = global::haxe.root.Reflect.field(heroDefs, defId);
				// Starter heroes and heroes with a rareReceipt are never offered here.
				if (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(def, "starter", 890972495, false)) || ( global::haxe.lang.Runtime.getField(def, "rareReceipt", 928283574, false) != null ) ))
				{
					continue;
				}
				
				bool has = false;
				global::haxe.root.Array heroIds = ( (( owned != null )) ? (global::haxe.root.Reflect.fields(owned)) : (new global::haxe.root.Array(new object[]{})) );
				int j = 0;
				while (( j < heroIds.length ))
				{
					// A def counts as owned when any stored hero has that defId, so owning one
					// copy excludes it.
					has = ( has || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(owned, global::haxe.lang.Runtime.toString(heroIds.__get(j++))), "defId", 1461859584, true)) == defId ) );
				}
				
				if (( ! (has) ))
				{
					candidates.push(defId);
				}
				
			}
			
			// Nothing is offered when the player owns every eligible hero.
			if (( candidates.length == 0 ))
			{
				return;
			}
			
			// The pick index is random() times the candidate count, truncated to int.
			string heroDefId = global::haxe.lang.Runtime.toString(candidates.__get(((int) (( this.random.random() * candidates.length )) )));
			// createOfferForHero gets a hero record holding only the defId and a fusionCounter of
			// 0; a null offer ends here.
			object offer = this.createOfferForHero(new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{heroDefId}, new int[]{245947224}, new double[]{0}), this.generateOfferBudget(tier, paymentStatus), tier, "local1", time);
			if (( offer == null ))
			{
				return;
			}
			
			// The hero itself is added to the rewards, replacing any heroes field the offer had.
			global::haxe.lang.Runtime.setField(global::haxe.lang.Runtime.getField(offer, "rewards", 733865508, true), "heroes", 138740456, new global::haxe.root.Array(new object[]{new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{heroDefId}, new int[]{}, new double[]{})}));
			this.offers.setCurrentOffer(offer);
		}
		
	}
	
	
	/// <summary>
	/// Clan boost offers are made by the server for the whole clan: the generator asks it for one
	/// (type "clan").
	/// </summary>
	public class ClanBoostOfferGenerator : global::evtedor.modules.offerGenerators.OfferGeneratorBase
	{
		public ClanBoostOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OffersModule offers, global::evtedor.core.TransactionManager serverCommands) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.offerGenerators.OfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(this, defs, random, offers, storage);
			this.serverCommands = serverCommands;
		}
		
		
		public global::evtedor.core.TransactionManager serverCommands;
		
		public override string getType()
		{
			return "clan";
		}
		
		
		public override void createOffer(object tier, string paymentStatus, double time)
		{
			// No offer is set locally. The tier and payment status are queued as a server command
			// on the transaction's changes, and time is not sent.
			this.serverCommands.changes.push(global::evtedor.core.Change.ExecuteServerCommand("createClanBoostOffer", new global::haxe.root.Array(new object[]{global::haxe.lang.Runtime.getField(tier, "tier", 1291633954, true), paymentStatus})));
		}
		
	}
	
	
	/// <summary>
	/// The offer a deep link names (self.offers.deepLinkOfferId, a key of defs.offerPacks), given
	/// once (type "deepLink").
	/// </summary>
	public class DeepLinkOfferGenerator : global::evtedor.modules.offerGenerators.OfferGeneratorBase
	{
		public DeepLinkOfferGenerator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.OptionSelectorModule optionSelector, global::evtedor.modules.OffersModule offers) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.offerGenerators.OfferGeneratorBase.__hx_ctor_rambo_modules_offerGenerators_OfferGeneratorBase(this, defs, random, offers, storage);
			this.optionSelector = optionSelector;
		}
		
		
		public global::evtedor.modules.OptionSelectorModule optionSelector;
		
		public override string getType()
		{
			return "deepLink";
		}
		
		
		public override void createOffer(object tier, string paymentStatus, double time)
		{
			// Nothing happens without a stored id or when the id names no pack, and in both cases
			// the id is kept.
			string packId = global::haxe.lang.Runtime.toString(this.storage._get(new global::haxe.root.Array(new object[]{"self", "offers", "deepLinkOfferId"})));
			object pack = ( (( packId != null )) ? (this.defs._get(new global::haxe.root.Array(new object[]{"offerPacks", packId}))) : (null) );
			if (( pack == null ))
			{
				return;
			}
			
			// The id is deleted before the offer is set, so the same link gives its offer only
			// once.
			this.storage._delete(new global::haxe.root.Array(new object[]{"self", "offers", "deepLinkOfferId"}));
			// The pack id is passed as the tier so the offer records it, and the slot is deepLink
			// instead of local1.
			object packTier = new global::haxe.lang.DynamicObject(new int[]{1291633954}, new object[]{packId}, new int[]{}, new double[]{});
			this.offers.setCurrentOffer(this.makeOffer("deepLink", global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(pack, "rewards", 733865508, true)), packTier, null, time));
		}
		
	}
}
