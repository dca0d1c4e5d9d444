/*
 * Holds a stun chance and a duration as two integers, which can be used as plain fields or through
 * the HxObject name hooks. Each hook handles the cases for chance and duration and passes every
 * other hash to the base class. These two cases use the same hash values as the matching fields of
 * DamageMissChanceStats, so both types answer the same requests for those names.
 */
namespace evtedor.battle {
	/// <summary>
	/// A chance in percent that a hit stuns its target, and the stun duration.
	/// </summary>
	public class DamageStunStats : global::haxe.lang.HxObject {
		/// <summary>
		/// Runs no initializer, so chance and duration both stay at zero.
		/// </summary>
		public DamageStunStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// Takes both values as they are, with no bound on chance and no check that duration is
		/// positive.
		/// </summary>
		public DamageStunStats(int chance, int duration) {
			global::evtedor.battle.DamageStunStats.__hx_ctor_rambo_battle_DamageStunStats(this, chance, duration);
		}
		
		
		protected static void __hx_ctor_rambo_battle_DamageStunStats(global::evtedor.battle.DamageStunStats __hx_this, int chance, int duration) {
			__hx_this.chance = chance;
			__hx_this.duration = duration;
		}
		
		
		public int chance;
		
		public int duration;
		
		/// <summary>
		/// Casting truncates toward zero: a duration of 2.5 is stored as 2, and -0.5 is stored as
		/// 0, while the method returns the original double.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						this.chance = ((int) (@value) );
						return @value;
					case 344854356:
						this.duration = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Uses Runtime.toInt for the conversion and returns the incoming object unchanged.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						this.chance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 344854356:
						this.duration = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						return this.chance;
					case 344854356:
						return this.duration;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						return (double) this.chance;
					case 344854356:
						return (double) this.duration;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Lists duration, then chance, then the names the base class appends.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("duration");
				baseArr.push("chance");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
