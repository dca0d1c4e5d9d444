/*
 * Callbacks for the offers module: one raises a builders map item by a level as a reward, two are
 * weight functions for weighted picks, and two are comparators that sort tier keys. The weight
 * functions return 0 or a truncated integer, and the comparators return −1, 0 or 1.
 */
using System;
namespace evtedor.modules {


/// <summary>
/// Ignores its reward argument and looks through map.items for an item whose def is a builders def.
/// </summary>
public class OffersModule_applyOfferReward_71__Fun : global::haxe.lang.Function {
	
	
	public OffersModule_applyOfferReward_71__Fun(global::evtedor.modules.OffersModule _gthis) : base(1, 0) {
		this._gthis = _gthis;
	}
	
	
	public  global::evtedor.modules.OffersModule _gthis;
	
	public  override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		object reward = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
		object items = this._gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("map") ), ((object) ("items") )}));
		if (( items == default(object) )) {
			throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/OffersModule.hx:72: characters 27-64)"));
		}
		
		{
			int _g = 0;
			global::haxe.root.Array<object> _g1 = haxe.root.Reflect.fields(items);
			while (( _g < _g1.length )) {
				string itemKey = global::haxe.lang.Runtime.toString(_g1[_g]);
				 ++_g;
				object item = haxe.root.Reflect.field(items, itemKey);
				// Every visited item's def must exist, even for items skipped afterwards; a
				// missing def throws.
				object itemDef = this._gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{((object) ("mapItems") ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
				if (( itemDef == default(object) )) {
					throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/OffersModule.hx:75: characters 26-74)"));
				}
				
				object buildersDef = global::evtedor.CastTools.as_BuildersBaseDef(itemDef);
				if (( buildersDef == default(object) )) {
					continue;
				}
				
				// The first builders item ends the loop either way: below its top level (index
				// levels.length − 1) it is raised by one, and at the top nothing changes. With
				// three levels, level 1 becomes 2 and level 2 stays.
				if (( global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) ), ((object) (((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(buildersDef, "levels", 609205871, true)) ).length - 1) )) < 0 )) {
					int nextLevel = (((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ) + 1);
					// The item is addressed by its own itemId turned into a string, not by its key
					// in map.items.
					this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("map") ), ((object) ("items") ), ((object) (global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(item, "itemId", 151629774, true)) ))) ), ((object) ("level") )}), nextLevel);
					// map.builders is replaced by the maxBuilders of the new level, not added to.
					this._gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("map") ), ((object) ("builders") )}), global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(buildersDef, "levels", 609205871, true)) )[nextLevel], "maxBuilders", 1233840060, true));
					return default(object);
				}
				
				return default(object);
			}
			
		}
		
		return default(object);
	}
	
}


public class OffersModule_setupRandomPack_273__Fun : global::haxe.lang.Function {
	
	
	public OffersModule_setupRandomPack_273__Fun(global::evtedor.modules.OffersModule _gthis) : base(1, 1) {
		this._gthis = _gthis;
	}
	
	
	public  global::evtedor.modules.OffersModule _gthis;
	
	public  override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		string packId = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		// A pack's weight is its entry under offerSettings.local.weights, truncated to an int; a
		// pack with no entry weighs 0.
		object weight = this._gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{((object) ("offerSettings") ), ((object) ("local") ), ((object) ("weights") ), ((object) (packId) )}));
		if (( weight != default(object) )) {
			return global::haxe.lang.Runtime.toInt(weight);
		}
		
		return 0.0;
	}
	
}


public class OffersModule_getAvailableTier_333__Fun : global::haxe.lang.Function {
	
	
	public OffersModule_getAvailableTier_333__Fun(object deviation1) : base(1, 1) {
		this.deviation1 = deviation1;
	}
	
	
	public  object deviation1;
	
	public  override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		string tierKey = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		// A tier's weight is its deviation entry converted to an int.
		return global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(this.deviation1, tierKey));
	}
	
}


public class OffersModule_getSortedTiers_365__Fun : global::haxe.lang.Function {
	
	
	public OffersModule_getSortedTiers_365__Fun(object productValues) : base(2, 1) {
		this.productValues = productValues;
	}
	
	
	public  object productValues;
	
	public  override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
		string second = ( (__fn_dyn2 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float2) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn2)) );
		string first = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		// Prices are converted to ints before comparing, so 4.99 and 4.5 compare equal; a higher
		// first price returns 1, which sorts tiers cheapest first.
		int firstPrice = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(this.productValues, first), "usdPrice", 698045539, true))) );
		int secondPrice = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(this.productValues, second), "usdPrice", 698045539, true))) );
		if (( firstPrice == secondPrice )) {
			return 0.0;
		}
		
		if (( firstPrice > secondPrice )) {
			return 1.0;
		}
		
		return -1.0;
	}
	
}


public class OffersModule_getUserTier_388__Fun : global::haxe.lang.Function {
	
	
	public OffersModule_getUserTier_388__Fun() : base(2, 1) {
	}
	
	
	public static  global::evtedor.modules.OffersModule_getUserTier_388__Fun __hx_current;
	
	public  override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
		string second = ( (__fn_dyn2 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float2) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn2)) );
		string first = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
		// Keys are parsed as integers, so "10" sorts before "9"; the larger number returns −1,
		// which gives descending order.
		object firstTier = global::haxe.root.Std.parseInt(first);
		object secondTier = global::haxe.root.Std.parseInt(second);
		if (global::haxe.lang.Runtime.eq(((object) (firstTier) ), ((object) (secondTier) ))) {
			return 0.0;
		}
		
		if (( global::haxe.lang.Runtime.compare(((object) (firstTier) ), ((object) (secondTier) )) > 0 )) {
			return -1.0;
		}
		
		return 1.0;
	}
	
}


} // end namespace rambo.modules
