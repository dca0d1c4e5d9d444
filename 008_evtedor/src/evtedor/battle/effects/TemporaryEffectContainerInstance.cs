/*
 * Groups several temporary effect instances under one effect, so that TemporaryEffects can treat
 * them as a single type. apply first marks the container itself as applied, then forwards the same
 * end time to each item in array order. Each item keeps its own applied flag, so its start runs
 * only on the first apply while its apply still sees every renewal. Stopping calls remove on each
 * item, and only items that were applied run their stop.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// Several instances that start, renew and end together, in order.
	/// </summary>
	public class TemporaryEffectContainerInstance : global::evtedor.battle.effects.TemporaryEffectInstance {
		public TemporaryEffectContainerInstance(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TemporaryEffectContainerInstance(global::haxe.root.Array instances) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.TemporaryEffectContainerInstance.__hx_ctor_evtedor_battle_effects_TemporaryEffectContainerInstance(this, instances);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_effects_TemporaryEffectContainerInstance(global::evtedor.battle.effects.TemporaryEffectContainerInstance __hx_this, global::haxe.root.Array instances) {
			global::evtedor.battle.effects.TemporaryEffectInstance.__hx_ctor_evtedor_battle_effects_TemporaryEffectInstance(__hx_this);
			__hx_this.items = instances;
		}
		
		
		/// <summary>
		/// Each element is cast to TemporaryEffectInstance when used, so an element of another type
		/// throws InvalidCastException on apply or stop.
		/// </summary>
		public global::haxe.root.Array items;
		
		/// <summary>
		/// The container has no start of its own, so base.apply here only sets applied. With an
		/// empty items array nothing else happens.
		/// </summary>
		public override void apply(int endTime) {
			base.apply(endTime);
			int i = 0;
			while (( i < this.items.length )) {
				((global::evtedor.battle.effects.TemporaryEffectInstance) (this.items.__get(i++)) ).apply(endTime);
			}
			
		}
		
		
		/// <summary>
		/// Reached through the base remove, so it runs once per applied period. It calls remove
		/// rather than stop on each item, so items that were never applied are skipped.
		/// </summary>
		public override void stop() {
			int i = 0;
			while (( i < this.items.length )) {
				((global::evtedor.battle.effects.TemporaryEffectInstance) (this.items.__get(i++)) ).@remove();
			}
			
		}
		
		

		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1108126720:
						this.items = ((global::haxe.root.Array) (@value));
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
					case 1281093634:
						return new global::haxe.lang.Closure(this, "stop", 1281093634);
					case 1108126720:
						return this.items;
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
				baseArr.push("items");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
