/*
 * Ties a stackable effect to a duration and a hero flag, stored exactly as passed, and exposes the
 * three fields to dynamic access. duration is a double and the only field with double-valued
 * accessors. Unlike the int fields of neighbouring classes, it is stored without truncation, so
 * 2.75 stays 2.75. effect and applyToHeroes travel only through the object accessors.
 */
namespace evtedor.battle {
	/// <summary>
	/// A stackable effect a squad's units get as they land, for duration; heroes get it only
	/// with applyToHeroes.
	/// </summary>
	public class StackableEffectWithDuration : global::haxe.lang.HxObject {
		public StackableEffectWithDuration(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public StackableEffectWithDuration(global::evtedor.battle.effects.StackableEffect effect, double duration, bool applyToHeroes) {
			global::evtedor.battle.StackableEffectWithDuration.__hx_ctor_rambo_battle_StackableEffectWithDuration(this, effect, duration, applyToHeroes);
		}
		
		
		/// <summary>
		/// The arguments are not checked: a zero or negative duration and a null effect are kept.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_StackableEffectWithDuration(global::evtedor.battle.StackableEffectWithDuration __hx_this, global::evtedor.battle.effects.StackableEffect effect, double duration, bool applyToHeroes) {
			__hx_this.effect = effect;
			__hx_this.duration = duration;
			__hx_this.applyToHeroes = applyToHeroes;
		}
		
		
		public global::evtedor.battle.effects.StackableEffect effect;
		
		public double duration;
		
		public bool applyToHeroes;
		
		/// <summary>
		/// The double goes into duration unchanged, and the same value is returned.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 344854356:
						this.duration = @value;
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1621318289:
						this.effect = ((global::evtedor.battle.effects.StackableEffect) (@value));
						return @value;
					case 344854356:
						this.duration = global::haxe.lang.Runtime.toDouble(@value);
						return @value;
					case 1874397777:
						this.applyToHeroes = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1621318289:
						return this.effect;
					case 344854356:
						return this.duration;
					case 1874397777:
						return this.applyToHeroes;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 344854356:
						return this.duration;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Names come in reverse declaration order, followed by the base's.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("applyToHeroes");
				baseArr.push("duration");
				baseArr.push("effect");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
