/*
 * Holds the source id of one entry in a stacked effect, and nothing else. The id is set once at
 * construction and can be read or written reflectively, either as an object or as a double.
 */
namespace evtedor.battle.effects.stacked {
	/// <summary>
	/// What one source added to a stacked effect; subclasses keep the amount to take back.
	/// </summary>
	public class StackedEffectInstance : global::haxe.lang.HxObject {
		public StackedEffectInstance(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// The id is the key that the stacking classes check against their expires map before
		/// adding an entry.
		/// </summary>
		public StackedEffectInstance(int id) {
			global::evtedor.battle.effects.stacked.StackedEffectInstance.__hx_ctor_rambo_battle_effects_stacked_StackedEffectInstance(this, id);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked_StackedEffectInstance(global::evtedor.battle.effects.stacked.StackedEffectInstance __hx_this, int id) {
			__hx_this.id = id;
		}
		
		
		public int id;
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						// A double value is cast to int, which truncates toward zero, so 4.7
						// stores 4.
						this.id = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						// The object path converts with Runtime.toInt instead of casting.
						this.id = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						return this.id;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						return (double) this.id;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Adds id before the base names, so reflective field lists start with this class's field.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("id");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
