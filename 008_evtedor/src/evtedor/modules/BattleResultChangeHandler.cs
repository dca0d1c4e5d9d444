namespace evtedor.modules
{
	/// <summary>
	/// Tells the listeners about the outcome of the player's battles: each battle's end (with the
	/// cell it was fought on, or null) and each captured cell.
	/// </summary>
	public class BattleResultChangeHandler : global::haxe.lang.HxObject
	{
		public BattleResultChangeHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BattleResultChangeHandler()
		{
			global::evtedor.modules.BattleResultChangeHandler.__hx_ctor_rambo_modules_BattleResultChangeHandler(this);
		}
		
		
		protected static void __hx_ctor_rambo_modules_BattleResultChangeHandler(global::evtedor.modules.BattleResultChangeHandler __hx_this)
		{
			__hx_this.battleEndListeners = new global::haxe.root.Array(new object[]{});
			__hx_this.cellCapturedListeners = new global::haxe.root.Array(new object[]{});
		}
		
		
		public global::haxe.root.Array battleEndListeners;
		
		public global::haxe.root.Array cellCapturedListeners;
		
		/// <summary>
		/// The listener is called with (cellId, result).
		/// </summary>
		public virtual void addBattleEndListener(global::haxe.lang.Function listener)
		{
			this.battleEndListeners.push(listener);
		}
		
		
		/// <summary>
		/// The listener is called with the captured cell's id.
		/// </summary>
		public virtual void addCellCapturedListener(global::haxe.lang.Function listener)
		{
			this.cellCapturedListeners.push(listener);
		}
		
		
		public virtual void battleEnd(string cellId, global::evtedor.battle.ProcessResult result)
		{
			int i = 0;
			while (( i < this.battleEndListeners.length ))
			{
				((global::haxe.lang.Function) (this.battleEndListeners.__get(i++)) ).__hx_invoke2_o(0.0, cellId, 0.0, result);
			}
			
		}
		
		
		public virtual void cellCaptured(string cellId)
		{
			int i = 0;
			while (( i < this.cellCapturedListeners.length ))
			{
				((global::haxe.lang.Function) (this.cellCapturedListeners.__get(i++)) ).__hx_invoke1_o(0.0, cellId);
			}
			
		}
		
	}
}
