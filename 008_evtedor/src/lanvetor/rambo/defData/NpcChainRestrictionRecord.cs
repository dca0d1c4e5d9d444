/*
 * Holds one restriction set: allowed unit ids, forbidden action ids and hero restrictions, each
 * optional. All three follow the same pattern. When the key exists, the source list is copied into
 * a fresh array of the same length with element order kept; when it is missing, the field stays
 * null. Hero restrictions are parsed by the HeroRestrictionDef constructor, one per element.
 * NpcChains stores these records by string key in its restrictions map.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NpcChainRestrictionRecord
	{
		public    NpcChainRestrictionRecord(object value)
		{
			// A null allowedUnits therefore means the key was absent, while a present empty list
			// gives a zero-length array. Callers that treat the two alike need to check for both.
			if (haxe.root.Reflect.hasField(value, "allowedUnits"))
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "allowedUnits", 296007463, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._allowedUnits = items;
			}
			
			if (haxe.root.Reflect.hasField(value, "forbiddenActions"))
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "forbiddenActions", 1209082884, true)) )) );
				int index = source.length;
				string[] items = new string[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toString(source.__get(index));
				}
				
				this._forbiddenActions = items;
			}
			
			if (haxe.root.Reflect.hasField(value, "heroRestrictions"))
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "heroRestrictions", 750104065, true)) )) );
				int index = source.length;
				lanvetor.rambo.defData.HeroRestrictionDef[] items = new lanvetor.rambo.defData.HeroRestrictionDef[index];
				
				// With two elements, the loop constructs items[1] first, then items[0].
				while (((int) (index--) ) > 0) 
				{
					items[index] = new lanvetor.rambo.defData.HeroRestrictionDef(source.__get(index));
				}
				
				this._heroRestrictions = items;
			}
			
		}
		
		
		public     lanvetor.rambo.defData.HeroRestrictionDef[] heroRestrictions
		{
			get{ return this._get_heroRestrictions(); }
		}
		
		
		public     string[] forbiddenActions
		{
			get{ return this._get_forbiddenActions(); }
		}
		
		
		public     string[] allowedUnits
		{
			get{ return this._get_allowedUnits(); }
		}
		
		
		 protected   string[] _allowedUnits;
		
		 protected   string[] _forbiddenActions;
		
		 protected   lanvetor.rambo.defData.HeroRestrictionDef[] _heroRestrictions;
		
		
		 protected   string[] _get_allowedUnits()
		{
			return this._allowedUnits;
		}
		
		
		 protected   string[] _get_forbiddenActions()
		{
			return this._forbiddenActions;
		}
		
		
		 protected   lanvetor.rambo.defData.HeroRestrictionDef[] _get_heroRestrictions()
		{
			return this._heroRestrictions;
		}
		
	}
}
