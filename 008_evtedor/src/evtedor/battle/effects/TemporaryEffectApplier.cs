/*
 * Wraps an EffectApplier so that it runs for the life of a temporary effect: the start hook calls
 * applier.apply and the stop hook calls applier.remove. Because the base class gates start and
 * stop on its applied flag, renewing the effect with a later end time does not call apply on the
 * applier again, and a second remove does nothing. The applier is given at construction and kept
 * for the whole life of the instance.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// Applies an EffectApplier while the effect lasts.
	/// </summary>
	public class TemporaryEffectApplier : global::evtedor.battle.effects.TemporaryEffectInstance {
		public TemporaryEffectApplier(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TemporaryEffectApplier(global::evtedor.battle.effects.EffectApplier applier) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.TemporaryEffectApplier.__hx_ctor_evtedor_battle_effects_TemporaryEffectApplier(this, applier);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_effects_TemporaryEffectApplier(global::evtedor.battle.effects.TemporaryEffectApplier __hx_this, global::evtedor.battle.effects.EffectApplier applier) {
			global::evtedor.battle.effects.TemporaryEffectInstance.__hx_ctor_evtedor_battle_effects_TemporaryEffectInstance(__hx_this);
			__hx_this.applier = applier;
		}
		
		
		public global::evtedor.battle.effects.EffectApplier applier;
		
		/// <summary>
		/// Reached only from the base apply when applied was false, so the applier is applied once
		/// per start-stop cycle, however often the effect is renewed.
		/// </summary>
		public override void start() {
			this.applier.apply();
		}
		
		
		/// <summary>
		/// Reached only from the base remove while applied is true, which pairs each applier.remove
		/// with one earlier applier.apply.
		/// </summary>
		public override void stop() {
			this.applier.@remove();
		}
		
		

		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1311666507:
						this.applier = ((global::evtedor.battle.effects.EffectApplier) (@value));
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
					case 1311666507:
						return this.applier;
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
				baseArr.push("applier");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
