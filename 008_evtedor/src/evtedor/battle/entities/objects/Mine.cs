/*
 * A mine that waits until an attacking unit comes within trigger range, then after a delay damages
 * every attacker strictly inside its blast radius. update polls on a staggered period and calls
 * trigger, while tryTrigger is a throttled outside path that a resistance roll can refuse. Every
 * path shares the triggered flag, and once it is set the mine ignores scans, effects and further
 * triggers. A stun set through applyEffect pauses scanning until it ends. init must run before any
 * explosion, because it builds the processors that the blast applies.
 */
using System;
using System.Collections.Generic;
using evtedor.battle.effects;
using evtedor.battle.components;
using evtedor.battle.entities.objects.explosionProcessors;
namespace evtedor.battle.entities.objects{
	public class Mine : MapObject, evtedor.battle.effects.EffectReceiver, evtedor.battle.effects.EffectFactory{
		public int extId;
		public bool triggered;
		public List<IExplosionProcessor> explosionProcessors;
		public int nextScan;
		public int nextTriggerTime;
		public Stun stun;
		public TemporaryEffects effects;
		public Mine(MapObjectDef def, ObjectState state, int id) : base( def,  state,  id){
			this.extId = state.id;
			// A stored health of zero means the mine has already gone off, so it starts inert and
			// init reports it as destroyed.
			this.triggered = (state.health == 0);
			// Advances the shared random state and uses it as a fraction of period to stagger the
			// first scan; e.g. period 1000 and random 116640 put the first scan 500 after the
			// current time.
			State.instance.random = (State.instance.random * 9301 + 49297 & 134217727) % 233280;
			this.nextScan = (State.instance.time + State.instance.random * def.period / 233280);
			this.stun = new Stun(null);
		}
		public override void init(){
			base.init();
			if ((State.instance.eventHandler != null) && this.triggered){
				State.instance.eventHandler.ObjectDestroy(this.id);
			}
			this.explosionProcessors = new List<IExplosionProcessor>();
			int i = 0;
			// Each configured processor entry is read as an armor-reducing type and turned into a
			// processor that the explosion applies to every unit it hits.
			int count = stats.explosionProcessors.length;
			while (i < count){
				ExplosionProcessorType processorType = (ExplosionProcessorType) stats.explosionProcessors.__get(i++);
				ExplosionProcessorType_ArmorReducing armorReducing = processorType as ExplosionProcessorType_ArmorReducing;
				this.explosionProcessors.Add(new ArmorReducingExplosionProcessor(armorReducing.percent, armorReducing.duration));
			}
		}
		public virtual TemporaryEffectInstance createEffect(int type){
			switch (type){
				case 0:
				{
					return new StunEffectInstance(this.stun);
				}
				case 1:
				{
					return new TemporaryEffectContainerInstance(new global::haxe.root.Array(new object[]{new ObjectFxTemporaryEffectInstance(this.id, EffectState.Freeze, State.instance.eventHandler), new StunEffectInstance(this.stun)}));
				}
				default:
				{
					throw new Exception("Not implemented");
				}
			}
		}
		/// <summary>
		/// Only temporary effects act here: type 0 pushes the stun end to now plus duration, and
		/// type 1 goes through a TemporaryEffects created on first use and bound to this mine and
		/// the scheduler.
		/// </summary>
		public virtual void applyEffect(Effect effect){
			if (this.triggered){
				return;
			}
			{
				int index = effect._hx_index;
				switch (index){
					case 1:
					{
						Effect_Temporary temporary = effect as Effect_Temporary;
						int type = temporary.effect;
						var duration = temporary.duration;
						switch (type){
							case 0:
							{
								this.stun.add(State.instance.time + duration);
								break;
							}
							case 1:
							{
								if (this.effects == null){
									this.effects = new TemporaryEffects(this, State.instance.scheduler);
								}
								this.effects.addEffect(1, duration);
								break;
							}
							default:
							{
								break;
							}
						}
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}
		public virtual void removeEffect(Effect effect){
			
		}
		public override void update(){
			if (((this.triggered || (this.stun.endTime > State.instance.time)) || (this.nextScan > State.instance.time))){
				return;
			}
			// Adding the period to the old scan time rather than to now keeps the mine's staggered
			// phase.
			this.nextScan += this.def.period;
			int triggerRangeSq = this.def.rangeMaxSq;
			// The callback returns -1 for a unit within range and the range otherwise; the mine
			// triggers only when the query result is not positive.
			if (State.instance.attackers.query(this.posX, this.posY, triggerRangeSq, delegate(Unit self){
				int dx = posX - self.posX;
				int dy = posY - self.posY;
				if (dx * dx + dy * dy <= triggerRangeSq){
					return -1;
				}
				return triggerRangeSq;
			}, null) > 0){
				return;
			}
			this.trigger();
		}
		public virtual void trigger(){
			if (this.triggered){
				return;
			}
			// Set before the delayed blast is scheduled, so update and tryTrigger stop acting
			// during shotDelay.
			this.triggered = true;
			if (State.instance.eventHandler != null){
				State.instance.eventHandler.ObjectTarget(this.id, -1);
			}
			State.instance.scheduler.addTimeout(State.instance.time + this.def.shotDelay, delegate(){
				int explodeRangeSq = this.def.damageRangeSq;
				State.instance.attackers.query(this.posX, this.posY, explodeRangeSq, delegate(Unit self){
					int dx = posX - self.posX;
					int dy = posY - self.posY;
					// A unit strictly inside the radius gets the processors first, then damage
					// reduced by mine armour; e.g. damage 200 with mineArmour 25 deals 150.
					if ((dx * dx + dy * dy) < explodeRangeSq){
						int i = 0;
						List<IExplosionProcessor> processors = this.explosionProcessors;
						while (i < processors.Count){
							processors[i++].apply(self);
						}
						self.takeDamage(((int)(stats.damage * ((100 - self.stats.mineArmour) / 100.0)))
						, 0, null);
					}
					return explodeRangeSq;
				}, null);
				if (State.instance.eventHandler != null){
					State.instance.eventHandler.ObjectDestroy(this.id);
				}
			});
		}
		public virtual void tryTrigger(){
			if (this.triggered || (State.instance.time < this.nextTriggerTime)){
				return;
			}
			this.nextTriggerTime = State.instance.time + State.instance.defs.mineTriggerInterval;
			State.instance.random = (State.instance.random * 9301 + 49297 & 134217727) % 233280;
			// The roll runs from 0 to 99; with destructionResistance 30, rolls 0 to 29 leave the
			// mine in place, and the throttle interval has already advanced.
			if ((State.instance.random * 100 / 233280) < this.stats.destructionResistance){
				return;
			}
			this.trigger();
		}
	}
}
