/*
 * Holds the data storage, definitions, player module, random module and context given to its
 * constructor; the class keeps no other state of its own.
 */
namespace evtedor.matchmaking
{
	/// <summary>
	/// The player's side of opponent matchmaking; the global map holds it for its spawns.
	/// </summary>
	public class Matchmaking : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves all five references null.
		/// </summary>
		public Matchmaking(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Matchmaking(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.modules.RandomModule random, global::evtedor.Context context)
		{
			global::evtedor.matchmaking.Matchmaking.__hx_ctor_evtedor_matchmaking_Matchmaking(this, storage, defs, player, random, context);
		}
		
		
		/// <summary>
		/// Copies each argument into its field as given, with no null check.
		/// </summary>
		protected static void __hx_ctor_evtedor_matchmaking_Matchmaking(global::evtedor.matchmaking.Matchmaking __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.modules.RandomModule random, global::evtedor.Context context)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.player = player;
			__hx_this.random = random;
			__hx_this.context = context;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.modules.RandomModule random;
		
		public global::evtedor.Context context;
		
	}
}
