/*
 * Holds the data storage, transaction manager and player module for clan log handling, with no
 * behaviour beyond the Haxe runtime's reflection hooks. The main constructor fills the three
 * fields. __hx_getField and __hx_setField can then read or replace them by field hash.
 */
using System;
using haxe.lang;
using evtedor.core;

namespace evtedor.modules.clanDonate
{
	public class ClanLogsModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Bare constructor for the runtime. It leaves all three fields null until they are set.
		/// </summary>
		public ClanLogsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanLogsModule(global::evtedor.core.DataStorage storage, global::evtedor.core.TransactionManager services, global::evtedor.modules.PlayerModule player)
		{
			global::evtedor.modules.clanDonate.ClanLogsModule.__hx_ctor_rambo_modules_clanDonate_ClanLogsModule(this, storage, services, player);
		}
		
		
		protected static void __hx_ctor_rambo_modules_clanDonate_ClanLogsModule(global::evtedor.modules.clanDonate.ClanLogsModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.TransactionManager services, global::evtedor.modules.PlayerModule player)
		{
			__hx_this.storage = storage;
			__hx_this.services = services;
			__hx_this.player = player;
		}
		
		
		/// <summary>
		/// Each assignment is a plain C# cast, so a non-null value of the wrong type throws
		/// InvalidCastException. Hashes not listed here are passed to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (value) );
						return value;
					}
					
					
					case 934865761:
					{
						this.player = ((global::evtedor.modules.PlayerModule) (value) );
						return value;
					}
					
					
					case 1699451550:
					{
						this.services = ((global::evtedor.core.TransactionManager) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the stored reference for each of the three field hashes and defers any other
		/// hash to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 1151917883:
					{
						return this.storage;
					}
					
					
					case 934865761:
					{
						return this.player;
					}
					
					
					case 1699451550:
					{
						return this.services;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reports the three field names to reflection, ahead of the base class names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("storage");
			baseArr.push("player");
			baseArr.push("services");
			base.__hx_getFields(baseArr);
		}
		
		
		public global::evtedor.core.TransactionManager services;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.core.DataStorage storage;
	}
}
