/*
 * Holds an integer point or offset and exposes x and y to the Haxe runtime's reflection by field
 * hash, through both an object path and a double path.
 */
namespace evtedor.battle {
	/// <summary>
	/// A point or a vector on the battle grid, in integer map units (8 to a cell).
	/// </summary>
	public class Vec2 : global::haxe.lang.HxObject {
		/// <summary>
		/// Skips initialization, so x and y keep their default 0.
		/// </summary>
		public Vec2(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Vec2(int x, int y) {
			global::evtedor.battle.Vec2.__hx_ctor_evtedor_battle_Vec2(this, x, y);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_Vec2(global::evtedor.battle.Vec2 __hx_this, int x, int y) {
			__hx_this.x = x;
			__hx_this.y = y;
		}
		
		
		public int x;
		
		public int y;
		
		/// <summary>
		/// A double written here is truncated toward zero by the int cast, so 2.9 stores 2, yet the
		/// call returns the original 2.9.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 120:
						this.x = ((int) (@value) );
						return @value;
					case 121:
						this.y = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Boxed values are converted with Runtime.toInt before storing.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 120:
						this.x = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 121:
						this.y = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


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


		/// <summary>
		/// Reads widen the int to double, so no precision is lost.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 120:
						return (double) this.x;
					case 121:
						return (double) this.y;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Own field names go in before the base class appends its own.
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
