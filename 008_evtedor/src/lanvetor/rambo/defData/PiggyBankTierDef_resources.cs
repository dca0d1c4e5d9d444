/*
 * Turns two nested objects, capacity and percents, into dictionaries keyed first by an integer
 * level and then by a string key, with int values. Both are built by the same two-level walk. Each
 * outer key is a level string parsed to an int, and each inner field is converted with
 * Runtime.toInt. capacity is fully built and stored before percents is read.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PiggyBankTierDef_resources
	{
		
		public PiggyBankTierDef_resources(object value)
		{
			// Example: for a capacity object of {"1": {"gold": 100}}, the result holds
			// capacity[1]["gold"] == 100.
			object capacityField = global::haxe.lang.Runtime.getField(value, "capacity", 1136329018, true);
			global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> capacity = new global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>>();
			int capacityIndex = 0;
			global::haxe.root.Array capacityKeys = global::haxe.root.Reflect.fields(capacityField);
			while (capacityIndex < capacityKeys.length)
			{
				string levelKey = global::haxe.lang.Runtime.toString(capacityKeys.__get(capacityIndex));
				capacityIndex = capacityIndex + 1;
				// The level key goes through Std.parseInt, so two keys that parse to the same
				// number, such as "1" and "01", collide, and the outer Add throws
				// ArgumentException.
				object level = global::haxe.root.Std.parseInt(levelKey);
				object levelField = global::haxe.root.Reflect.field(capacityField, levelKey);
				global::System.Collections.Generic.Dictionary<string, int> levelValues = new global::System.Collections.Generic.Dictionary<string, int>();
				int resourceIndex = 0;
				global::haxe.root.Array resourceKeys = global::haxe.root.Reflect.fields(levelField);
				while (resourceIndex < resourceKeys.length)
				{
					string key = global::haxe.lang.Runtime.toString(resourceKeys.__get(resourceIndex));
					resourceIndex = resourceIndex + 1;
					// Inner keys come from Reflect.fields and are used as they are, and each value
					// is converted to int with Runtime.toInt.
					levelValues.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(levelField, key)));
				}
				
				// Runtime.toInt turns the parsed level back into an int key. An empty level object
				// still adds an empty inner dictionary.
				capacity.Add(global::haxe.lang.Runtime.toInt(level), levelValues);
			}
			
			this._capacity = capacity;
			// percents repeats the same walk on its own object. The two tables are independent, so
			// a level may appear in one and not the other.
			object percentsField = global::haxe.lang.Runtime.getField(value, "percents", 1182450190, true);
			global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> percents = new global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>>();
			int percentsIndex = 0;
			global::haxe.root.Array percentsKeys = global::haxe.root.Reflect.fields(percentsField);
			while (percentsIndex < percentsKeys.length)
			{
				string levelKey1 = global::haxe.lang.Runtime.toString(percentsKeys.__get(percentsIndex));
				percentsIndex = percentsIndex + 1;
				object level1 = global::haxe.root.Std.parseInt(levelKey1);
				object levelField1 = global::haxe.root.Reflect.field(percentsField, levelKey1);
				global::System.Collections.Generic.Dictionary<string, int> levelValues1 = new global::System.Collections.Generic.Dictionary<string, int>();
				int resourceIndex1 = 0;
				global::haxe.root.Array resourceKeys1 = global::haxe.root.Reflect.fields(levelField1);
				while (resourceIndex1 < resourceKeys1.length)
				{
					string key1 = global::haxe.lang.Runtime.toString(resourceKeys1.__get(resourceIndex1));
					resourceIndex1 = resourceIndex1 + 1;
					levelValues1.Add(key1, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(levelField1, key1)));
				}
				
				percents.Add(global::haxe.lang.Runtime.toInt(level1), levelValues1);
			}
			
			this._percents = percents;
		}
		
		
		/// <summary>
		/// The outer key is the level, and the inner key is the string field name from that level's
		/// object.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> _capacity;
		
		/// <summary>
		/// Has the same shape as _capacity and holds the percents values.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> _percents;
		
		public global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> percents
		{
			get
			{
				return this._get_percents();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> capacity
		{
			get
			{
				return this._get_capacity();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> _get_capacity()
		{
			return this._capacity;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<string, int>> _get_percents()
		{
			return this._percents;
		}
		
	}
}
