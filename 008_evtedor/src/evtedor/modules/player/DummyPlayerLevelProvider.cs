/*
 * Reports a fixed player level given at construction. The dynamic field hooks let the level be
 * read or overwritten through its field hash, and each later getCurrentLevel call returns whatever
 * is stored; nothing else is read.
 */
using System;
using evtedor.core;
using haxe.lang;

namespace evtedor.modules.player{
	public class DummyPlayerLevelProvider : haxe.lang.HxObject, CurrentLevelProvider
	{
		public   DummyPlayerLevelProvider(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public   DummyPlayerLevelProvider(int level)
		{
			evtedor.modules.player.DummyPlayerLevelProvider.__hx_ctor_rambo_modules_player_DummyPlayerLevelProvider(this, level);
		}
		
		
		protected static   void __hx_ctor_rambo_modules_player_DummyPlayerLevelProvider(evtedor.modules.player.DummyPlayerLevelProvider __hx_this, int level)
		{
			__hx_this.level = level;
		}
		
		
		/// <summary>
		/// This is the value getCurrentLevel returns; no range is checked.
		/// </summary>
		public   int level;
		
		public virtual   int getCurrentLevel()
		{
			return this.level;
		}
		
		
		/// <summary>
		/// Numeric writes truncate toward zero, so 4.9 stores 4.
		/// </summary>
		public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 1919096196:
				{
					this.level = ( (int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Boxed writes go through the runtime's int conversion.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1919096196:
				{
					this.level = ( (int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1549357121:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1919096196:
				{
					return this.level;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// A numeric read returns the level widened to double.
		/// </summary>
		public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 1919096196:
				{
					return this.level;
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call by field hash; only getCurrentLevel is handled here.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1549357121:
				{
					return this.getCurrentLevel();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("level");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}
