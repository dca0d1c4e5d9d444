/*
 * Base for every temporary effect instance: a single applied flag turns repeated apply and remove
 * calls into exactly one start and one stop per applied period. Subclasses either override start
 * and stop for work done once, or override apply, calling base.apply first, to see every new end
 * time. The __hx_ methods give reflective access to applied and to the methods, with apply's
 * argument converted by Runtime.toInt.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// What one temporary effect does to its owner. apply runs when the effect starts and again
	/// each time it is renewed, with the new end time; remove runs once, when it ends.
	/// </summary>
	public class TemporaryEffectInstance : global::haxe.lang.HxObject {
		public TemporaryEffectInstance(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public TemporaryEffectInstance() {
			global::evtedor.battle.effects.TemporaryEffectInstance.__hx_ctor_evtedor_battle_effects_TemporaryEffectInstance(this);
		}
		
		
		/// <summary>
		/// A new instance begins not applied, so its first apply calls start.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_effects_TemporaryEffectInstance(global::evtedor.battle.effects.TemporaryEffectInstance __hx_this) {
			__hx_this.applied = false;
		}
		
		
		public bool applied;
		
		/// <summary>
		/// endTime is not used here. For example, apply(1300) followed by apply(1600) runs start
		/// once and leaves applied true.
		/// </summary>
		public virtual void apply(int endTime) {
			if (! (this.applied) ) {
				this.applied = true;
				this.start();
			}
			
		}
		
		
		/// <summary>
		/// Does nothing when not applied, so remove before any apply, or twice in a row, never runs
		/// stop.
		/// </summary>
		public virtual void @remove() {
			if (this.applied) {
				this.applied = false;
				this.stop();
			}
			
		}
		
		
		/// <summary>
		/// Empty hooks: a subclass that overrides neither gets an effect that only tracks applied.
		/// </summary>
		public virtual void start() {
		}
		
		
		public virtual void stop() {
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1311666493:
						this.applied = global::haxe.lang.Runtime.toBool(@value);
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
					case 67859554:
						return new global::haxe.lang.Closure(this, "start", 67859554);
					case 1281093634:
						return new global::haxe.lang.Closure(this, "stop", 1281093634);
					case 1311666493:
						return this.applied;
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
				baseArr.push("applied");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
