/*
 * Reads a unit spawn setup from a raw object: spawn count, spawn interval, a death count, a
 * required units table and an optional onDeathUnits table. Both tables come from objects whose
 * field names become string keys and whose values are converted to ints. The constructor fills
 * everything once, and the properties then return the stored values.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SpawnUnitsDef {
		public  SpawnUnitsDef(object value) {
			{
				this._deathsCount = ((int) (haxe.lang.Runtime.getField_f(value, "deathsCount", 1240146320, true)) );
				// onDeathUnits is optional. When it is absent the dictionary stays null rather
				// than empty, so readers must check for null before using it.
				if (haxe.root.Reflect.hasField(value, "onDeathUnits")) {
					object tmp = haxe.lang.Runtime.getField(value, "onDeathUnits", 27414426, true);
					System.Collections.Generic.Dictionary<string, int> h = new System.Collections.Generic.Dictionary<string, int>();
					int i = 0;
					haxe.root.Array tmp1 = haxe.root.Reflect.fields(tmp);
					while ((i < tmp1.length)) {
						string k = haxe.lang.Runtime.toString(tmp1.__get(i));
						i++;
						// Each field name is used as a key with its value converted to int.
						// Example: a field "x" holding 3 becomes x mapped to 3.
						h.Add(k, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(tmp, k)));
					}
					
					this._onDeathUnits = h;
				}
				
				// Truncated to an int, so 5.5 becomes 5.
				this._spawnCount = ((int) (haxe.lang.Runtime.getField_f(value, "spawnCount", 75210900, true)) );
				// spawnDelta keeps its fractional part as a double.
				this._spawnDelta = haxe.lang.Runtime.getField_f(value, "spawnDelta", 289358781, true);
				// units is read unconditionally, and an object with no fields produces an empty
				// dictionary.
				object tmp2 = haxe.lang.Runtime.getField(value, "units", 652700015, true);
				System.Collections.Generic.Dictionary<string, int> h1 = new System.Collections.Generic.Dictionary<string, int>();
				int i1 = 0;
				haxe.root.Array tmp3 = haxe.root.Reflect.fields(tmp2);
				while ((i1 < tmp3.length)) {
					string k1 = haxe.lang.Runtime.toString(tmp3.__get(i1));
					i1++;
					h1.Add(k1, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(tmp2, k1)));
				}
				
				this._units = h1;
			}
		}
		
		
		protected int _deathsCount;
		public int deathsCount {
			get {
				return this._get_deathsCount();
			}
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _onDeathUnits;
		/// <summary>
		/// May return null when the raw object had no onDeathUnits field.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> onDeathUnits {
			get {
				return this._get_onDeathUnits();
			}
		}
		
		
		protected int _spawnCount;
		public int spawnCount {
			get {
				return this._get_spawnCount();
			}
		}
		
		
		protected double _spawnDelta;
		public double spawnDelta {
			get {
				return this._get_spawnDelta();
			}
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _units;
		public System.Collections.Generic.Dictionary<string, int> units {
			get {
				return this._get_units();
			}
		}
		
		
		protected int _get_deathsCount() {
			return this._deathsCount;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _get_onDeathUnits() {
			return this._onDeathUnits;
		}
		
		
		protected int _get_spawnCount() {
			return this._spawnCount;
		}
		
		
		protected double _get_spawnDelta() {
			return this._spawnDelta;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _get_units() {
			return this._units;
		}
	}
}
