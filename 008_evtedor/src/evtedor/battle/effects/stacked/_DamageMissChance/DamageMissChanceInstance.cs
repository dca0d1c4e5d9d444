/*
 * Holds one source's share of a stacked miss chance: the id goes to the StackedEffectInstance
 * base, and this class keeps only the percent. The id and percent constructor first runs the
 * base's empty constructor, then a static helper that does the base setup with the id and then
 * stores percent. The overrides let the Haxe runtime read and write percent by field hash. Any
 * other hash goes to the base, so inherited fields still resolve.
 */
namespace evtedor.battle.effects.stacked._DamageMissChance {
	/// <summary>
	/// One source of a DamageMissChance: its id and the percent it added.
	/// </summary>
	public class DamageMissChanceInstance : global::evtedor.battle.effects.stacked.StackedEffectInstance {
		/// <summary>
		/// Does no setup at all: percent stays 0 and the base never receives an id.
		/// </summary>
		public DamageMissChanceInstance(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// All real setup happens in the static helper, so base setup and percent assignment always
		/// run together and in the same order.
		/// </summary>
		public DamageMissChanceInstance(int id, int percent) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.stacked._DamageMissChance.DamageMissChanceInstance.__hx_ctor_rambo_battle_effects_stacked__DamageMissChance_DamageMissChanceInstance(this, id, percent);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked__DamageMissChance_DamageMissChanceInstance(global::evtedor.battle.effects.stacked._DamageMissChance.DamageMissChanceInstance __hx_this, int id, int percent) {
			global::evtedor.battle.effects.stacked.StackedEffectInstance.__hx_ctor_rambo_battle_effects_stacked_StackedEffectInstance(__hx_this, id);
			__hx_this.percent = percent;
		}
		
		
		public int percent;
		
		/// <summary>
		/// A float write truncates toward zero: 12.9 stores 12, but the method returns the 12.9 it
		/// was given.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						this.percent = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						// Runtime.toInt converts whatever boxed value arrives, so both int and
						// float values can set percent.
						this.percent = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						return this.percent;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						return (double) this.percent;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Own field name first, then the base adds its names after it.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("percent");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
