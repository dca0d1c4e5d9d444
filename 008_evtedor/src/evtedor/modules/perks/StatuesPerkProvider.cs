/*
 * Sums one perk effect over a statues object whose field names are map item ids. Each id is looked
 * up in defs.mapItems to find its statue, and that statue's perksData.effects entries are matched
 * against the requested effect through idsProvider. The values of all matching entries across all
 * statues are added together, and getSourceValueMap reports the same total under the single source
 * name Statues. A missing map item or statue definition throws instead of being skipped.
 */
using System;
using evtedor.core;
using evtedor.modules;
using haxe.lang;

namespace evtedor.modules.perks{
	public class StatuesPerkProvider : evtedor.modules.perks.PerkProviderBase, IPerksProvider
	{
		public   StatuesPerkProvider(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
			{
		}
		
		
		/// <summary>
		/// defs and statues are set before the base constructor is called with idsProvider.
		/// </summary>
		public   StatuesPerkProvider(evtedor.core.DefStorage defs, object statues, evtedor.modules.perks.PerkIdProvider idsProvider) : base(haxe.lang.EmptyObject.EMPTY)
		{
			evtedor.modules.perks.StatuesPerkProvider.__hx_ctor_rambo_modules_perks_StatuesPerkProvider(this, defs, statues, idsProvider);
		}
		
		
		protected static   void __hx_ctor_rambo_modules_perks_StatuesPerkProvider(evtedor.modules.perks.StatuesPerkProvider __hx_this, evtedor.core.DefStorage defs, object statues, evtedor.modules.perks.PerkIdProvider idsProvider)
		{
			__hx_this.defs = defs;
			__hx_this.statues = statues;
			__hx_this.idsProvider = idsProvider;
			__hx_this.defs = defs;
			__hx_this.statues = statues;
			__hx_this.idsProvider = idsProvider;
			evtedor.modules.perks.PerkProviderBase.__hx_ctor_rambo_modules_perks_PerkProviderBase(__hx_this, idsProvider);
		}
		
		
		public   evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Only the field names of this object are read, never its values. It may be null, which
		/// makes every value 0.
		/// </summary>
		public   object statues;
		
		/// <summary>
		/// Example: two statues whose definitions each hold one effect entry mapping to effectId
		/// with value 5 give 10; an entry whose ids do not include effectId adds nothing.
		/// </summary>
		public override   double getValue(string effectId)
		{
			double total = 0;
			object statuesMap = this.statues;
			if (statuesMap != null)
			{
				global::haxe.root.Array mapItemIds = global::haxe.root.Reflect.fields(statuesMap);
				int index = 0;
				while (( index < mapItemIds.length ))
				{
					// The index advances inside this lookup expression, so each map item id is
					// visited exactly once.
					object mapItem = this.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(mapItemIds.__get(index++))})) ));
					if (mapItem == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/perks/StatuesPerkProvider.hx:19: characters 34-90)");
					}
					
					object statueDef = this.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"statues", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItem, "statue", 100394788, true))})) ));
					if (statueDef == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/perks/StatuesPerkProvider.hx:20: characters 39-82)");
					}
					
					object perksData = global::haxe.lang.Runtime.getField(statueDef, "perksData", 194292879, true);
					double statueValue = 0;
					int effectIndex = 0;
					global::haxe.root.Array effectKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(perksData, "effects", 776725698, true));
					while (( effectIndex < effectKeys.length ))
					{
						string effectKey = global::haxe.lang.Runtime.toString(effectKeys.__get(effectIndex));
						effectIndex++;
						// getEffectIds can map one effect key to several effect ids; the entry
						// counts when effectId is among them.
						if (this.idsProvider.getEffectIds(effectKey).indexOf(effectId, null) > -1)
						{
							statueValue += global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(perksData, "effects", 776725698, true), effectKey), "value", 834174833, true);
						}
						
					}
					
					total += statueValue;
				}
				
			}
			
			return total;
		}
		
		
		/// <summary>
		/// Wraps getValue in a one-entry object { Statues: total }, so callers that collect values
		/// per source see all statues as one source.
		/// </summary>
		public override   object getSourceValueMap(string effectId)
		{
			  object result = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			 global::haxe.root.Reflect.setField(result, "Statues", ((object) (this.getValue(effectId)) ));
			 return result;
		}
		
		
		/// <summary>
		/// A numeric write stores the number itself in statues, replacing the map object.
		/// </summary>
		public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 913201359:
				{
					statues = value;
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1114002190:
				{
					this.defs = (( evtedor.core.DefStorage ) (value) );
					return value;
				}
				
				
				case 913201359:
				{
					this.statues = value;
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
				case 1918414556:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 294620923:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 913201359:
				{
					return this.statues;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Reading statues as a double converts the stored object with the runtime's number
		/// conversion.
		/// </summary>
		public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 913201359:
				{
					return global::haxe.lang.Runtime.toDouble(this.statues);
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Registers statues and defs before the base adds its own field names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("statues");
			baseArr.push("defs");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}
