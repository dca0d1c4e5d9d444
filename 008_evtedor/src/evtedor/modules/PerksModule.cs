/*
 * Keeps a count for each perk id under self.perks and sums perk values by type and target. add and
 * remove change one count by one, and remove deletes the entry when it reaches zero.
 * getPerksValueFromSet multiplies each matching perk def's value by its count and totals the
 * results; the self and owner variants feed it the set stored at self.perks or owner.perks. The
 * hash switches at the end let runtime reflection reach these methods and the storage and defs
 * fields by name.
 */
using System;
namespace evtedor.modules {
public class PerksModule : global::haxe.lang.HxObject {
	
	
	public PerksModule(global::haxe.lang.EmptyObject empty) {
	}
	
	
	/// <summary>
	/// storage and defs are set first because PerksQueries is built from them, together with the id
	/// provider created from defs just before it; mapStorage is not kept.
	/// </summary>
	public PerksModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.StateMapStorage mapStorage) {
		global::evtedor.modules.PerksModule.__hx_ctor_rambo_modules_PerksModule(this, storage, defs);
		this.idsProvider = new global::evtedor.modules.perks.PerkIdProvider(defs);
		this.queries = new global::evtedor.modules.perks.PerksQueries(storage, defs, this.idsProvider);
	}
	
	
	public static  void __hx_ctor_rambo_modules_PerksModule(global::evtedor.modules.PerksModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs) {
		__hx_this.storage = storage;
		__hx_this.defs = defs;
	}
	
	
	public  global::evtedor.core.DataStorage storage;
	
	public  global::evtedor.core.DefStorage defs;
	
	public  global::evtedor.modules.perks.PerkIdProvider idsProvider;
	
	public  global::evtedor.modules.perks.PerksQueries queries;
	
	public virtual  void @add(string id) {
		object state = this.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("perks") ), ((object) (id) )}));
		// An absent perk counts as 0, so the first add stores 1.
		this.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("perks") ), ((object) (id) )}), ( ( ( state != default(object) ) ? (global::haxe.lang.Runtime.toInt(state)) : (0) ) + 1 ));
	}
	
	
	public virtual  void @remove(string id) {
		object state = this.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("perks") ), ((object) (id) )}));
		int newVal = ( ( ( state != default(object) ) ? (global::haxe.lang.Runtime.toInt(state)) : (0) ) - 1 );
		// A count of 1 is deleted rather than stored as 0. Removing an absent perk gives −1, which
		// only logs a warning and writes nothing.
		if (( newVal > 0 )) {
			this.storage._set(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("perks") ), ((object) (id) )}), newVal);
		}
		else if (( newVal == 0 )) {
			this.storage._delete(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("perks") ), ((object) (id) )}));
		}
		else {
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("WARRING: perk not found for remove: ", id), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{((object) ("remove") ), ((object) ("rambo.modules.PerksModule") ), ((object) ("PerksModule.hx") )}, new int[]{1981972957}, new double[]{((double) (26) )}));
		}
		
	}
	
	
	public virtual  double getPerksValueFromSet(object currentPerks, string type, string target) {
		double sum = 0.0;
		{
			int _g = 0;
			// Walks every perk id in the set; each must have a def under perks, or the call
			// throws.
			global::haxe.root.Array<object> _g1 = haxe.root.Reflect.fields(currentPerks);
			while (( _g < _g1.length )) {
				string perkId = global::haxe.lang.Runtime.toString(_g1[_g]);
				 ++_g;
				object _g2 = this.defs._get(new global::haxe.root.Array<object>(new object[]{((object) ("perks") ), ((object) (perkId) )}));
				if (( _g2 == default(object) )) {
					throw new global::haxe.lang.HaxeException(global::haxe.lang.Runtime.concat("Value is null! (at ", "src/rambo/modules/PerksModule.hx:32: characters 26-56)"));
				}
				else {
					object perkDef = _g2;
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perkDef, "type", 1292432058, true)), type)) {
						// The target is the first field present among targetUnit, targetMapItem
						// and targetResource; a def with none of them applies to every target.
						string targetId = ( haxe.root.Reflect.hasField(perkDef, "targetUnit") ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perkDef, "targetUnit", 668624501, true))) : (( haxe.root.Reflect.hasField(perkDef, "targetMapItem") ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perkDef, "targetMapItem", 1642736254, true))) : (( haxe.root.Reflect.hasField(perkDef, "targetResource") ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(perkDef, "targetResource", 608978239, true))) : (default(string)) )) )) );
						// For example, a perk targeting "archer" is counted for target "archer"
						// and skipped for "knight".
						if (( ( ! (string.Equals(targetId, default(string))) ) && ( ! (string.Equals(target, targetId)) ) )) {
							continue;
						}
						
						int count = ((int) (global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(currentPerks, perkId))) );
						// A def without a value adds 0; otherwise it adds value × count, so a
						// value of 0.5 held 3 times adds 1.5.
						sum += ( ( haxe.root.Reflect.hasField(perkDef, "value") ? (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(perkDef, "value", 834174833, true))) : (0.0) ) * count );
					}
					
				}
				
			}
			
		}
		
		return sum;
	}
	
	
	public virtual  double getPerksValueFromSelf(string type, string target) {
		object perks = this.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("self") ), ((object) ("perks") )}));
		// When no set is stored, the result is 0 rather than an error.
		if (( perks != default(object) )) {
			return this.getPerksValueFromSet(((object) (perks) ), type, target);
		}
		
		return 0.0;
	}
	
	
	public virtual  double getPerksValueFromOwner(string type, string target) {
		object perks = this.storage._get(new global::haxe.root.Array<object>(new object[]{((object) ("owner") ), ((object) ("perks") )}));
		if (( perks != default(object) )) {
			return this.getPerksValueFromSet(((object) (perks) ), type, target);
		}
		
		return 0.0;
	}
	
	
	/// <summary>
	/// Only defs and storage can be set by name; any other name falls through to the base class.
	/// </summary>
	public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
		switch (hash) {
			case 1114002190:
			{
				this.defs = ((global::evtedor.core.DefStorage) (@value) );
				return @value;
			}
			
			
			case 1151917883:
			{
				this.storage = ((global::evtedor.core.DataStorage) (@value) );
				return @value;
			}
			
			
			default:
			{
				return base.__hx_setField(field, hash, @value, handleProperties);
			}
			
		}
		
	}
	
	
	/// <summary>
	/// A method name returns a closure bound to this object, and a field name returns the field's
	/// current value.
	/// </summary>
	public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
		switch (hash) {
			case 817987687:
			{
				return new global::haxe.lang.Closure(this, "getPerksValueFromOwner", 817987687);
			}
			
			
			case 1453106648:
			{
				return new global::haxe.lang.Closure(this, "getPerksValueFromSelf", 1453106648);
			}
			
			
			case 1017663190:
			{
				return new global::haxe.lang.Closure(this, "getPerksValueFromSet", 1017663190);
			}
			
			
			case 76061764:
			{
				return new global::haxe.lang.Closure(this, "remove", 76061764);
			}
			
			
			case 4846113:
			{
				return new global::haxe.lang.Closure(this, "add", 4846113);
			}
			
			
			case 1114002190:
			{
				return this.defs;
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
	/// Arguments arrive as an array and are converted in order; add and remove return null.
	/// </summary>
	public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
		switch (hash) {
			case 817987687:
			{
				return this.getPerksValueFromOwner(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
			}
			
			
			case 1453106648:
			{
				return this.getPerksValueFromSelf(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
			}
			
			
			case 1017663190:
			{
				return this.getPerksValueFromSet(((object) (dynargs[0]) ), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]));
			}
			
			
			case 76061764:
			{
				this.@remove(global::haxe.lang.Runtime.toString(dynargs[0]));
				break;
			}
			
			
			case 4846113:
			{
				this.@add(global::haxe.lang.Runtime.toString(dynargs[0]));
				break;
			}
			
			
			default:
			{
				return base.__hx_invokeField(field, hash, dynargs);
			}
			
		}
		
		return default(object);
	}
	
	
	/// <summary>
	/// Lists defs and storage as this object's fields before the base class adds its own.
	/// </summary>
	public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
		baseArr.push("defs");
		baseArr.push("storage");
		{
			base.__hx_getFields(baseArr);
		}
		
	}
	
}
}
