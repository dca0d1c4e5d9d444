/*
 * Reads a duel power attack from a dynamic object. The "additionalPrice" field is read as a number
 * and truncated to int, and the "attackModifiers" array is copied element by element into a string
 * array. Both are exposed through read-only properties.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DuelPowerAttack{
		public DuelPowerAttack(object value){
			// getField_f reads the field as a double, and the cast to int drops any fraction, so
			// 12.9 becomes 12.
			this._additionalPrice = ((int) (haxe.lang.Runtime.getField_f(value, "additionalPrice", 1330913314, true)) );
			haxe.root.Array attackModifiersValue = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "attackModifiers", 1571896404, true)) );
			int attackModifiersValueN = attackModifiersValue.length;
			string[] _arr_attackModifiers = new string[attackModifiersValueN];
			// Copies from the last index down to zero, so the modifiers keep their source order.
			while (( (attackModifiersValueN-- > 0) )){
				_arr_attackModifiers[attackModifiersValueN] = ((string) (haxe.lang.Runtime.toString(attackModifiersValue.__get(attackModifiersValueN))) );
			}
			this._attackModifiers = _arr_attackModifiers;
			;
		}
		
		
		protected string[] _attackModifiers;
		public string[] attackModifiers{
			get{
				return this._get_attackModifiers();
			}
			
		}
		
		
		protected int _additionalPrice;
		public int additionalPrice{
			get{
				return this._get_additionalPrice();
			}
			
		}
		
		
		protected int _get_additionalPrice(){
			return this._additionalPrice;
		}
		
		
		protected string[] _get_attackModifiers(){
			return this._attackModifiers;
		}
		
	}
}
