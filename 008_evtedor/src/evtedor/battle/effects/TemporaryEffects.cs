/*
 * Keeps the running temporary effects of one owner in three IntMaps keyed by effect type: the
 * instance, its end time and its scheduled timeout, which are set and cleared together. addEffect
 * computes an end time from the battle State's current time. It ignores the call if that end is
 * not later than the one already running; otherwise it reschedules the timeout and calls apply on
 * the instance. When the timeout fires, a small Function object calls removeEffect for its type,
 * which clears all three entries and then calls remove on the instance.
 */
namespace evtedor.battle.effects {
	/// <summary>
	/// The temporary effects on one unit or map object, one of each type at a time. Adding a
	/// type already running renews it when the new end is later; the owner's factory builds the
	/// instance of a type when it starts.
	/// </summary>
	public class TemporaryEffects : global::haxe.lang.HxObject {
		public TemporaryEffects(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public TemporaryEffects(global::evtedor.battle.effects.EffectFactory factory, global::evtedor.battle.Scheduler scheduler) {
			global::evtedor.battle.effects.TemporaryEffects.__hx_ctor_evtedor_battle_effects_TemporaryEffects(this, factory, scheduler);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_effects_TemporaryEffects(global::evtedor.battle.effects.TemporaryEffects __hx_this, global::evtedor.battle.effects.EffectFactory factory, global::evtedor.battle.Scheduler scheduler) {
			__hx_this.factory = factory;
			__hx_this.scheduler = scheduler;
			__hx_this.instances = new global::haxe.ds.IntMap();
			__hx_this.endTimes = new global::haxe.ds.IntMap();
			__hx_this.timeouts = new global::haxe.ds.IntMap();
		}
		
		
		public global::evtedor.battle.effects.EffectFactory factory;
		
		public global::evtedor.battle.Scheduler scheduler;
		
		public global::haxe.ds.IntMap instances;
		
		public global::haxe.ds.IntMap endTimes;
		
		public global::haxe.ds.IntMap timeouts;
		
		public virtual void addEffect(int type, int duration) {
			// For example, with State time 1000 and duration 300 the end is 1300.
			int endTime = ( global::evtedor.battle.State.instance.time + duration );
			global::evtedor.battle.effects.TemporaryEffectInstance instance = ((global::evtedor.battle.effects.TemporaryEffectInstance) (this.instances.@get(type)) );
			if (( instance != null )) {
				// An equal or earlier end is dropped: with 1500 already stored, a new end of 1300
				// or 1500 returns without touching the timeout or the instance.
				if (( endTime <= global::haxe.lang.Runtime.toInt(this.endTimes.@get(type)) )) {
					return;
				}
				
				// The old timeout is cleared before a new one is set, so only the latest end time
				// will fire removeEffect.
				this.scheduler.clearTimeout(((global::evtedor.battle._Scheduler.TimeoutEvent) (this.timeouts.@get(type)) ));
			}
			else {
				// A type that is not running gets a fresh instance from the factory; its start
				// runs when it is applied below.
				instance = this.factory.createEffect(type);
				this.instances.@set(type, instance);
			}
			
			this.endTimes.@set(type, endTime);
			// The timeout is scheduled before apply, and its Function captures this type, so the
			// effect ends at endTime unless removeEffect or a later addEffect clears it first.
			this.timeouts.@set(type, this.scheduler.addTimeout(endTime, new global::evtedor.battle.effects.TemporaryEffects_addEffect_31__Fun(type, this)));
			// On a renewal the instance is already applied, so start does not run again, but
			// overrides of apply still receive the new end time.
			instance.apply(endTime);
		}
		
		
		/// <summary>
		/// Ends the effect of the type now; a type not running is ignored.
		/// </summary>
		public virtual void removeEffect(int type) {
			global::evtedor.battle.effects.TemporaryEffectInstance instance = ((global::evtedor.battle.effects.TemporaryEffectInstance) (this.instances.@get(type)) );
			if (( instance == null )) {
				return;
			}
			
			// All three map entries are removed before instance.remove, so while its stop runs the
			// type already counts as not running.
			this.scheduler.clearTimeout(((global::evtedor.battle._Scheduler.TimeoutEvent) (this.timeouts.@get(type)) ));
			this.instances.@remove(type);
			this.endTimes.@remove(type);
			this.timeouts.@remove(type);
			instance.@remove();
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 668474570:
						this.factory = ((global::evtedor.battle.effects.EffectFactory) (@value));
						return @value;
					case 158483003:
						this.scheduler = ((global::evtedor.battle.Scheduler) (@value));
						return @value;
					case 1260028734:
						this.instances = ((global::haxe.ds.IntMap) (@value));
						return @value;
					case 238244331:
						this.endTimes = ((global::haxe.ds.IntMap) (@value));
						return @value;
					case 2134913714:
						this.timeouts = ((global::haxe.ds.IntMap) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 415731602:
						return new global::haxe.lang.Closure(this, "addEffect", 415731602);
					case 1339094517:
						return new global::haxe.lang.Closure(this, "removeEffect", 1339094517);
					case 668474570:
						return this.factory;
					case 158483003:
						return this.scheduler;
					case 1260028734:
						return this.instances;
					case 238244331:
						return this.endTimes;
					case 2134913714:
						return this.timeouts;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 415731602:
						this.addEffect(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					case 1339094517:
						this.removeEffect(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("timeouts");
				baseArr.push("endTimes");
				baseArr.push("instances");
				baseArr.push("scheduler");
				baseArr.push("factory");
				base.__hx_getFields(baseArr);
			}
		}
	}
	
	/// <summary>
	/// Ends one type of effect when its time is up.
	/// </summary>
	public class TemporaryEffects_addEffect_31__Fun : global::haxe.lang.Function {
		/// <summary>
		/// One object is made per scheduled timeout, holding the type to end and the
		/// TemporaryEffects that scheduled it.
		/// </summary>
		public TemporaryEffects_addEffect_31__Fun(int type, global::evtedor.battle.effects.TemporaryEffects _gthis) : base(0, 0) {
			this.type = type;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Invoked with no arguments when the timeout fires. removeEffect ignores the type if it is
		/// no longer running, and null is returned because there is no result.
		/// </summary>
		public override object __hx_invoke0_o() {
			this._gthis.removeEffect(this.type);
			return null;
		}
		
		
		public int type;
		
		public global::evtedor.battle.effects.TemporaryEffects _gthis;
		
	}
}
