/*
 * Decides which event lotteries are open at a given time and clears the progress of those that are
 * not. isLotteryAvailable reads the lottery's def and checks its time window and its restriction.
 * isAnyLotteryAvailable calls it for every lottery id in the defs, and cleanup calls it for every
 * id the player has progress for. cleanup is the only one that changes stored player state: it
 * takes back the lottery's token consumable through the consumables module, then deletes the
 * progress.
 */
namespace evtedor.modules.lotteries
{
	/// <summary>
	/// Event lotteries (defs.lotteries): a lottery is open while its optional startTime..endTime
	/// runs and its restriction is met. The player's progress per lottery is in self.lotteryData.
	/// </summary>
	public class LotteryModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves every dependency null; only the other constructor wires them.
		/// </summary>
		public LotteryModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public LotteryModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.modules.heroes.HeroesModule heroes, global::evtedor.modules.heroes.HeroAbilitiesModule heroAbilities, global::evtedor.modules.ConsumablesModule consumables, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.CommandEvents commandEvents, global::evtedor.core.TransactionManager transaction)
		{
			this.storage = storage;
			this.defs = defs;
			this.player = player;
			this.heroes = heroes;
			this.heroAbilities = heroAbilities;
			this.consumables = consumables;
			this.restrictions = restrictions;
			this.commandEvents = commandEvents;
			this.transaction = transaction;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.modules.heroes.HeroesModule heroes;
		
		public global::evtedor.modules.heroes.HeroAbilitiesModule heroAbilities;
		
		public global::evtedor.modules.ConsumablesModule consumables;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		public global::evtedor.CommandEvents commandEvents;
		
		public global::evtedor.core.TransactionManager transaction;
		
		/// <summary>
		/// The window is half-open: with startTime 100 and endTime 200, times 100 and 199.9 are
		/// open and 200 is not. A missing bound leaves that side open, and an unknown lottery id is
		/// never open.
		/// </summary>
		public virtual bool isLotteryAvailable(string lotteryId, double time)
		{
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"lotteries", lotteryId}));
			if (( def == null ))
			{
				return false;
			}
			
			object startTime = global::haxe.lang.Runtime.getField(def, "startTime", 99632527, false);
			object endTime = global::haxe.lang.Runtime.getField(def, "endTime", 790726024, false);
			if (( ( ( startTime != null ) && ( time < global::haxe.lang.Runtime.toDouble(startTime) ) ) || ( ( endTime != null ) && ( time >= global::haxe.lang.Runtime.toDouble(endTime) ) ) ))
			{
				return false;
			}
			
			// Restrictions are checked only inside the window, and a def without a restriction is
			// open to everyone.
			object restriction = global::haxe.lang.Runtime.getField(def, "restriction", 996864012, false);
			return ( ( restriction == null ) || this.restrictions.areRestrictionsMet(restriction) );
		}
		
		
		/// <summary>
		/// Stops at the first open lottery; with no lotteries in the defs it returns false.
		/// </summary>
		public virtual bool isAnyLotteryAvailable(double time)
		{
			object lotteries = this.defs._get(new global::haxe.root.Array(new object[]{"lotteries"}));
			global::haxe.root.Array ids = ( (( lotteries != null )) ? (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(lotteries)) : (new global::haxe.root.Array(new object[]{})) );
			int i = 0;
			while (( i < ids.length ))
			{
				if (this.isLotteryAvailable(global::haxe.lang.Runtime.toString(ids.__get(i++)), time))
				{
					return true;
				}
				
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Ends the lotteries that are over: their progress goes and the tokens left of them are
		/// taken back.
		/// </summary>
		public virtual void cleanup(double time)
		{
			object data = this.storage._get(new global::haxe.root.Array(new object[]{"self", "lotteryData"}));
			if (( data == null ))
			{
				return;
			}
			
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(data);
			int i = 0;
			while (( i < ids.length ))
			{
				string lotteryId = global::haxe.lang.Runtime.toString(ids.__get(i++));
				object def = this.defs._get(new global::haxe.root.Array(new object[]{"lotteries", lotteryId}));
				// Not available also covers a lottery that has not started yet or whose
				// restriction is unmet, so progress is wiped in those cases too. Ids without a def
				// keep their data.
				if (( ( def == null ) || this.isLotteryAvailable(lotteryId, time) ))
				{
					continue;
				}
				
				string token = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "tokenConsumable", 965377276, false));
				object tokens = ( (( token != null )) ? (this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", token}))) : (null) );
				// The whole held count is removed in one call, tagged LotteryReset with the token
				// id. A zero or missing count removes nothing, but the progress is still deleted.
				if (( ( tokens != null ) && ( global::haxe.lang.Runtime.toInt(tokens) > 0 ) ))
				{
					this.consumables.removeConsumables(global::haxe.root._DynamicObject.DynamicObject_Impl_.make(token, tokens), global::evtedor.ResourceChangeReason.LotteryReset(token));
				}
				
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "lotteryData", lotteryId}));
			}
			
		}
		
	}
}
