/*
 * Keeps the black market offer in the stored player state and changes it in two steps.
 * refreshItems replaces self.blackMarketState with a fresh draw. buyItem charges for pieces of a
 * lot in that draw, lowers the lot's remaining count and hands the goods to the chests,
 * consumables or heroes module. buyItem only sells what the last refresh stored, so a lot must be
 * drawn before it can be bought. Lot weights come from the BlackMarketModule_refreshItems_71__Fun
 * closure, which the draw passes to RandomModule.weightedRandom.
 */
namespace evtedor.modules
{
	/// <summary>
	/// The black market: lotsCount lots drawn by weight from defs.blackMarketLots (those whose
	/// restriction is met), renewed every autoRefreshPeriod or at once for the next of
	/// forceRefreshCosts. A lot ({id: {chest | consumable | heroPart}, cost, count}) is bought
	/// piece by piece until its count is used up. State: self.blackMarketState {autoRefreshTime,
	/// items: lot id to pieces left, forceRefreshCount}.
	/// </summary>
	public class BlackMarketModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves every collaborator unset; the methods below read them, so the fields must be
		/// assigned before any method is called.
		/// </summary>
		public BlackMarketModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BlackMarketModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.PlayerModule player, global::evtedor.modules.heroes.HeroesModule heroes, global::evtedor.modules.ConsumablesModule consumables, global::evtedor.modules.chests.ChestsModule chests, global::evtedor.modules.RestrictionsModule restrictions)
		{
			global::evtedor.modules.BlackMarketModule.__hx_ctor_rambo_modules_BlackMarketModule(this, storage, defs, random, player, heroes, consumables, chests, restrictions);
		}
		
		
		/// <summary>
		/// Stores the collaborators both public methods use: storage for self.blackMarketState,
		/// defs for settings and lots, and the other modules for paying, checking restrictions,
		/// drawing at random and delivering goods.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_BlackMarketModule(global::evtedor.modules.BlackMarketModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RandomModule random, global::evtedor.modules.PlayerModule player, global::evtedor.modules.heroes.HeroesModule heroes, global::evtedor.modules.ConsumablesModule consumables, global::evtedor.modules.chests.ChestsModule chests, global::evtedor.modules.RestrictionsModule restrictions)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.random = random;
			__hx_this.player = player;
			__hx_this.heroes = heroes;
			__hx_this.consumables = consumables;
			__hx_this.chests = chests;
			__hx_this.restrictions = restrictions;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.RandomModule random;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.modules.heroes.HeroesModule heroes;
		
		public global::evtedor.modules.ConsumablesModule consumables;
		
		public global::evtedor.modules.chests.ChestsModule chests;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		/// <summary>
		/// Draws new lots when the old ones are due (or forced, for a price); otherwise nothing
		/// changes.
		/// </summary>
		public virtual void refreshItems(double time, bool force)
		{
			object settings = this.defs._get(new global::haxe.root.Array(new object[]{"blackMarketSettings"}));
			object state = this.storage._get(new global::haxe.root.Array(new object[]{"self", "blackMarketState"}));
			int forceCount = 0;
			if (force)
			{
				// A missing state and a missing forceRefreshCount both start the paid refresh
				// counter at 0.
				object stored = ( (( state != null )) ? (global::haxe.lang.Runtime.getField(state, "forceRefreshCount", 1459942271, false)) : (null) );
				forceCount = ( (( stored != null )) ? (global::haxe.lang.Runtime.toInt(stored)) : (0) );
				global::haxe.root.Array costs = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(settings, "forceRefreshCosts", 1459844150, true)) );
				if (( costs.length > 0 ))
				{
					// The price is the cost at the counter's position, held at the last cost once
					// the counter passes the end: with three costs and five earlier forced
					// refreshes the index is min(5, 2) = 2. An empty cost list makes forced
					// refreshes free. The payment comes before any state is written, so if
					// spendResources throws, the old lots and counter stay.
					this.player.spendResources(costs.__get(( (( forceCount < costs.length )) ? (forceCount) : (( costs.length - 1 )) )), global::evtedor.ResourceChangeReason.BlackMarketRefresh(forceCount), null, null);
				}
				
				// The counter is written back below; a refresh that is not forced leaves
				// forceCount at 0, so every automatic refresh sets the next forced price back to
				// the first cost.
				forceCount++;
			}
			else if (( ( state != null ) && ( time < global::haxe.lang.Runtime.getField_f(state, "autoRefreshTime", 798162009, true) ) ))
			{
				// Before autoRefreshTime the call does nothing; with no stored state yet, the
				// first call always draws, even without force.
				return;
			}
			
			object lots = this.defs._get(new global::haxe.root.Array(new object[]{"blackMarketLots"}));
			global::haxe.root.Array candidates = new global::haxe.root.Array(new object[]{});
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(lots);
			int i = 0;
			while (( i < ids.length ))
			{
				string lotId = global::haxe.lang.Runtime.toString(ids.__get(i++));
				// Only lots with no restriction, or whose restriction is met, become candidates;
				// the rest are left out of this draw.
				object restriction = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(lots, lotId), "restriction", 996864012, false);
				if (( ( restriction == null ) || this.restrictions.areRestrictionsMet(restriction) ))
				{
					candidates.push(lotId);
				}
				
			}
			
			object items = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int lotsCount = ((int) (global::haxe.lang.Runtime.getField_f(settings, "lotsCount", 2064435885, true)) );
			int n = 0;
			// Draws without replacement, because each pick is removed from candidates, so no lot
			// appears twice. With fewer candidates than lotsCount the offer is shorter: lotsCount
			// 4 with three candidates gives three lots, and no candidates gives an empty items
			// object.
			while (( ( n < lotsCount ) && ( candidates.length > 0 ) ))
			{
				string picked = global::haxe.lang.Runtime.toString(this.random.weightedRandom(candidates, new global::evtedor.modules.BlackMarketModule_refreshItems_71__Fun(lots)));
				candidates.remove(picked);
				object count = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(lots, picked), "count", 1248019663, false);
				// A lot def without count offers one piece.
				global::haxe.root.Reflect.setField(items, picked, ((object) (( (( count != null )) ? (global::haxe.lang.Runtime.toInt(count)) : (1) )) ));
				n++;
			}
			
			// A forced refresh also resets autoRefreshTime to time plus autoRefreshPeriod, so the
			// next automatic renewal is a full period after this call.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "blackMarketState"}), new global::haxe.lang.DynamicObject(new int[]{1108126720}, new object[]{items}, new int[]{798162009, 1459942271}, new double[]{( time + global::haxe.lang.Runtime.getField_f(settings, "autoRefreshPeriod", 332872781, true) ), forceCount}));
		}
		
		
		/// <summary>
		/// Buys count pieces of an offered lot and gives them; returns what was given as an open
		/// chest result (null for a chest, which goes to the player's chests).
		/// </summary>
		public virtual object buyItem(double time, string id, int count, bool spendReal)
		{
			// left is the number of pieces still on offer; a lot outside the current draw has no
			// entry.
			object left = this.storage._get(new global::haxe.root.Array(new object[]{"self", "blackMarketState", "items", id}));
			// Rejects lots not on offer, counts above what is left and counts below 1, all before
			// anything is charged.
			if (( ( left == null ) || ( global::haxe.lang.Runtime.toInt(left) < count ) || ( count < 1 ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Лот недоступен на чёрном рынке: ", id));
			}
			
			object lot = this.defs._get(new global::haxe.root.Array(new object[]{"blackMarketLots", id}));
			object cost = global::haxe.lang.Runtime.getField(lot, "cost", 1103412813, false);
			if (( cost != null ))
			{
				// Charges the lot's cost scaled by count through ResourceTools.mul, passing
				// spendReal on to spendResources; a lot with no cost is given free.
				this.player.spendResources(global::evtedor.ResourceTools.mul(cost, ((double) (count) )), global::evtedor.ResourceChangeReason.BlackMarketBuying(id), ((object) (spendReal) ), null);
			}
			
			// Stock is lowered after payment and before delivery; a lot bought down to 0 stays in
			// items with 0 pieces, which the check above then refuses.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "blackMarketState", "items", id}), ((object) (( global::haxe.lang.Runtime.toInt(left) - count )) ));
			object reason = new global::haxe.lang.DynamicObject(new int[]{1359485147}, new object[]{true}, new int[]{}, new double[]{});
			// The lot's id holds a single key that names the kind of goods; its first field name
			// picks the branch below, and any other name throws.
			object goods = global::haxe.lang.Runtime.getField(lot, "id", 23515, true);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(goods).__get(0)))
			{
				case "chest":
				{
					// Adds count chests of that id with the reason object built above, and returns
					// null because nothing is opened here.
					this.chests.addChests(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(goods, "chest", 1169598145, true)), time, count, reason);
					return null;
				}
				
				
				case "consumable":
				{
					object consumable = global::haxe.lang.Runtime.getField(goods, "consumable", 1612784803, true);
					string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(consumable, "defId", 1461859584, true));
					// Each piece carries consumable.count units, so 3 pieces of a lot with count 5
					// give 15.
					int amount = ( ((int) (global::haxe.lang.Runtime.getField_f(consumable, "count", 1248019663, true)) ) * count );
					this.consumables.addOneConsumable(defId, amount, global::evtedor.ResourceChangeReason.BlackMarketBuying(id));
					return new global::haxe.lang.DynamicObject(new int[]{1380487884}, new object[]{new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{defId}, new int[]{1248019663}, new double[]{amount})}, new int[]{}, new double[]{});
				}
				
				
				case "heroPart":
				{
					object heroPart = global::haxe.lang.Runtime.getField(goods, "heroPart", 1472908557, true);
					string heroDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPart, "defId", 1461859584, true));
					// Hero parts scale the same way, and the result of addHeroParts is reshaped by
					// convertAddHeroPartsResult using the heroId it reports.
					object result = this.heroes.addHeroParts(heroDefId, ( ((int) (global::haxe.lang.Runtime.getField_f(heroPart, "count", 1248019663, true)) ) * count ), reason, time);
					return new global::haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{this.heroes.convertAddHeroPartsResult(((object) (((int) (global::haxe.lang.Runtime.getField_f(result, "heroId", 138734197, true)) )) ), heroDefId, result)}, new int[]{}, new double[]{});
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Weight of a black market lot, by its id.
	/// </summary>
	public class BlackMarketModule_refreshItems_71__Fun : global::haxe.lang.Function
	{
		public BlackMarketModule_refreshItems_71__Fun(object lots) : base(1, 1)
		{
			this.lots = lots;
		}
		
		
		/// <summary>
		/// The lot id can arrive in either argument slot; when the object slot is undefined, it is
		/// read from the number slot. The weight returned is the lot's weight field, taken from the
		/// lots def captured at construction.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			string lotId = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			return global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.lots, lotId), "weight", 27685240, true);
		}
		
		
		public object lots;
		
	}
}
