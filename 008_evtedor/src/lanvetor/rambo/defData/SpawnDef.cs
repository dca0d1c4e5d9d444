/*
 * Reads spawn timing, an armor reduction and a list of coordinate offsets from a raw object.
 * Countdown and prepare time keep their fractions as doubles, while armor reduction is truncated
 * to an int.
 */
using System;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class SpawnDef {
		public  SpawnDef(object value) {
			{
				// A raw armorReduction of 7.9 is stored as 7.
				this._armorReduction = ((int) (haxe.lang.Runtime.getField_f(value, "armorReduction", 1233553588, true)) );
				this._countdown = haxe.lang.Runtime.getField_f(value, "countdown", 1773490353, true);
				this._prepareTime = haxe.lang.Runtime.getField_f(value, "prepareTime", 2003327284, true);
				{
					// Each offset entry is passed to a new Vector at the matching index. Filling
					// runs from the end, but order is kept, and an empty list gives an empty
					// array.
					haxe.root.Array tmp = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "spawnCordsOffsets", 1452840838, true)) );
					int len = tmp.length;
					lanvetor.rambo.vector.Vector[] tmp1 = new lanvetor.rambo.vector.Vector[len];
					while ((len-- > 0)) {
						tmp1[len] = new lanvetor.rambo.vector.Vector(tmp.__get(len));
					}
					
					this._spawnCordsOffsets = tmp1;
				}
				
			}
		}
		
		
		protected int _armorReduction;
		public int armorReduction {
			get {
				return this._get_armorReduction();
			}
		}
		
		
		protected double _countdown;
		public double countdown {
			get {
				return this._get_countdown();
			}
		}
		
		
		protected double _prepareTime;
		public double prepareTime {
			get {
				return this._get_prepareTime();
			}
		}
		
		
		protected lanvetor.rambo.vector.Vector[] _spawnCordsOffsets;
		/// <summary>
		/// Returns the stored array itself, so changing its elements changes this definition for
		/// every reader.
		/// </summary>
		public lanvetor.rambo.vector.Vector[] spawnCordsOffsets {
			get {
				return this._get_spawnCordsOffsets();
			}
		}
		
		
		protected int _get_armorReduction() {
			return this._armorReduction;
		}
		
		
		protected double _get_countdown() {
			return this._countdown;
		}
		
		
		protected double _get_prepareTime() {
			return this._prepareTime;
		}
		
		
		protected lanvetor.rambo.vector.Vector[] _get_spawnCordsOffsets() {
			return this._spawnCordsOffsets;
		}
	}
}
