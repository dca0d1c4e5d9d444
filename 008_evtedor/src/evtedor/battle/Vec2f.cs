/*
 * Holds a point with double coordinates, so fractions of a cell survive, and exposes x and y to
 * the Haxe runtime's reflection by field hash through both an object path and a double path.
 */
namespace evtedor.battle {
	/// <summary>
	/// A point handed to the client, in cells. Both arguments are optional and default to 0.
	/// </summary>
	public class Vec2f : global::haxe.lang.HxObject {
		public Vec2f(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// x and y are object so a caller can pass null, which stands for 0.
		/// </summary>
		public Vec2f(object x, object y) {
			global::evtedor.battle.Vec2f.__hx_ctor_evtedor_battle_Vec2f(this, x, y);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_Vec2f(global::evtedor.battle.Vec2f __hx_this, object x, object y) {
			__hx_this.x = ( (( x == null )) ? (0.0) : (global::haxe.lang.Runtime.toDouble(x)) );
			__hx_this.y = ( (( y == null )) ? (0.0) : (global::haxe.lang.Runtime.toDouble(y)) );
		}
		
		
		public double x;
		
		public double y;
		
		/// <summary>
		/// Doubles are stored as given, with no truncation, unlike Vec2.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 120:
						this.x = @value;
						return @value;
					case 121:
						this.y = @value;
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 120:
						this.x = global::haxe.lang.Runtime.toDouble(@value);
						return @value;
					case 121:
						this.y = global::haxe.lang.Runtime.toDouble(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// The object path boxes the stored double.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 120:
						return this.x;
					case 121:
						return this.y;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 120:
						return this.x;
					case 121:
						return this.y;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Own names go in before the base class's.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("y");
				baseArr.push("x");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
