namespace evtedor.client
{
	/// <summary>
	/// The clan side of the state tools: it reads the same defs as the player's state processor.
	/// </summary>
	public class ClanStateProcessor
	{
		public ClanStateProcessor()
		{
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		public virtual void useDefs(global::evtedor.core.DefStorage defs)
		{
			this.defs = defs;
		}
		
	}
}
