namespace evtedor.modules
{
	/// <summary>
	/// Timed buffs such as the shield: self.buffs maps a buff id to the time it expires, and the
	/// buff def names its type, buyCost and duration.
	/// </summary>
	public class BuffsModule : global::haxe.lang.HxObject
	{
		public BuffsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BuffsModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player)
		{
			global::evtedor.modules.BuffsModule.__hx_ctor_rambo_modules_BuffsModule(this, storage, defs, player);
		}
		
		
		protected static void __hx_ctor_rambo_modules_BuffsModule(global::evtedor.modules.BuffsModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.player = player;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.PlayerModule player;
		
		/// <summary>
		/// Buys the buff (unless free) and runs it for its duration; a buff still running is
		/// extended from its current expiry.
		/// </summary>
		public virtual void activateBuff(string buffId, double time, bool free)
		{
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"buffs", buffId}));
			if (( def == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого баффа: ", buffId));
			}
			
			if (( ! (free) ))
			{
				this.player.spendResources(global::haxe.lang.Runtime.getField(def, "buyCost", 185780403, true), global::evtedor.ResourceChangeReason.BuffActivate(buffId), null, null);
			}
			
			object expires = this.storage._get(new global::haxe.root.Array(new object[]{"self", "buffs", buffId}));
			double start = ( (( ( expires != null ) && ( global::haxe.lang.Runtime.toDouble(expires) > time ) )) ? (global::haxe.lang.Runtime.toDouble(expires)) : (time) );
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "buffs", buffId}), ((object) (( start + global::haxe.lang.Runtime.getField_f(def, "duration", 344854356, true) )) ));
		}
		
		
		/// <summary>
		/// Ends every buff of the type at once, running or not.
		/// </summary>
		public virtual void deactivateBuffOfType(string type)
		{
			object buffs = this.storage._get(new global::haxe.root.Array(new object[]{"self", "buffs"}));
			if (( buffs == null ))
			{
				return;
			}
			
			global::haxe.root.Array ids = global::haxe.root.Reflect.fields(buffs);
			int i = 0;
			while (( i < ids.length ))
			{
				string buffId = global::haxe.lang.Runtime.toString(ids.__get(i++));
				object def = this.defs._get(new global::haxe.root.Array(new object[]{"buffs", buffId}));
				if (( ( def != null ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) == type ) ))
				{
					this.storage._delete(new global::haxe.root.Array(new object[]{"self", "buffs", buffId}));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Time left on the first running buff of the type, or 0 when none runs.
		/// </summary>
		public virtual double getFirstActiveBuffOfTypeTimeLeft(string type, double time)
		{
			object buffs = this.storage._get(new global::haxe.root.Array(new object[]{"self", "buffs"}));
			if (( buffs == null ))
			{
				return 0.0;
			}
			
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(buffs);
			int i = 0;
			while (( i < ids.length ))
			{
				string buffId = global::haxe.lang.Runtime.toString(ids.__get(i++));
				object def = this.defs._get(new global::haxe.root.Array(new object[]{"buffs", buffId}));
				double expires = global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(buffs, buffId));
				if (( ( def != null ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) == type ) && ( expires > time ) ))
				{
					return ( expires - time );
				}
				
			}
			
			return 0.0;
		}
		
	}
}
