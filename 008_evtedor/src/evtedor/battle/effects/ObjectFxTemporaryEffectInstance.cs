/*
 * Announces a map object's entry into and exit from an effect state through an IEventHandler,
 * timed by the TemporaryEffectInstance lifecycle: start sends ObjectEnterEffectState and stop
 * sends ObjectLeaveEffectState, both with the object id and state. The handler is optional;
 * without one both hooks do nothing. The reflection overrides let the Haxe runtime read and write
 * id, state and handler and call start and stop by field hash.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// Shows an effect state on a map object while the effect lasts.
	/// </summary>
	public class ObjectFxTemporaryEffectInstance : global::evtedor.battle.effects.TemporaryEffectInstance {
		/// <summary>
		/// Skips initialization, leaving id 0 and state and handler null; with a null handler start
		/// and stop stay silent.
		/// </summary>
		public ObjectFxTemporaryEffectInstance(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public ObjectFxTemporaryEffectInstance(int id, global::evtedor.battle.EffectState state, global::evtedor.battle.IEventHandler handler) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.ObjectFxTemporaryEffectInstance.__hx_ctor_evtedor_battle_effects_ObjectFxTemporaryEffectInstance(this, id, state, handler);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_effects_ObjectFxTemporaryEffectInstance(global::evtedor.battle.effects.ObjectFxTemporaryEffectInstance __hx_this, int id, global::evtedor.battle.EffectState state, global::evtedor.battle.IEventHandler handler) {
			global::evtedor.battle.effects.TemporaryEffectInstance.__hx_ctor_evtedor_battle_effects_TemporaryEffectInstance(__hx_this);
			// No value is checked here; a null state is passed on to the handler as is.
			__hx_this.id = id;
			__hx_this.state = state;
			__hx_this.handler = handler;
		}
		
		
		public int id;
		
		public global::evtedor.battle.EffectState state;
		
		public global::evtedor.battle.IEventHandler handler;
		
		public override void start() {
			// The null check lets the effect run where no event handler is attached.
			if (( this.handler != null )) {
				this.handler.ObjectEnterEffectState(this.id, this.state);
			}
			
		}
		
		
		public override void stop() {
			// stop reads id, state and handler as they are now, so changing them after start makes
			// the leave call name a different object or state, or none at all.
			if (( this.handler != null )) {
				this.handler.ObjectLeaveEffectState(this.id, this.state);
			}
			
		}
		
		

		/// <summary>
		/// A double id is truncated toward zero, so 4.7 stores 4.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						this.id = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// state and handler are cast, so a value of the wrong type throws.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						this.id = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 67859985:
						this.state = ((global::evtedor.battle.EffectState) (@value));
						return @value;
					case 1171632074:
						this.handler = ((global::evtedor.battle.IEventHandler) (@value));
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
					case 23515:
						return this.id;
					case 67859985:
						return this.state;
					case 1171632074:
						return this.handler;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Only id is numeric; other names go to the base class.
		/// </summary>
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
				baseArr.push("handler");
				baseArr.push("state");
				baseArr.push("id");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
