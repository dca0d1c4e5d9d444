/*
 * Reads a splash effect's chance, percent and range from a raw object. Chance and percent keep
 * their fractional parts as doubles, while range is truncated to an int.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SplashEffectDef {
		public  SplashEffectDef(object value) {
			{
				this._chance = haxe.lang.Runtime.getField_f(value, "chance", 930254324, true);
				this._percent = haxe.lang.Runtime.getField_f(value, "percent", 2027596485, true);
				// A raw range of 1.8 is stored as 1, since the int cast drops the fraction.
				this._range = ((int) (haxe.lang.Runtime.getField_f(value, "range", 1679795645, true)) );
			}
		}
		
		
		protected double _chance;
		public double chance {
			get {
				return this._get_chance();
			}
		}
		
		
		protected double _percent;
		public double percent {
			get {
				return this._get_percent();
			}
		}
		
		
		protected int _range;
		public int range {
			get {
				return this._get_range();
			}
		}
		
		
		protected double _get_chance() {
			return this._chance;
		}
		
		
		protected double _get_percent() {
			return this._percent;
		}
		
		
		protected int _get_range() {
			return this._range;
		}
	}
}
