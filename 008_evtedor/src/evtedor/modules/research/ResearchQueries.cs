namespace evtedor.modules.research
{
	/// <summary>
	/// Read-only levels of the player's research: units, actions and mines. An entry not yet stored
	/// counts as level 0, the first index into its def levels.
	/// </summary>
	public class ResearchQueries : global::haxe.lang.HxObject
	{
		public ResearchQueries(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ResearchQueries(global::evtedor.core.DataStorage storage)
		{
			global::evtedor.modules.research.ResearchQueries.__hx_ctor_evtedor_modules_research_ResearchQueries(this, storage);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_research_ResearchQueries(global::evtedor.modules.research.ResearchQueries __hx_this, global::evtedor.core.DataStorage storage)
		{
			__hx_this.storage = storage;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public virtual int getUnitLevel(string defId)
		{
			return this.getLevel("units", defId);
		}
		
		
		public virtual int getActionLevel(string defId)
		{
			return this.getLevel("actions", defId);
		}
		
		
		public virtual int getMineLevel(string defId)
		{
			return this.getLevel("mines", defId);
		}
		
		
		public virtual int getLevel(string kind, string defId)
		{
			object item = this.storage._get(new global::haxe.root.Array(new object[]{"self", kind, defId}));
			return ( (( item != null )) ? (((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) : (0) );
		}
		
	}
}
