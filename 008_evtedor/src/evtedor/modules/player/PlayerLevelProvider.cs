/*
 * Derives the current level from the experience kept in storage. It reads self.player.exp on every
 * call and maps it through the inherited level list. No level is cached, so a change in storage
 * shows up on the next call. A missing self, player or exp counts as 0 experience.
 */
using System;
using evtedor.core;
using haxe.lang;

namespace evtedor.modules.player{
	public class PlayerLevelProvider : evtedor.modules.player.DefBasedLevelProvider, CurrentLevelProvider
	{
		public   PlayerLevelProvider(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// storage is set first, then the base constructor stores the level definitions.
		/// </summary>
		public   PlayerLevelProvider(evtedor.core.DataStorage storage, global::haxe.root.Array levels) : base(haxe.lang.EmptyObject.EMPTY)
		{
			evtedor.modules.player.PlayerLevelProvider.__hx_ctor_rambo_modules_player_PlayerLevelProvider(this, storage, levels);
		}
		
		
		protected static   void __hx_ctor_rambo_modules_player_PlayerLevelProvider(evtedor.modules.player.PlayerLevelProvider __hx_this, evtedor.core.DataStorage storage, global::haxe.root.Array levels)
		{
			__hx_this.storage = storage;
			evtedor.modules.player.DefBasedLevelProvider.__hx_ctor_rambo_modules_player_DefBasedLevelProvider(__hx_this, levels);
		}
		
		
		public   evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Example with thresholds [0, 100, 300] and a stored exp of 120: getLevel(120) gives 2.
		/// With no player data it becomes getLevel(0), which is 1 when the first threshold is 0.
		/// </summary>
		public virtual   int getCurrentLevel()
		{
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object playerData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "player", 934865761, true) : null );
			object exp = ( ( playerData != null ) ? global::haxe.lang.Runtime.getField(playerData, "exp", 5049501, true) : null );
			return this.getLevel(( ( exp != null ) ? global::haxe.lang.Runtime.toInt(exp) : 0 ));
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1151917883:
				{
					this.storage = (( evtedor.core.DataStorage ) (value) );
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
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Handles getCurrentLevel by hash and leaves getLevel and getExpFromLevel to the base.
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
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}
