/*
 * Makes a unit immune to stun for as long as a temporary effect lasts. It uses the base applied
 * flag, so the work runs once at the start and once at the end. Starting first cancels any stun
 * the unit is in, then marks it unstunable; ending marks it stunable again. Renewals with a later
 * end time change nothing on the unit.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// Keeps a unit from being stunned while the effect lasts, ending a stun it is in.
	/// </summary>
	public class UnstunableEffectInstance : global::evtedor.battle.effects.TemporaryEffectInstance {
		public UnstunableEffectInstance(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnstunableEffectInstance(global::evtedor.battle.entities.Unit unit) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.UnstunableEffectInstance.__hx_ctor_evtedor_battle_effects_UnstunableEffectInstance(this, unit);
		}
		
		
		/// <summary>
		/// Runs the base setup so that applied starts false, then keeps the unit that start and
		/// stop act on. start and stop dereference it, so it must be non-null before the effect is
		/// applied.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_effects_UnstunableEffectInstance(global::evtedor.battle.effects.UnstunableEffectInstance __hx_this, global::evtedor.battle.entities.Unit unit) {
			global::evtedor.battle.effects.TemporaryEffectInstance.__hx_ctor_evtedor_battle_effects_TemporaryEffectInstance(__hx_this);
			__hx_this.unit = unit;
		}
		
		
		public global::evtedor.battle.entities.Unit unit;
		
		/// <summary>
		/// The order is cancel, then block. Both calls reach the unit only on the first apply of an
		/// applied period.
		/// </summary>
		public override void start() {
			this.unit.cancelStun();
			this.unit.makeUnstunable();
		}
		
		
		/// <summary>
		/// Only restores stunability; a stun cancelled by start is not brought back.
		/// </summary>
		public override void stop() {
			this.unit.makeStunable();
		}
		
		

		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1302973060:
						this.unit = ((global::evtedor.battle.entities.Unit) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 67859554:
						return new global::haxe.lang.Closure(this, "start", 67859554);
					case 1281093634:
						return new global::haxe.lang.Closure(this, "stop", 1281093634);
					case 1302973060:
						return this.unit;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 67859554:
						this.start();
						break;
					case 1281093634:
						this.stop();
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("unit");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
