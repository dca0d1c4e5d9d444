namespace evtedor.modules
{
	/// <summary>
	/// Crafting runs on the server (the craft server commands); the module holds what the rules
	/// share with it.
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
		
	}
}
