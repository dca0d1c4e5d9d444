/*
 * After each battle, picks at most one offer and stores its id under self.battleOfferId, or
 * removes that entry. setupDefaultRestrictions must run first, because it fills the offers list
 * and registers battleEnd with the battle result handler. battleEnd walks the list in order and
 * asks isOfferNeeded whether the player's stored data calls for each offer. It then checks any
 * restriction for that offer from defs.battleOffers.
 */
namespace evtedor.modules.battleoffers
{
	/// <summary>
	/// The offer shown after a won battle (self.battleOfferId): StorageUpgrade when a resource
	/// storage is full, DockUpgrade when the dock holds resources that did not fit. An offer named in
	/// defs.battleOffers is shown only while its restriction is met.
	/// </summary>
	public class BattleOffersModule : global::haxe.lang.HxObject
	{
		public BattleOffersModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BattleOffersModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.BattleResultChangeHandler changeHandler, global::evtedor.modules.RestrictionsModule restrictions)
		{
			global::evtedor.modules.battleoffers.BattleOffersModule.__hx_ctor_evtedor_modules_battleoffers_BattleOffersModule(this, storage, defs, changeHandler, restrictions);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_battleoffers_BattleOffersModule(global::evtedor.modules.battleoffers.BattleOffersModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.BattleResultChangeHandler changeHandler, global::evtedor.modules.RestrictionsModule restrictions)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.changeHandler = changeHandler;
			__hx_this.restrictions = restrictions;
			__hx_this.offers = new global::haxe.root.Array(new object[]{});
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.BattleResultChangeHandler changeHandler;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		public global::haxe.root.Array offers;
		
		/// <summary>
		/// Registers the two offers in the order they are tried and starts listening to battle ends.
		/// </summary>
		public virtual void setupDefaultRestrictions()
		{
			this.offers.push("StorageUpgrade");
			this.offers.push("DockUpgrade");
			this.changeHandler.addBattleEndListener(new global::haxe.lang.Closure(this, "battleEnd", 400886147));
		}
		
		
		public virtual void battleEnd(string cellId, global::evtedor.battle.ProcessResult result)
		{
			// This stays null on a defeat, so a lost battle always clears any earlier offer.
			string offerId = null;
			if (result.victory)
			{
				int i = 0;
				// The walk stops at the first offer that is both needed and allowed, so
				// StorageUpgrade wins when both apply.
				while (( ( offerId == null ) && ( i < this.offers.length ) ))
				{
					string candidate = global::haxe.lang.Runtime.toString(this.offers.__get(i++));
					if (this.isOfferNeeded(candidate))
					{
						object restriction = this.defs._get(new global::haxe.root.Array(new object[]{"battleOffers", candidate, "restriction"}));
						// An offer with no restriction in defs is allowed whenever it is needed.
						if (( ( restriction == null ) || this.restrictions.areRestrictionsMet(restriction) ))
						{
							offerId = candidate;
						}
						
					}
					
				}
				
			}
			
			if (( offerId != null ))
			{
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "battleOfferId"}), offerId);
			}
			else
			{
				// Removing the entry stops an offer from an earlier battle from being shown after
				// a battle that yields none.
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "battleOfferId"}));
			}
			
		}
		
		
		public virtual bool isOfferNeeded(string offerId)
		{
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			// Any id other than StorageUpgrade is judged by the dock check further down.
			if (( offerId == "StorageUpgrade" ))
			{
				object limits = global::haxe.lang.Runtime.getField(self, "resourceLimits", 404853830, false);
				object resources = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(self, "player", 934865761, true), "resources", 967890917, true);
				if (( ( limits == null ) || ( resources == null ) ))
				{
					return false;
				}
				
				global::haxe.root.Array names = global::haxe.root.Reflect.fields(limits);
				int i = 0;
				while (( i < names.length ))
				{
					string name = global::haxe.lang.Runtime.toString(names.__get(i++));
					object amount = global::haxe.root.Reflect.field(resources, name);
					// A storage counts as full at its limit, not only above it: with a limit of
					// 500 and 500 wood, this returns true. Resources the player has no amount for
					// are skipped.
					if (( ( amount != null ) && ( global::haxe.lang.Runtime.toDouble(amount) >= global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(limits, name)) ) ))
					{
						return true;
					}
					
				}
				
				return false;
			}
			
			object dock = global::haxe.lang.Runtime.getField(self, "dockResources", 1373166194, false);
			if (( dock == null ))
			{
				return false;
			}
			
			global::haxe.root.Array dockNames = global::haxe.root.Reflect.fields(dock);
			int j = 0;
			while (( j < dockNames.length ))
			{
				// Any positive amount of any resource in the dock is enough; entries of zero are
				// not.
				if (( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(dock, global::haxe.lang.Runtime.toString(dockNames.__get(j++)))) > 0 ))
				{
					return true;
				}
				
			}
			
			return false;
		}
		
	}
}
