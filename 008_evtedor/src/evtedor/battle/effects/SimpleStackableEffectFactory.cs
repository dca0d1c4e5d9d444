/*
 * Tracks timed effects on top of the scheduler. applyEffect runs an applier's apply() at once and
 * schedules a timeout at the current battle time plus the duration. It stores the returned timeout
 * event in the effects map, keyed by that applier. When the timeout fires, the queued function
 * calls remove() and drops the map entry. removeEffect does the same early and cancels the pending
 * timeout, so a map entry marks an effect that is still active.
 */
using System;
using global::haxe.lang;
using global::evtedor.battle._Scheduler;

namespace evtedor.battle.effects {
	public class SimpleStackableEffectFactory : global::evtedor.battle.Scheduler {
		/// <summary>
		/// Passes EMPTY to the base and runs no setup, so effects stays null; only the
		/// parameterless constructor builds the map.
		/// </summary>
		public SimpleStackableEffectFactory(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		public SimpleStackableEffectFactory() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.SimpleStackableEffectFactory.__hx_ctor_evtedor_battle_effects_SimpleStackableEffectFactory(this);
		}
		
		/// <summary>
		/// The constructor body is a static method that works on an already allocated instance: it
		/// fills effects first, then hands over to the Scheduler initialiser.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_effects_SimpleStackableEffectFactory(global::evtedor.battle.effects.SimpleStackableEffectFactory __hx_this) {
			__hx_this.effects = new global::haxe.ds.ObjectMap();
			global::evtedor.battle.Scheduler.__hx_ctor_evtedor_battle_Scheduler(__hx_this);
		}
		
		/// <summary>
		/// Maps each active EffectApplier to its pending timeout event; an applier with no entry
		/// counts as already removed.
		/// </summary>
		public global::haxe.ds.ObjectMap effects;
		
		/// <summary>
		/// duration is relative to State.instance.time: with time 100 and duration 30, the timeout
		/// is set for 130.
		/// </summary>
		public virtual void applyEffect(global::evtedor.battle.effects.EffectApplier applier, int duration) {
			applier.apply();
			this.addEffectTimeout(global::evtedor.battle.State.instance.time + duration, applier);
		}
		
		
		public virtual void addEffectTimeout(int at, global::evtedor.battle.effects.EffectApplier applier) {
			global::haxe.ds.ObjectMap data_g = this.effects;
			// The function object captures the applier and this factory, so the fired timeout can
			// undo the effect and delete its own entry.
			data_g.set(applier, this.addTimeout(at, new global::evtedor.battle.effects.SimpleStackableEffectFactory_addEffectTimeout_15__Fun(applier, this)));
		}
		
		
		public virtual void clearEffectTimeout(global::evtedor.battle.effects.EffectApplier applier) {
			global::evtedor.battle._Scheduler.TimeoutEvent e = ((global::evtedor.battle._Scheduler.TimeoutEvent) (((global::evtedor.battle._Scheduler.TimeoutEvent) (this.effects.get(((global::haxe.lang.IHxObject) (applier)))) )) );
			// No entry means the effect already expired or was never scheduled here, so there is
			// nothing to cancel; this method never calls remove() on the applier.
			if (( e != null )) {
				this.clearTimeout(e);
				this.effects.remove(((global::haxe.lang.IHxObject) (applier)));
			}
		}
		
		
		public virtual void removeEffect(global::evtedor.battle.effects.EffectApplier applier) {
			// Once the timeout has fired its entry is gone, so this guard keeps remove() from
			// running again on an expired effect.
			if ( ! (this.effects.exists(((global::haxe.lang.IHxObject) (applier)))) ) {
				return;
			}
			applier.remove();
			this.clearEffectTimeout(applier);
		}
		
		
		/// <summary>
		/// Dynamic field write by name hash; only effects is handled here, and every other hash
		/// falls through to Scheduler.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 776725698:
					{
						this.effects = ((global::haxe.ds.ObjectMap) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic read: returns the map, or a bound Closure for each of the four methods so they
		/// can be passed around as values.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 776725698:
					{
						return this.effects;
					}
					
					
					case 1339094517:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "removeEffect", 1339094517)) );
					}
					
					
					case 283486511:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "addEffectTimeout", 283486511)) );
					}
					
					
					case 480123551:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyEffect", 480123551)) );
					}
					
					
					case 1873802819:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "clearEffectTimeout", 1873802819)) );
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call by hash, unpacking dynargs in each method's parameter order; these methods
		/// return nothing, so the result is null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 283486511:
					{
						this.addEffectTimeout(global::haxe.lang.Runtime.toInt(dynargs[0]), ((global::evtedor.battle.effects.EffectApplier) (dynargs[1]) ));
						break;
					}
					
					
					case 480123551:
					{
						this.applyEffect(((global::evtedor.battle.effects.EffectApplier) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					}
					
					
					case 1339094517:
					{
						this.removeEffect(((global::evtedor.battle.effects.EffectApplier) (dynargs[0]) ));
						break;
					}
					
					
					case 1873802819:
					{
						this.clearEffectTimeout(((global::evtedor.battle.effects.EffectApplier) (dynargs[0]) ));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return null;
			}
			
		}
		
		
		/// <summary>
		/// Lists effects ahead of the base class fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("effects");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Timeout callback that addEffectTimeout builds for one applier.
	/// </summary>
	public class SimpleStackableEffectFactory_addEffectTimeout_15__Fun : global::haxe.lang.Function {
		public SimpleStackableEffectFactory_addEffectTimeout_15__Fun(global::evtedor.battle.effects.EffectApplier applier, global::evtedor.battle.effects.SimpleStackableEffectFactory _gthis) : base(0, 0) {
			this.applier = applier;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Runs when the timeout fires: undoes the effect, then removes its map entry, so a later
		/// removeEffect finds no entry and does nothing.
		/// </summary>
		public override object __hx_invoke0_o() {
			this.applier.remove();
			return this._gthis.effects.remove(((global::haxe.lang.IHxObject) (this.applier)));
		}
		
		
		public global::evtedor.battle.effects.EffectApplier applier;
		
		public global::evtedor.battle.effects.SimpleStackableEffectFactory _gthis;
		
	}
}
