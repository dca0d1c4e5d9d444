/*
 * Pairs a count of lost regular units with the cell where the hero died, storing both as passed,
 * and exposes them to the runtime's dynamic field access. units can be read and written through
 * both the double and the object paths. hero is a Vec2, so it goes only through the object path,
 * and a double read or write of it falls to the base class.
 */
namespace evtedor.battle {
	/// <summary>
	/// What a squad lost: the number of its regular units that died, and the cell where its hero
	/// died, or null when the hero lived or there was none.
	/// </summary>
	public class SquadLosses : global::haxe.lang.HxObject {
		public SquadLosses(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadLosses(int units, global::evtedor.battle.Vec2 hero) {
			global::evtedor.battle.SquadLosses.__hx_ctor_rambo_battle_SquadLosses(this, units, hero);
		}
		
		
		/// <summary>
		/// Neither argument is checked: a negative count or a null hero is kept as is.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_SquadLosses(global::evtedor.battle.SquadLosses __hx_this, int units, global::evtedor.battle.Vec2 hero) {
			__hx_this.units = units;
			__hx_this.hero = hero;
		}
		
		
		public int units;
		
		public global::evtedor.battle.Vec2 hero;
		
		/// <summary>
		/// units is the only numeric field here. A double such as 3.7 stores 3, and the call
		/// returns 3.7.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 652700015:
						this.units = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 652700015:
						this.units = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1158363130:
						this.hero = ((global::evtedor.battle.Vec2) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 652700015:
						return this.units;
					case 1158363130:
						return this.hero;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 652700015:
						return (double) this.units;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// hero is listed before units, and the base's names follow both.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("hero");
				baseArr.push("units");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
