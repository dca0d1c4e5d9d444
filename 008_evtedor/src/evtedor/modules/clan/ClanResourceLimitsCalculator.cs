/*
 * Computes how much of one resource a clan's map buildings can store in total. getResourceLimit
 * reads the clan's perk trees once to get a storage bonus for that resource. It then visits each
 * map item, looks up the item's definition in DefStorage and adds the capacity of the item's
 * current level, scaled by the bonus when the item type is perkable. defs and idsProvider must be
 * set before a call. The remaining overrides expose them and the method to the Haxe runtime's
 * reflection.
 */
using System;
using haxe.lang;
using evtedor.core;
using evtedor.modules.perks;

namespace evtedor.modules.clan
{
	public class ClanResourceLimitsCalculator : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Bare constructor for the runtime. It leaves defs and idsProvider null until they are
		/// assigned.
		/// </summary>
		public ClanResourceLimitsCalculator(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanResourceLimitsCalculator(global::evtedor.core.DefStorage defs, global::evtedor.modules.perks.PerkIdProvider idsProvider)
		{
			global::evtedor.modules.clan.ClanResourceLimitsCalculator.__hx_ctor_rambo_modules_clan_ClanResourceLimitsCalculator(this, defs, idsProvider);
		}
		
		
		protected static void __hx_ctor_rambo_modules_clan_ClanResourceLimitsCalculator(global::evtedor.modules.clan.ClanResourceLimitsCalculator __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.modules.perks.PerkIdProvider idsProvider)
		{
			__hx_this.defs = defs;
			__hx_this.idsProvider = idsProvider;
		}
		
		
		/// <summary>
		/// Returns 0 when the clan has no map. Each item's capacity is rounded separately before it
		/// is added, so the total can differ from rounding the whole sum. A bonus of 0.2 gives a
		/// multiplier of 1.2, so perkable capacities of 100 and 55 add round(120) + round(66) =
		/// 186.
		/// </summary>
		public virtual int getResourceLimit(object clanData, string resourceName)
		{
			global::evtedor.modules.clan.ClanResourceLimitsCalculator _gthis = this;
			double count = 0.0;
			// A perks provider is built on each call from clanData.perksTrees, and its bonus for
			// this resource is added to 1 to form the multiplier.
			double storePerkValue = ( 1.0 + new global::evtedor.modules.perks.ClanPerksProvider(this.defs, global::haxe.lang.Runtime.getField(clanData, "perksTrees", 1478286160, true), this.idsProvider).getBuildingStorePerk(resourceName, null) );
			object map = global::haxe.lang.Runtime.getField(clanData, "map", 5442204, true);
			if (( map != null )) 
			{
				int _g = 0;
				// Keys are visited in orderedKeys order, and each key is then used to fetch the
				// item object from map.items.
				global::haxe.root.Array items = ((global::haxe.root.Array) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(map, "items", 1108126720, true))) );
				while (( _g < items.length )) 
				{
					object item = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(map, "items", 1108126720, true), global::haxe.lang.Runtime.toString(items.__get(_g++)));
					object mapItemDef = _gthis.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
					// If an item's defId has no mapItems entry, the whole calculation stops with
					// an exception rather than skipping that item.
					if (( mapItemDef == null )) 
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/clan/ClanResourceLimitsCalculator.hx:26: characters 27-64)");
					}
					
					object itemDef = global::evtedor.CastTools.as_ResourceStorageBaseDef(mapItemDef);
					// Skips an item when its def is not a resource storage, when it is still in
					// the "building" state, or when its current level's capacity table has no
					// entry for this resource. The item's level is used directly as an index into
					// levels.
					if (( ( itemDef == null ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building" ) || ( ! (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(itemDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "capacity", 1136329018, true), resourceName)) ) )) 
					{
						continue;
					}
					
					// The bonus applies only to item types that PerksQueries marks as
					// storage-perkable. All other items count at their plain capacity.
					double multiplier = ( global::evtedor.modules.perks.PerksQueries.isStoragePerkableStatic(_gthis.defs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))) ? storePerkValue : 1.0 );
					count += global::haxe.root.Math.round(global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(itemDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "capacity", 1136329018, true), resourceName)) * multiplier);
				}
				
			}
			
			// count holds a sum of already rounded values, so this cast only narrows it to int.
			return ((int) (count) );
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 934193545:
					{
						this.idsProvider = ((global::evtedor.modules.perks.PerkIdProvider) (value) );
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 241545495:
					{
						return new global::haxe.lang.Closure(this, "getResourceLimit", 241545495);
					}
					
					
					case 934193545:
					{
						return this.idsProvider;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					case 241545495:
					{
						return this.getResourceLimit(dynargs[0], global::haxe.lang.Runtime.toString(dynargs[1]));
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("idsProvider");
			baseArr.push("defs");
			base.__hx_getFields(baseArr);
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.perks.PerkIdProvider idsProvider;
	}
}
