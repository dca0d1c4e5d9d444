/*
 * Reads a cooldown, a base duration and an options table. Unlike the int-keyed table in
 * InformersEventDef, options keeps the source object's field names as string keys, each mapped to
 * an InformersOptionDef. The dictionary is created before filling, so an object with no fields
 * gives an empty table.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
public class InformersHqDef  {
	
	public InformersHqDef(object value) {
		this._cooldown = haxe.lang.Runtime.getField_f(value, "cooldown", 2040679339, true);
		this._informersBaseDuration = haxe.lang.Runtime.getField_f(value, "informersBaseDuration", 430699394, true);
		this._options =  new  System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.InformersOptionDef>() ;
		object _g = haxe.lang.Runtime.getField(value, "options", 1610494814, true);
		{
			 haxe.root.Array _g1 =  haxe.root.Reflect.fields(_g) ;
			int _g2 = 0;
			while ((_g2 < _g1.length)) {
				 string k =  haxe.lang.Runtime.toString(_g1.__get(_g2)) ;
				_g2++;
				// Entries are added in whatever order Reflect.fields lists the names; lookups are
				// by name, so that order does not matter.
				this._options.Add(k, new lanvetor.rambo.defData.InformersOptionDef(haxe.root.Reflect.field(_g, k)));
			}
		}
	}
	
	
	public  System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.InformersOptionDef> options {
		get { return this._get_options(); }
	}
	
	public double informersBaseDuration {
		get { return this._get_informersBaseDuration(); }
	}
	
	public double cooldown {
		get { return this._get_cooldown(); }
	}
	
	
	protected double _get_cooldown() {
		return this._cooldown;
	}
	
	protected double _get_informersBaseDuration() {
		return this._informersBaseDuration;
	}
	
	protected  System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.InformersOptionDef> _get_options() {
		return this._options;
	}
	
	protected double _cooldown;
	
	protected double _informersBaseDuration;
	
	protected  System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.InformersOptionDef> _options;
	
}
}
