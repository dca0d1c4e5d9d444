namespace evtedor.modules
{
	/// <summary>
	/// The workshop's craft, run by the craft server commands (startCraft, tickCraft, collectCraft,
	/// abortCraft): a blueprint of defs.craftBlueprints is paid for, crafted for its duration in the
	/// workshop's "crafting" state, "ready" once that ends, and its result consumable given at the
	/// collect.
	/// </summary>
	public class CraftModule : global::haxe.lang.HxObject
	{
		public CraftModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public CraftModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.StateMapStorage mapStorage, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.CommandEvents commandEvents, global::evtedor.modules.ResourceExchangeModule resourceExchange, global::evtedor.modules.SalesModule sales)
		{
			this.storage = storage;
			this.defs = defs;
			this.player = player;
			this.mapStorage = mapStorage;
			this.restrictions = restrictions;
			this.commandEvents = commandEvents;
			this.resourceExchange = resourceExchange;
			this.sales = sales;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.StateMapStorage mapStorage;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		public global::evtedor.CommandEvents commandEvents;
		
		public global::evtedor.modules.ResourceExchangeModule resourceExchange;
		
		public global::evtedor.modules.SalesModule sales;
		
		/// <summary>
		/// The workshop takes the blueprint and crafts it for its duration; the cost is spent and the
		/// required consumables with it, the missing ones bought with real when spendReal. Refused
		/// for a workshop not idle, an unknown blueprint, an unmet restriction and what the player
		/// cannot pay.
		/// </summary>
		public virtual void startCraft(int workshopId, string blueprintId, bool spendReal, double time)
		{
			object workshop = this.getWorkshop(workshopId, "idle");
			object blueprint = this.defs._get(new global::haxe.root.Array(new object[]{"craftBlueprints", blueprintId}));
			if (( blueprint == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет чертежа ", blueprintId));
			}
			
			object restriction = global::haxe.lang.Runtime.getField(blueprint, "restriction", 996864012, false);
			if (( restriction != null ))
			{
				this.restrictions.ensureRestrictionsMet(restriction);
			}
			
			string result = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(blueprint, "resultConsumable", 1206593504, true));
			this.player.spendResources(global::haxe.lang.Runtime.getField(blueprint, "cost", 1103412813, true), global::evtedor.ResourceChangeReason.CraftStart(result), spendReal, null);
			this.player.context.modules.consumables.spendConsumables(global::haxe.lang.Runtime.getField(blueprint, "requiredConsumables", 2031107921, true), global::evtedor.ResourceChangeReason.CraftStart(result), spendReal);
			// The blueprint first: the client reads it when the state turns to crafting.
			this.mapStorage._set(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(workshopId), "blueprintId"}), blueprintId);
			this.mapStorage.setMapItemState(workshop, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"crafting"}, new int[]{99632527, 790726024}, new double[]{time, ( time + global::haxe.lang.Runtime.getField_f(blueprint, "duration", 344854356, true) )}));
		}
		
		
		/// <summary>
		/// A craft whose time is up is ready to collect; refused before its endTime.
		/// </summary>
		public virtual void tickCraft(int workshopId, double time)
		{
			object workshop = this.getWorkshop(workshopId, "crafting");
			double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(workshop, "state", 67859985, true), "endTime", 790726024, true);
			if (( time < endTime ))
			{
				throw global::haxe.lang.HaxeException.wrap("wrong time to finish craft");
			}
			
			this.mapStorage.setMapItemState(workshop, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"ready"}, new int[]{99632527, 790726024}, new double[]{endTime, 0.0}));
		}
		
		
		/// <summary>
		/// One of the blueprint's result consumable, from a ready workshop or, with speedUp, from one
		/// still crafting for the real its time left costs (less a craft sale's discount on the
		/// blueprint, as the client prices it); the workshop goes back to idle.
		/// </summary>
		public virtual void collectCraft(int workshopId, bool speedUp, double time)
		{
			object workshop = this.getWorkshop(workshopId, (( speedUp ) ? ("crafting") : ("ready")));
			string blueprintId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(workshop, "blueprintId", 1912562190, true));
			object blueprint = this.defs._get(new global::haxe.root.Array(new object[]{"craftBlueprints", blueprintId}));
			string result = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(blueprint, "resultConsumable", 1206593504, true));
			if (speedUp)
			{
				double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(workshop, "state", 67859985, true), "endTime", 790726024, true);
				int price = this.resourceExchange.exchangeTime(( endTime - time ), global::haxe.lang.Runtime.getField_f(blueprint, "duration", 344854356, true), "craft");
				object sale = this.sales.getFirstActiveSaleBySlot("craft", time);
				object craftSale = ( (( sale != null )) ? (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(sale, "type", 1292432058, true), "craft", 1280292000, true)) : (null) );
				if (( ( craftSale != null ) && ( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(craftSale, "blueprints", 1472332224, true)) ).indexOf(blueprintId, default(object)) >= 0 ) ))
				{
					price = ((int) (( price * ( ( 100 - global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(craftSale, "discount", 728763585, true)) ) / 100f ) )) );
				}
				
				this.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", price), global::evtedor.ResourceChangeReason.CraftSpeedup(result), false, null);
			}
			
			this.player.context.modules.consumables.addOneConsumable(result, 1, global::evtedor.ResourceChangeReason.CraftResult);
			this.commandEvents.events.push(global::evtedor.Event.CraftEquipment(result, 1));
			this.finish(workshop, workshopId, time);
		}
		
		
		/// <summary>
		/// The craft running is dropped: the workshop goes back to idle, what was paid for it stays
		/// spent.
		/// </summary>
		public virtual void abortCraft(int workshopId, double time)
		{
			this.finish(this.getWorkshop(workshopId, "crafting"), workshopId, time);
		}
		
		
		/// <summary>
		/// The workshop of the player's map under that id, refused when there is none or it is not
		/// in the state asked.
		/// </summary>
		public virtual object getWorkshop(int workshopId, string stateId)
		{
			object workshop = global::evtedor.CastTools.as_Workshop(this.storage._get(new global::haxe.root.Array(new object[]{"map", "items", global::haxe.root.Std.@string(workshopId)})));
			if (( workshop == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет мастерской ", global::haxe.root.Std.@string(workshopId)));
			}
			
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(workshop, "state", 67859985, true), "stateId", 912399436, true)) != stateId ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Мастерская не в состоянии ", stateId));
			}
			
			return workshop;
		}
		
		
		public virtual void finish(object workshop, int workshopId, double time)
		{
			this.mapStorage.setMapItemState(workshop, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0.0}));
			this.mapStorage._delete(new global::haxe.root.Array(new object[]{"items", global::haxe.root.Std.@string(workshopId), "blueprintId"}));
		}
		
	}
}
