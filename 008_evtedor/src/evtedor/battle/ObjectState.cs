/*
 * Records the starting data of one defending map object. The constructor sets it in full, and it
 * is then read directly or by name. The numeric fields are reachable through both the float and
 * the boxed accessors. def and state, being strings, are reachable only through the boxed ones.
 * Any other name falls through to the base object.
 */
namespace evtedor.battle {
	/// <summary>
	/// One map object of the defending base as the battle starts: its map item id, def, level,
	/// state id, cell and health in hundredths of a percent (10000 is whole).
	/// </summary>
	public class ObjectState : global::haxe.lang.HxObject {
		/// <summary>
		/// Skips the initialiser, so the ints stay 0 and def and state null.
		/// </summary>
		public ObjectState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ObjectState(int id, string def, int level, string state, int x, int y, int health) {
			global::evtedor.battle.ObjectState.__hx_ctor_rambo_battle_ObjectState(this, id, def, level, state, x, y, health);
		}
		
		
		/// <summary>
		/// Stores all seven values unchecked, so a health above 10000 or below 0 is kept as given.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_ObjectState(global::evtedor.battle.ObjectState __hx_this, int id, string def, int level, string state, int x, int y, int health) {
			__hx_this.id = id;
			__hx_this.def = def;
			__hx_this.level = level;
			__hx_this.state = state;
			__hx_this.x = x;
			__hx_this.y = y;
			__hx_this.health = health;
		}
		
		
		public int id;
		
		public string def;
		
		public int level;
		
		public string state;
		
		public int x;
		
		public int y;
		
		public int health;
		
		/// <summary>
		/// def and state have no case here, so setting them from a number goes to the base. A
		/// numeric value is truncated toward zero, so 9999.9 stores 9999.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						this.id = ((int) (@value) );
						return @value;
					case 1919096196:
						this.level = ((int) (@value) );
						return @value;
					case 120:
						this.x = ((int) (@value) );
						return @value;
					case 121:
						this.y = ((int) (@value) );
						return @value;
					case 2097555612:
						this.health = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Strings go through Runtime.toString and ints through Runtime.toInt; the value handed in
		/// is what is returned.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						this.id = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 4995525:
						this.def = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 1919096196:
						this.level = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 67859985:
						this.state = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 120:
						this.x = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 121:
						this.y = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2097555612:
						this.health = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Returns the ints boxed and the strings as stored, null included.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						return this.id;
					case 4995525:
						return this.def;
					case 1919096196:
						return this.level;
					case 67859985:
						return this.state;
					case 120:
						return this.x;
					case 121:
						return this.y;
					case 2097555612:
						return this.health;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Covers only the five ints; a float read of def or state is left to the base.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						return (double) this.id;
					case 1919096196:
						return (double) this.level;
					case 120:
						return (double) this.x;
					case 121:
						return (double) this.y;
					case 2097555612:
						return (double) this.health;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Adds the names in reverse declaration order, before the base's.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("health");
				baseArr.push("y");
				baseArr.push("x");
				baseArr.push("state");
				baseArr.push("level");
				baseArr.push("def");
				baseArr.push("id");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
