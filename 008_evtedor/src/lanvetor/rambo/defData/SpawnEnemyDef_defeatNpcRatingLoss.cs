/*
 * Holds a pair of integers, normal and hard, read from the nested defeatNpcRatingLoss object of an
 * enemy spawn definition. Both are truncated from the raw numbers.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SpawnEnemyDef_defeatNpcRatingLoss {
		public  SpawnEnemyDef_defeatNpcRatingLoss(object value) {
			{
				// A raw 4.9 is stored as 4. The normal value is converted the same way.
				this._hard = ((int) (haxe.lang.Runtime.getField_f(value, "hard", 1158164203, true)) );
				this._normal = ((int) (haxe.lang.Runtime.getField_f(value, "normal", 812216871, true)) );
			}
		}
		
		
		protected int _hard;
		public int hard {
			get {
				return this._get_hard();
			}
		}
		
		
		protected int _normal;
		public int normal {
			get {
				return this._get_normal();
			}
		}
		
		
		protected int _get_hard() {
			return this._hard;
		}
		
		
		protected int _get_normal() {
			return this._normal;
		}
		
	}
}
