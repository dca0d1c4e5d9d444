/*
 * Ties a temporary effect to a Stun component. Each apply, whether it is the first or a renewal,
 * passes the effect's end time on to stun.add. The base class still tracks whether the effect is
 * applied and runs start only once, but that hook is empty here, so all the work is in apply.
 * There is no stop, so removing the effect only clears the applied flag and leaves the stun to end
 * at its own time.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// Stuns through a Stun component until the effect's end. The stun runs out at that time by itself.
	/// </summary>
	public class StunEffectInstance : global::evtedor.battle.effects.TemporaryEffectInstance {
		public StunEffectInstance(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public StunEffectInstance(global::evtedor.battle.components.Stun stun) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.StunEffectInstance.__hx_ctor_evtedor_battle_effects_StunEffectInstance(this, stun);
		}
		
		
		/// <summary>
		/// Runs the base setup first so that applied starts false, then stores the stun component
		/// that every apply will feed.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_effects_StunEffectInstance(global::evtedor.battle.effects.StunEffectInstance __hx_this, global::evtedor.battle.components.Stun stun) {
			global::evtedor.battle.effects.TemporaryEffectInstance.__hx_ctor_evtedor_battle_effects_TemporaryEffectInstance(__hx_this);
			__hx_this.stun = stun;
		}
		
		
		public global::evtedor.battle.components.Stun stun;
		
		/// <summary>
		/// base.apply goes first so the applied flag is set before the stun is extended. stun.add
		/// is reached on every call, so apply(1300) and a later apply(1600) both pass their end
		/// time on.
		/// </summary>
		public override void apply(int endTime) {
			base.apply(endTime);
			this.stun.@add(endTime);
		}
		
		

		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1281094970:
						this.stun = ((global::evtedor.battle.components.Stun) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 607880558:
						return new global::haxe.lang.Closure(this, "apply", 607880558);
					case 1281094970:
						return this.stun;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 607880558:
						this.apply(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("stun");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
