/*
 * Runs a building that finds a target and shoots at it, driven by a four-state machine (INACTIVE,
 * IDLE, ATTACK, ATTACK_WAIT) that `update` advances once per tick against the shared clock
 * `State.instance.time`. `init` builds the Shooter, its stats and a ShootProcessor that carries
 * the sorted after-hit processors; the Shooter then paces the shots. Stacked debuffs for miss
 * chance and attack slow are created on first use and fed back into the shooter, and each change
 * is reported to the optional event handler. Target scans are throttled through `nextScan`, which
 * every state transition resets. The classes after Turret are its callbacks and its state enum.
 */
#pragma warning disable CS0109

using global::System;
using global::System.Runtime.CompilerServices;

namespace evtedor.battle.entities.objects {
	public class Turret : global::evtedor.battle.entities.Building, global::haxe.lang.IHxObject, global::evtedor.battle.entities.ShotResultHandler, global::evtedor.battle.entities.ShotHandler {
		/// <summary>
		/// Builds the object without running the initializer. Every field stays at its language
		/// default until it is set through reflection or by hand.
		/// </summary>
		public Turret(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		/// <summary>
		/// Normal construction: all setup happens in the static initializer below, so subclasses
		/// can chain into it the same way.
		/// </summary>
		public Turret(global::evtedor.battle.MapObjectDef def, ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				global::evtedor.battle.entities.objects.Turret.__hx_ctor_evtedor_battle_entities_objects_Turret(this, def, desc, id);
			}
		}
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_Turret(global::evtedor.battle.entities.objects.Turret __hx_this, global::evtedor.battle.MapObjectDef def, ObjectState desc, int id) {
			// These two are zeroed before the base initializer runs, so whatever the base does
			// during construction sees them as zero.
			__hx_this.hitHealPercent = 0;
			__hx_this.attackDecreaseCount = 0;
			global::evtedor.battle.entities.Building.__hx_ctor_evtedor_battle_entities_Building(__hx_this, def, desc, id);
			__hx_this.state = global::evtedor.battle.entities.objects.TurretState.IDLE;
			// Any starting state other than "idle" pins the turret: `update` returns early for
			// good, and `doTakeDamage` skips the hidden-damage multiplier.
			__hx_this.forceIdle = ( __hx_this.stateId != "idle" );
			__hx_this.target = default(global::evtedor.battle.entities.IBattleMember);
			// Advances the shared battle random value. The mask keeps it non-negative and the
			// modulo keeps it in 0..233279, so every turret that is created draws a different
			// number from the same sequence.
			global::evtedor.battle.State.instance.random = ( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 );
			// Staggers the first scan over [0, targetSearchPeriod) so turrets don't all scan on
			// the same tick. Example: random 0 becomes 49297; with a period of 1000, the offset is
			// 49297*1000/233280 = 211.
			__hx_this.nextScan = ( global::evtedor.battle.State.instance.time + ( ( global::evtedor.battle.State.instance.random * def.targetSearchPeriod ) / 233280 ) );
		}
		
		/// <summary>
		/// Created lazily by `updateIdleInner` or `updateTargetInner`. `validateTarget` uses it
		/// without a null check, which works because ATTACK is only entered right after
		/// `updateIdleInner` has set it.
		/// </summary>
		public global::evtedor.battle.entities.selection.ITargetSelector selector;
		
		/// <summary>
		/// Its `_hx_index` picks the branch in `update`: 0 INACTIVE, 1 IDLE, 2 ATTACK, 3
		/// ATTACK_WAIT.
		/// </summary>
		public global::evtedor.battle.entities.objects.TurretState state;
		
		/// <summary>
		/// Battle time at which the next target scan may happen. While idle it counts in
		/// `targetSearchPeriod` steps, and while attacking in `targetUpdatePeriod` steps.
		/// </summary>
		public int nextScan;
		
		/// <summary>
		/// Null whenever the turret is not in ATTACK. Each transition out of ATTACK clears it and
		/// reports -1 to the event handler.
		/// </summary>
		public global::evtedor.battle.entities.IBattleMember target;
		
		public bool forceIdle;
		
		/// <summary>
		/// Battle time at which ATTACK_WAIT falls back to IDLE. Only meaningful while in
		/// ATTACK_WAIT.
		/// </summary>
		public int attackWaitEnd;
		
		/// <summary>
		/// Never assigned in this class outside reflection. Each entry is started in `enterAttack`,
		/// ticked in `updateAttack` and asked for bonus damage in `getDamageInstance`. Null and
		/// empty both mean no boost.
		/// </summary>
		public global::haxe.root.Array attackBoost;
		
		public global::evtedor.battle.effects.stacked.DamageAttackSlow damageAttackSlow;
		
		public global::evtedor.battle.effects.stacked.DamageMissChance damageMissChance;
		
		/// <summary>
		/// Only ever 0 or 1. It remembers whether the AttackDecrease effect state was last reported
		/// as entered, so enter and leave events fire only on a change.
		/// </summary>
		public int attackDecreaseCount;
		
		/// <summary>
		/// Percent of the damage dealt that `shotDone` heals back. Zero turns the heal off, along
		/// with the HitHeal notifications.
		/// </summary>
		public int hitHealPercent;
		
		public global::evtedor.battle.entities.objects.Shooter shooter;
		
		public global::evtedor.battle.entities.objects.ShooterStats shooterStats;
		
		public global::evtedor.battle.entities.objects.ShootProcessor shootProcessor;
		
		/// <summary>
		/// Hook for subclasses that need their own shooting pipeline. `afterHitProcessors` is null
		/// when the stats define none.
		/// </summary>
		protected virtual global::evtedor.battle.entities.objects.ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors) {
			unchecked {
				return new global::evtedor.battle.entities.objects.TurretShootProcessorBase(this, afterHitProcessors);
			}
		}
		
		
		/// <summary>
		/// The type numbers match the ones `applyEffect` passes to `effects.addEffect`. Type 0 is a
		/// plain stun. Type 1 is a stun plus the Freeze visual state. Anything else, including type
		/// 2, is left to the base class.
		/// </summary>
		public override global::evtedor.battle.effects.TemporaryEffectInstance createEffect(int type) {
			unchecked {
				switch (type) {
					case 0:
					{
						return new global::evtedor.battle.effects.StunEffectInstance(this.stun);
					}
					
					
					case 1:
					{
						// Both parts live in one container, so the Freeze visual and the stun
						// apply and end together on the same stun component.
						return new global::evtedor.battle.effects.TemporaryEffectContainerInstance(new global::haxe.root.Array(new object[]{new global::evtedor.battle.effects.ObjectFxTemporaryEffectInstance(this.id, EffectState.Freeze, global::evtedor.battle.State.instance.eventHandler), new global::evtedor.battle.effects.StunEffectInstance(this.stun)}));
					}
					
					
					default:
					{
						return base.createEffect(type);
					}
					
				}
				
			}
		}
		
		
		public override void init() {
			unchecked {
				// Must run first: the base fills `stats`, `def` and `level`, and everything below
				// reads them.
				base.init();
				// The burst length comes from the level definition looked up by the current level,
				// while the other timings come from the already-resolved stats.
				this.shooterStats = new global::evtedor.battle.entities.objects.ShooterStats(this.stats.shotDelay, this.stats.period, ( (global::evtedor.battle.MapObjectLevelDef) (((global::haxe.ds.IntMap) (this.def.levels) ).@get(this.level)) ).burstLength, this.stats.burstReload);
				this.shooter = new global::evtedor.battle.entities.objects.Shooter(this.shooterStats, this);
				// Reports the boosted look only when at least one boost is present and a handler
				// exists. Battles without a handler skip every notification.
				if (( ( ( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ) && ( this.attackBoost != default(global::haxe.root.Array) ) ) && ( this.attackBoost.length > 0 ) )) {
					global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, EffectState.AttackIncrease);
				}
				
				global::haxe.root.Array typedProcessors = default(global::haxe.root.Array);
				global::haxe.root.Array f = this.stats.afterHitProcessors;
				// The comparator holds no state, so one instance is cached in a static field and
				// reused by every turret.
				global::evtedor.battle.entities.objects.Turret_init_186__Fun h = global::evtedor.battle.entities.objects.Turret_init_186__Fun.__hx_current;
				if (( h == default(global::evtedor.battle.entities.objects.Turret_init_186__Fun) )) {
					h = new global::evtedor.battle.entities.objects.Turret_init_186__Fun();
					global::evtedor.battle.entities.objects.Turret_init_186__Fun.__hx_current = h;
				}
				
				// Sorts `stats.afterHitProcessors` in place, so whoever else holds that array sees
				// the new order too. The processors below are built in the sorted order.
				global::haxe.ds.ArraySort.sort(f, h);
				// When the list is empty, `typedProcessors` stays null, and `createShootProcessor`
				// receives null rather than an empty array.
				if (( this.stats.afterHitProcessors.length > 0 )) {
					typedProcessors = new global::haxe.root.Array();
					{
						int index = 0;
						int count = this.stats.afterHitProcessors.length;
						while (( index < count )) {
							int i = index++;
							global::evtedor.battle.entities.objects.AfterHitProcessorType processorDef = ((global::evtedor.battle.entities.objects.AfterHitProcessorType) (this.stats.afterHitProcessors.__get(i)) );
							// Variant index 0 is explosion (range squared and percent), 1 is
							// freeze (duration and stats), 2 is stun (chance and duration). Any
							// other index adds nothing.
							switch (processorDef._hx_index) {
								case 0:
								{
									typedProcessors.push(new global::evtedor.battle.entities.objects.afterHitProcessors.ExplosionBulletHitProcessor(( (global::evtedor.battle.entities.objects.AfterHitProcessorType_ExplosionBullet) (processorDef) ).rangeSq, ( (global::evtedor.battle.entities.objects.AfterHitProcessorType_ExplosionBullet) (processorDef) ).percent));
									break;
								}
								
								
								case 1:
								{
									typedProcessors.push(new global::evtedor.battle.entities.objects.afterHitProcessors.FreezeBulletHitProcessor(( (global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet) (processorDef) ).duration, ( (global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet) (processorDef) ).stats));
									break;
								}
								
								
								case 2:
								{
									typedProcessors.push(new global::evtedor.battle.entities.objects.afterHitProcessors.StunBulletHitProcessr(( (global::evtedor.battle.entities.objects.AfterHitProcessorType_StunBullet) (processorDef) ).chance, ( (global::evtedor.battle.entities.objects.AfterHitProcessorType_StunBullet) (processorDef) ).duration));
									// The stun-bullet variant also marks the turret visually once
									// at setup, unlike the other processors.
									if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
										global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, EffectState.ActionStunBullet);
									}
									
									break;
								}
								
								default:break;
							}
							
						}
						
					}
					
				}
				
				this.shootProcessor = this.createShootProcessor(typedProcessors);
			}
		}
		
		
		public override void update() {
			unchecked {
				// The base update runs first so its own state is current before the stun and
				// turret logic read it.
				base.update();
				global::evtedor.battle.components.Stun turretStun = this.stun;
				// Ends an expired stun once. `endTime` 0 means no stun is active, so resetting it
				// stops `leaveStun` from firing again on later ticks.
				if (( ( turretStun.endTime <= global::evtedor.battle.State.instance.time ) && ( turretStun.target != null ) )) {
					if (( turretStun.endTime != 0 )) {
						turretStun.endTime = 0;
						turretStun.target.leaveStun();
					}
					
				}
				
				// A pinned, dead or still-stunned turret skips everything below, so its debuff
				// timers and state logic pause as well.
				if (( ( this.forceIdle || ( this.health <= 0 ) ) || ( this.stun.endTime > global::evtedor.battle.State.instance.time ) )) {
					return;
				}
				
				// `update` returns true when the stacked slow changed (for example, an entry
				// expired), and only then are shot speed and the effect-state flag recomputed.
				if (( ( this.damageAttackSlow != default(global::evtedor.battle.effects.stacked.DamageAttackSlow) ) && this.damageAttackSlow.update(global::evtedor.battle.State.instance.time) )) {
					this.recalculateShotSpeedup();
					this.recalculateAttackDecrease();
				}
				
				if (( ( this.damageMissChance != default(global::evtedor.battle.effects.stacked.DamageMissChance) ) && this.damageMissChance.update(global::evtedor.battle.State.instance.time) )) {
					this.recalculateMissChance();
				}
				
				switch (this.state._hx_index) {
					case 0:
					{
						// INACTIVE: set by `deactivate`. Nothing happens until some other code
						// changes `state`.
						return;
					}
					
					
					case 1:
					{
						this.updateIdle();
						break;
					}
					
					
					case 2:
					{
						this.updateAttack();
						break;
					}
					
					
					case 3:
					{
						this.updateAttackWait();
						break;
					}
					
					default:break;
				}
				
			}
		}
		
		
		/// <summary>
		/// Also used by `deactivate` and `enterStun` to drop the target. Setting `nextScan` to now
		/// means the next IDLE tick scans right away instead of waiting a full period.
		/// </summary>
		public virtual void enterIdle() {
			unchecked {
				this.state = global::evtedor.battle.entities.objects.TurretState.IDLE;
				if (( this.target != default(global::evtedor.battle.entities.IBattleMember) )) {
					if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
						global::evtedor.battle.State.instance.eventHandler.ObjectTarget(this.id, -1);
					}
					
					this.target = default(global::evtedor.battle.entities.IBattleMember);
				}
				
				// Called even when there was no target, so subclasses see every transition into
				// IDLE.
				this.onTargetUpdated();
				this.nextScan = global::evtedor.battle.State.instance.time;
			}
		}
		
		
		/// <summary>
		/// Empty extension point, called after `target` changes or is cleared.
		/// </summary>
		public virtual void onTargetUpdated() {
			unchecked {
				{ }
			}
		}
		
		
		public virtual void updateIdle() {
			unchecked {
				// Throttle: at most one scan per `targetSearchPeriod`. The deadline is moved
				// forward before scanning, so a failed scan still waits a full period.
				if (( this.nextScan > global::evtedor.battle.State.instance.time )) {
					return;
				}
				
				this.nextScan = ( global::evtedor.battle.State.instance.time + this.def.targetSearchPeriod );
				this.updateIdleInner();
			}
		}
		
		
		public virtual void updateIdleInner() {
			unchecked {
				// Same lazy construction as in `updateTargetInner`: the selector is built from the
				// turret's definition and its squared min/max range.
				if (( this.selector == default(global::evtedor.battle.entities.selection.ITargetSelector) )) {
					this.selector = new global::evtedor.battle.entities.selection.UnitSelector(global::evtedor.battle.entities.selection.TargetChooser.createByDef(this, this.def), this.def.rangeMinSq, this.def.rangeMaxSq);
				}
				
				// A null result leaves the turret in its current state. IDLE or ATTACK_WAIT keeps
				// polling on later scans.
				this.target = this.selector.select();
				this.onTargetUpdated();
				if (( ( this.target != default(global::evtedor.battle.entities.IBattleMember) ) && ( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ) )) {
					// The target is only known through its interface here, so its id is read
					// through the dynamic field lookup.
					global::evtedor.battle.State.instance.eventHandler.ObjectTarget(this.id, ((int) (global::haxe.lang.Runtime.getField_f(this.target, "id", 23515, true)) ));
				}
				
				if (( this.target != default(global::evtedor.battle.entities.IBattleMember) )) {
					this.enterAttack();
				}
				
			}
		}
		
		
		public virtual void enterAttack() {
			unchecked {
				this.state = global::evtedor.battle.entities.objects.TurretState.ATTACK;
				// While attacking, `nextScan` switches to the retarget period that `updateTarget`
				// checks after each shot.
				this.nextScan = ( global::evtedor.battle.State.instance.time + this.def.targetUpdatePeriod );
				// Starts the shooter's timing from the current time, so the first shot is paced
				// from the moment of acquisition.
				this.shooter.startAttacking(global::evtedor.battle.State.instance.time);
				if (( this.attackBoost != default(global::haxe.root.Array) )) {
					{
						int index = 0;
						global::haxe.root.Array boosts = this.attackBoost;
						while (( index < boosts.length )) {
							global::evtedor.battle.entities.objects.AttackBoostInstance boost = ((global::evtedor.battle.entities.objects.AttackBoostInstance) (boosts.__get(index)) );
							++index;
							boost.start(global::evtedor.battle.State.instance.time);
						}
						
					}
					
				}
				
				// HitHeal is shown for the whole attack and cleared in `updateAttack` when the
				// target becomes invalid.
				if (( ( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ) && ( this.hitHealPercent > 0 ) )) {
					global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, EffectState.HitHeal);
				}
				
			}
		}
		
		
		/// <summary>
		/// `id` identifies the source of the stack entry, and `freeze` is passed through to the
		/// stacked effect. Recalculation runs only when `apply` returns true.
		/// </summary>
		public virtual void applyDamageAttackSlow(int id, int percent, bool freeze, int duration) {
			unchecked {
				if (( this.damageAttackSlow == default(global::evtedor.battle.effects.stacked.DamageAttackSlow) )) {
					this.damageAttackSlow = new global::evtedor.battle.effects.stacked.DamageAttackSlow();
				}
				
				if (this.damageAttackSlow.apply(global::evtedor.battle.State.instance.time, id, percent, freeze, duration)) {
					// Shot speed is recomputed before the flag so the shooter is already updated
					// when the AttackDecrease event goes out.
					this.recalculateShotSpeedup();
					this.recalculateAttackDecrease();
				}
				
			}
		}
		
		
		public virtual void recalculateShotSpeedup() {
			unchecked {
				// 100 means normal speed. A penalty of 30, for example, hands 70 to the shooter
				// together with the current time.
				int attackSlow = 100;
				if (( this.damageAttackSlow != default(global::evtedor.battle.effects.stacked.DamageAttackSlow) )) {
					attackSlow = ( 100 - this.damageAttackSlow.get_shotSpeedupPenalty() );
				}
				
				this.shooter.changeShotSpeedup(attackSlow, global::evtedor.battle.State.instance.time);
			}
		}
		
		
		public virtual void recalculateAttackDecrease() {
			unchecked {
				int oldAttackDecrease = this.attackDecreaseCount;
				int newAttackDecrease = 0;
				// Any positive penalty counts as one decrease, however large, so the flag tracks
				// only whether a slow is active.
				if (( ( this.damageAttackSlow != default(global::evtedor.battle.effects.stacked.DamageAttackSlow) ) && ( this.damageAttackSlow.get_shotSpeedupPenalty() > 0 ) )) {
					newAttackDecrease = 1;
				}
				
				// Events fire only on the 0→1 and 1→0 edges, so reapplying a slow while one is
				// active sends nothing.
				if (( newAttackDecrease != oldAttackDecrease )) {
					this.attackDecreaseCount = newAttackDecrease;
					if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
						if (( ( oldAttackDecrease == 0 ) && ( newAttackDecrease > 0 ) )) {
							global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, EffectState.AttackDecrease);
						}
						else if (( ( oldAttackDecrease > 0 ) && ( newAttackDecrease == 0 ) )) {
							global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, EffectState.AttackDecrease);
						}
						
					}
					
				}
				
			}
		}
		
		
		public override void applyEffect(global::evtedor.battle.effects.Effect effect) {
			unchecked {
				// Dead turrets ignore every effect.
				if (( this.health <= 0 )) {
					return;
				}
				
				switch (effect._hx_index) {
					case 0:
					{
						// Stackable sub-index 0 is miss chance and 1 is attack slow. Indices 2 to
						// 6 are accepted and ignored.
						switch (( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect._hx_index) {
							case 0:
							{
								this.applyDamageMissChance(( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ( (global::evtedor.battle.effects.StackableEffect_MissChance) (( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).chance, ( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
								break;
							}
							
							
							case 1:
							{
								this.applyDamageAttackSlow(( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ( (global::evtedor.battle.effects.StackableEffect_AttackSlow) (( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).percent, ( (global::evtedor.battle.effects.StackableEffect_AttackSlow) (( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).freeze, ( (global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
								break;
							}
							
							
							case 2:
							{
								break;
							}
							
							
							case 3:
							{
								break;
							}
							
							
							case 4:
							{
								break;
							}
							
							
							case 5:
							{
								break;
							}
							
							
							case 6:
							{
								break;
							}
							
							default:break;
						}
						
						break;
					}
					
					
					case 1:
					{
						switch (( (global::evtedor.battle.effects.Effect_Temporary) (effect) ).effect) {
							case 0:
							{
								// Temporary index 0 is a stun. If the turret can't be stunned, the
								// whole call returns early.
								if (!this.canStun()) {
									return;
								}
								
								// The effect container is created on the first temporary effect
								// and bound to the battle scheduler.
								if (( this.effects == default(global::evtedor.battle.effects.TemporaryEffects) )) {
									this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, ((Scheduler) (global::evtedor.battle.State.instance.scheduler) ));
								}
								
								this.effects.addEffect(0, ( (global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
								break;
							}
							
							
							case 1:
							{
								if (!this.canStun()) {
									return;
								}
								
								// Index 1 is left to the base class, but only once the stun check
								// has passed.
								base.applyEffect(effect);
								break;
							}
							
							
							case 2:
							{
								// Index 2 is queued without a `canStun` check. Through
								// `createEffect` it turns into the base class's effect type 2.
								// Indices 3 to 5 are ignored.
								if (( this.effects == default(global::evtedor.battle.effects.TemporaryEffects) )) {
									this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, ((Scheduler) (global::evtedor.battle.State.instance.scheduler) ));
								}
								
								this.effects.addEffect(2, ( (global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
								break;
							}
							
							
							case 3:
							{
								break;
							}
							
							
							case 4:
							{
								break;
							}
							
							
							case 5:
							{
								break;
							}
							
							default:break;
						}
						
						break;
					}
					
					
					default:break;
				}
				
			}
		}
		
		
		/// <summary>
		/// The argument named `percent` is stored as the stack entry's chance, and
		/// `recalculateMissChance` reads it back as `missChance`.
		/// </summary>
		public virtual void applyDamageMissChance(int id, int percent, int duration) {
			unchecked {
				if (( this.damageMissChance == default(global::evtedor.battle.effects.stacked.DamageMissChance) )) {
					this.damageMissChance = new global::evtedor.battle.effects.stacked.DamageMissChance();
				}
				
				if (this.damageMissChance.apply(global::evtedor.battle.State.instance.time, id, percent, duration)) {
					this.recalculateMissChance();
				}
				
			}
		}
		
		
		public virtual void recalculateMissChance() {
			unchecked {
				int newMissChance = 0;
				if (( this.damageMissChance != default(global::evtedor.battle.effects.stacked.DamageMissChance) )) {
					// With no debuff object the chance is 0, which clears any miss chance left on
					// the shooter.
					newMissChance = this.damageMissChance.missChance;
				}
				
				int oldMissChance = this.shooter.missChance;
				this.shooter.missChance = newMissChance;
				if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
					// Uses ≤ 0 and > 0 so only crossings between "no chance" and "some chance"
					// raise events, for example 0→15 enters and 15→0 leaves.
					if (( ( oldMissChance <= 0 ) && ( newMissChance > 0 ) )) {
						global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, EffectState.MissChance);
					}
					else if (( ( oldMissChance > 0 ) && ( newMissChance <= 0 ) )) {
						global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, EffectState.MissChance);
					}
					
				}
				
			}
		}
		
		
		public virtual void updateAttack() {
			unchecked {
				// An invalid target ends the attack: with a positive `attackWaitTime` the turret
				// waits in ATTACK_WAIT, otherwise it goes straight to IDLE.
				if (!this.validateTarget()) {
					if (( ( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ) && ( this.hitHealPercent > 0 ) )) {
						global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, EffectState.HitHeal);
					}
					
					if (( this.def.attackWaitTime > 0 )) {
						this.enterAttackWait();
					}
					else {
						this.enterIdle();
					}
					
					return;
				}
				
				// Boosts are ticked before the shooter, so a boost that changes this tick already
				// counts for any shot fired in the same update.
				if (( this.attackBoost != default(global::haxe.root.Array) )) {
					{
						int index = 0;
						global::haxe.root.Array boosts = this.attackBoost;
						while (( index < boosts.length )) {
							global::evtedor.battle.entities.objects.AttackBoostInstance boost = ((global::evtedor.battle.entities.objects.AttackBoostInstance) (boosts.__get(index)) );
							++index;
							boost.update(global::evtedor.battle.State.instance.time);
						}
						
					}
					
				}
				
				// The Shooter got this turret as its handler in `init`. This is the only place it
				// is ticked, so it advances only while the turret is in ATTACK.
				this.shooter.update(global::evtedor.battle.State.instance.time);
			}
		}
		
		
		/// <summary>
		/// Forwards the start of a burst to the event handler, if one exists.
		/// </summary>
		public virtual void burstStarted() {
			unchecked {
				if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
					global::evtedor.battle.State.instance.eventHandler.ObjectFireStart(this.id);
				}
				
			}
		}
		
		
		public virtual void burstEnded() {
			unchecked {
				if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
					global::evtedor.battle.State.instance.eventHandler.ObjectFireEnd(this.id);
				}
				
			}
		}
		
		
		/// <summary>
		/// Damage is recomputed for every shot, so boosts that start or end mid-burst take effect
		/// on the next shot.
		/// </summary>
		public virtual void shoot() {
			unchecked {
				this.shootProcessor.doShoot(this.getDamageInstance());
			}
		}
		
		
		public virtual void miss() {
			unchecked {
				// `me` is captured by the delayed miss callback below.
				global::evtedor.battle.entities.objects.Turret me = this;
				int bulletSpeed = this.def.projectileSpeed;
				int dx = ( this.posX - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) ) );
				int dy = ( this.posY - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) ) );
				// Flight time in the shared time units: the truncated distance times 1000 divided
				// by projectile speed. Example: dx=300 and dy=400 give 500*1000/250 = 2000 at
				// speed 250. The speed must be non-zero, because integer division by zero throws.
				int dist = ( ( ((int) (global::System.Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) ) * 1000 ) / bulletSpeed );
				int time = ( global::evtedor.battle.State.instance.time + dist );
				if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
					// The miss point is the target's position scaled down by 8, taken at the
					// moment of the shot.
					global::evtedor.battle.Vec2f missPoint = new global::evtedor.battle.Vec2f(( ( ((double) (((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) )) ) ) / 8 ), ( ( ((double) (((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) )) ) ) / 8 ));
					global::evtedor.battle.State.instance.eventHandler.ObjectShotAt(this.id, missPoint, dist);
					// The miss is reported when the projectile would arrive, not when it is fired.
					global::evtedor.battle.State.instance.scheduler.addTimeout(time, new global::evtedor.battle.entities.objects.Turret_miss_440__Fun(missPoint, me));
				}
				else {
					// With no event handler, a shared no-op callback is still scheduled for the
					// same arrival time.
					global::evtedor.battle.effects.SimpleStackableEffectFactory scheduler = global::evtedor.battle.State.instance.scheduler;
					int timeout = time;
					global::evtedor.battle.entities.objects.Turret_miss_444__Fun handler = global::evtedor.battle.entities.objects.Turret_miss_444__Fun.__hx_current;
					if (( handler == default(global::evtedor.battle.entities.objects.Turret_miss_444__Fun) )) {
						handler = new global::evtedor.battle.entities.objects.Turret_miss_444__Fun();
						global::evtedor.battle.entities.objects.Turret_miss_444__Fun.__hx_current = handler;
					}
					
					scheduler.addTimeout(timeout, handler);
				}
				
			}
		}
		
		
		public virtual void afterShot() {
			unchecked {
				// Retargeting after a shot is switched off when `targetUpdatePeriod` is 0 or
				// negative, and it is still throttled by `nextScan`.
				if (( this.def.targetUpdatePeriod > 0 )) {
					this.updateTarget();
				}
				
			}
		}
		
		
		/// <summary>
		/// Clears the target like `enterIdle`, then sets `attackWaitEnd`. Example: at time 5000
		/// with `attackWaitTime` 1500, the wait lasts until 6500.
		/// </summary>
		public virtual void enterAttackWait() {
			unchecked {
				this.state = global::evtedor.battle.entities.objects.TurretState.ATTACK_WAIT;
				if (( this.target != default(global::evtedor.battle.entities.IBattleMember) )) {
					if (( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) )) {
						global::evtedor.battle.State.instance.eventHandler.ObjectTarget(this.id, -1);
					}
					
					this.target = default(global::evtedor.battle.entities.IBattleMember);
				}
				
				this.onTargetUpdated();
				this.nextScan = global::evtedor.battle.State.instance.time;
				this.attackWaitEnd = ( global::evtedor.battle.State.instance.time + this.def.attackWaitTime );
			}
		}
		
		
		public virtual void updateAttackWait() {
			unchecked {
				// Until the wait ends, the turret keeps scanning through `updateIdle`, which can
				// start a new attack. When the deadline passes, `enterIdle` runs, and its
				// immediate `nextScan` makes the next IDLE tick scan at once.
				if (( global::evtedor.battle.State.instance.time >= this.attackWaitEnd )) {
					this.enterIdle();
				}
				else {
					this.updateIdle();
				}
				
			}
		}
		
		
		/// <summary>
		/// Skips the throttle check and scans now, then pushes `nextScan` a full
		/// `targetUpdatePeriod` ahead. Dead turrets do nothing.
		/// </summary>
		public virtual void forceUpdateTarget() {
			unchecked {
				if (( this.health <= 0 )) {
					return;
				}
				
				this.nextScan = ( global::evtedor.battle.State.instance.time + this.def.targetUpdatePeriod );
				this.updateTargetInner();
			}
		}
		
		
		public virtual void updateTarget() {
			unchecked {
				// The throttled counterpart of `forceUpdateTarget`, called through `afterShot`.
				if (( this.nextScan > global::evtedor.battle.State.instance.time )) {
					return;
				}
				
				this.nextScan = ( global::evtedor.battle.State.instance.time + this.def.targetUpdatePeriod );
				this.updateTargetInner();
			}
		}
		
		
		public virtual void updateTargetInner() {
			unchecked {
				if (( this.selector == default(global::evtedor.battle.entities.selection.ITargetSelector) )) {
					this.selector = new global::evtedor.battle.entities.selection.UnitSelector(global::evtedor.battle.entities.selection.TargetChooser.createByDef(this, this.def), this.def.rangeMinSq, this.def.rangeMaxSq);
				}
				
				global::evtedor.battle.entities.IBattleMember newTarget = this.selector.select();
				// Keeps the current target when the selector finds the same one or nothing at all,
				// so a failed rescan never drops a live target. Invalid targets are dropped in
				// `updateAttack` instead.
				if (( ( object.ReferenceEquals(newTarget, this.target) ) || ( newTarget == default(global::evtedor.battle.entities.IBattleMember) ) )) {
					return;
				}
				
				this.target = newTarget;
				this.onTargetUpdated();
				if (( ( this.target != default(global::evtedor.battle.entities.IBattleMember) ) && ( global::evtedor.battle.State.instance.eventHandler != default(global::evtedor.battle.IEventHandler) ) )) {
					global::evtedor.battle.State.instance.eventHandler.ObjectTarget(this.id, ((int) (global::haxe.lang.Runtime.getField_f(this.target, "id", 23515, true)) ));
				}
				
			}
		}
		
		
		public virtual bool validateTarget() {
			unchecked {
				// Needs `selector` to be non-null. `updateAttack` is the only caller here, and
				// ATTACK can only be reached after the selector exists.
				return this.selector.isValid(this.target);
			}
		}
		
		
		public virtual int getDamageInstance() {
			unchecked {
				int dmg = this.stats.damage;
				int finalDmg = dmg;
				if (( this.attackBoost != default(global::haxe.root.Array) )) {
					{
						int index = 0;
						global::haxe.root.Array boosts = this.attackBoost;
						while (( index < boosts.length )) {
							global::evtedor.battle.entities.objects.AttackBoostInstance boost = ((global::evtedor.battle.entities.objects.AttackBoostInstance) (boosts.__get(index)) );
							++index;
							// Each boost is given the base damage, not the running total, so the
							// bonuses add up rather than compound. Example: base 100 with boosts
							// that return 20 and 30 gives 150.
							finalDmg = ( finalDmg + boost.getAddedDamage(dmg) );
						}
						
					}
					
				}
				
				return finalDmg;
			}
		}
		
		
		public virtual void shotDone(int totalAppliedDamage) {
			unchecked {
				// Heals only when damage was applied, the turret is below its maximum health and
				// the heal percent is positive. Example: 200 damage at 15% heals 30, and 7 damage
				// at 15% gives 1.05, truncated to 1.
				if (( ( ( totalAppliedDamage > 0 ) && ( this.health < this.stats.health ) ) && ( this.hitHealPercent > 0 ) )) {
					this.changeHealth(((int) (( ( ((double) (totalAppliedDamage) ) ) * ( ( ((double) (this.hitHealPercent) ) / 100 ) ) )) ), false);
				}
				
			}
		}
		
		
		public override int doTakeDamage(int amount) {
			unchecked {
				// Outside ATTACK (and when not pinned by `forceIdle`), incoming damage is scaled
				// by `hiddenTakenDamageMultiplier`, and the int cast truncates the result.
				if (( ( this.state != global::evtedor.battle.entities.objects.TurretState.ATTACK ) && !this.forceIdle )) {
					amount = ((int) (( amount * this.def.hiddenTakenDamageMultiplier )) );
				}
				
				// Scaled amounts of 0 or less never reach the base class.
				if (( amount > 0 )) {
					base.doTakeDamage(amount);
				}
				
				// Returns the scaled amount, not any value the base call gives back.
				return amount;
			}
		}
		
		
		public override void deactivate() {
			unchecked {
				if (( this.health <= 0 )) {
					return;
				}
				
				// `enterIdle` clears the target first, and only then is the state overwritten.
				// After that, `update` does nothing until the state is changed elsewhere.
				this.enterIdle();
				this.state = global::evtedor.battle.entities.objects.TurretState.INACTIVE;
			}
		}
		
		
		public override void enterStun() {
			unchecked {
				base.enterStun();
				// A stun drops the target, so after `leaveStun` the turret starts over from the
				// IDLE scan.
				this.enterIdle();
			}
		}
		
		
		public override void leaveStun() {
			unchecked {
				base.leaveStun();
				// Hands the current time to the shooter's `resetNextShot` once the stun ends, so
				// shot pacing picks up from the end of the stun.
				this.shooter.resetNextShot(global::evtedor.battle.State.instance.time);
			}
		}
		
		
		/// <summary>
		/// Sets a numeric field by its name hash during reflection. Hashes not listed here go to
		/// the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1844919018:
					{
						this.hitHealPercent = ((int) (value) );
						return value;
					}
					
					
					case 1286136489:
					{
						this.attackDecreaseCount = ((int) (value) );
						return value;
					}
					
					
					case 561794430:
					{
						this.attackWaitEnd = ((int) (value) );
						return value;
					}
					
					
					case 2015077392:
					{
						this.nextScan = ((int) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Sets a field by its name hash for untyped values. The int and bool fields are converted
		/// through the runtime, and unknown hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1126000499:
					{
						this.shootProcessor = ((global::evtedor.battle.entities.objects.ShootProcessor) (value) );
						return value;
					}
					
					
					case 957082227:
					{
						this.shooterStats = ((global::evtedor.battle.entities.objects.ShooterStats) (value) );
						return value;
					}
					
					
					case 1987268620:
					{
						this.shooter = ((global::evtedor.battle.entities.objects.Shooter) (value) );
						return value;
					}
					
					
					case 1844919018:
					{
						this.hitHealPercent = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					
					case 1286136489:
					{
						this.attackDecreaseCount = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					
					case 115855199:
					{
						this.damageMissChance = ((global::evtedor.battle.effects.stacked.DamageMissChance) (value) );
						return value;
					}
					
					
					case 1557569336:
					{
						this.damageAttackSlow = ((global::evtedor.battle.effects.stacked.DamageAttackSlow) (value) );
						return value;
					}
					
					
					case 1588061755:
					{
						this.attackBoost = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 561794430:
					{
						this.attackWaitEnd = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					
					case 1257789087:
					{
						this.forceIdle = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 116192081:
					{
						this.target = ((global::evtedor.battle.entities.IBattleMember) (value) );
						return value;
					}
					
					
					case 2015077392:
					{
						this.nextScan = global::haxe.lang.Runtime.toInt(value);
						return value;
					}
					
					
					case 67859985:
					{
						this.state = ((global::evtedor.battle.entities.objects.TurretState) (value) );
						return value;
					}
					
					
					case 829240095:
					{
						this.selector = ((global::evtedor.battle.entities.selection.ITargetSelector) (value) );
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
		/// Name-hash lookup: method hashes return a closure bound to this turret, field hashes
		/// return the current value, and anything else goes to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1563139537:
					{
						return new global::haxe.lang.Closure(this, "leaveStun", 1563139537);
					}
					
					
					case 1637087858:
					{
						return new global::haxe.lang.Closure(this, "enterStun", 1637087858);
					}
					
					
					case 1006722100:
					{
						return new global::haxe.lang.Closure(this, "deactivate", 1006722100);
					}
					
					
					case 933626753:
					{
						return new global::haxe.lang.Closure(this, "doTakeDamage", 933626753);
					}
					
					
					case 1874917020:
					{
						return new global::haxe.lang.Closure(this, "shotDone", 1874917020);
					}
					
					
					case 161981018:
					{
						return new global::haxe.lang.Closure(this, "getDamageInstance", 161981018);
					}
					
					
					case 1521798279:
					{
						return new global::haxe.lang.Closure(this, "validateTarget", 1521798279);
					}
					
					
					case 853390588:
					{
						return new global::haxe.lang.Closure(this, "updateTargetInner", 853390588);
					}
					
					
					case 112237114:
					{
						return new global::haxe.lang.Closure(this, "updateTarget", 112237114);
					}
					
					
					case 2144357573:
					{
						return new global::haxe.lang.Closure(this, "forceUpdateTarget", 2144357573);
					}
					
					
					case 1392825798:
					{
						return new global::haxe.lang.Closure(this, "updateAttackWait", 1392825798);
					}
					
					
					case 1549059477:
					{
						return new global::haxe.lang.Closure(this, "enterAttackWait", 1549059477);
					}
					
					
					case 1278321974:
					{
						return new global::haxe.lang.Closure(this, "afterShot", 1278321974);
					}
					
					
					case 1214010108:
					{
						return new global::haxe.lang.Closure(this, "miss", 1214010108);
					}
					
					
					case 2082963935:
					{
						return new global::haxe.lang.Closure(this, "shoot", 2082963935);
					}
					
					
					case 276799290:
					{
						return new global::haxe.lang.Closure(this, "burstEnded", 276799290);
					}
					
					
					case 1641189249:
					{
						return new global::haxe.lang.Closure(this, "burstStarted", 1641189249);
					}
					
					
					case 1607705265:
					{
						return new global::haxe.lang.Closure(this, "updateAttack", 1607705265);
					}
					
					
					case 641525571:
					{
						return new global::haxe.lang.Closure(this, "recalculateMissChance", 641525571);
					}
					
					
					case 469527789:
					{
						return new global::haxe.lang.Closure(this, "applyDamageMissChance", 469527789);
					}
					
					
					case 480123551:
					{
						return new global::haxe.lang.Closure(this, "applyEffect", 480123551);
					}
					
					
					case 2042877689:
					{
						return new global::haxe.lang.Closure(this, "recalculateAttackDecrease", 2042877689);
					}
					
					
					case 356569909:
					{
						return new global::haxe.lang.Closure(this, "recalculateShotSpeedup", 356569909);
					}
					
					
					case 1911241926:
					{
						return new global::haxe.lang.Closure(this, "applyDamageAttackSlow", 1911241926);
					}
					
					
					case 926793472:
					{
						return new global::haxe.lang.Closure(this, "enterAttack", 926793472);
					}
					
					
					case 1789305497:
					{
						return new global::haxe.lang.Closure(this, "updateIdleInner", 1789305497);
					}
					
					
					case 2120782269:
					{
						return new global::haxe.lang.Closure(this, "updateIdle", 2120782269);
					}
					
					
					case 1552079435:
					{
						return new global::haxe.lang.Closure(this, "onTargetUpdated", 1552079435);
					}
					
					
					case 1525394508:
					{
						return new global::haxe.lang.Closure(this, "enterIdle", 1525394508);
					}
					
					
					case 117802505:
					{
						return new global::haxe.lang.Closure(this, "update", 117802505);
					}
					
					
					case 1169898256:
					{
						return new global::haxe.lang.Closure(this, "init", 1169898256);
					}
					
					
					case 49846957:
					{
						return new global::haxe.lang.Closure(this, "createEffect", 49846957);
					}
					
					
					case 790242191:
					{
						return new global::haxe.lang.Closure(this, "createShootProcessor", 790242191);
					}
					
					
					case 1126000499:
					{
						return this.shootProcessor;
					}
					
					
					case 957082227:
					{
						return this.shooterStats;
					}
					
					
					case 1987268620:
					{
						return this.shooter;
					}
					
					
					case 1844919018:
					{
						return this.hitHealPercent;
					}
					
					
					case 1286136489:
					{
						return this.attackDecreaseCount;
					}
					
					
					case 115855199:
					{
						return this.damageMissChance;
					}
					
					
					case 1557569336:
					{
						return this.damageAttackSlow;
					}
					
					
					case 1588061755:
					{
						return this.attackBoost;
					}
					
					
					case 561794430:
					{
						return this.attackWaitEnd;
					}
					
					
					case 1257789087:
					{
						return this.forceIdle;
					}
					
					
					case 116192081:
					{
						return this.target;
					}
					
					
					case 2015077392:
					{
						return this.nextScan;
					}
					
					
					case 67859985:
					{
						return this.state;
					}
					
					
					case 829240095:
					{
						return this.selector;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Numeric read path for the four int fields, widened to double.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1844919018:
					{
						return ((double) (this.hitHealPercent) );
					}
					
					
					case 1286136489:
					{
						return ((double) (this.attackDecreaseCount) );
					}
					
					
					case 561794430:
					{
						return ((double) (this.attackWaitEnd) );
					}
					
					
					case 2015077392:
					{
						return ((double) (this.nextScan) );
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Calls a method by its name hash. The methods this class overrides take the runtime's
		/// generic slow call path. Void methods fall through to return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 49846957:
					case 117802505:
					case 480123551:
					case 933626753:
					case 1006722100:
					case 1169898256:
					case 1563139537:
					case 1637087858:
					{
						return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
					}
					
					
					case 1874917020:
					{
						this.shotDone(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					}
					
					
					case 161981018:
					{
						return this.getDamageInstance();
					}
					
					
					case 1521798279:
					{
						return this.validateTarget();
					}
					
					
					case 853390588:
					{
						this.updateTargetInner();
						break;
					}
					
					
					case 112237114:
					{
						this.updateTarget();
						break;
					}
					
					
					case 2144357573:
					{
						this.forceUpdateTarget();
						break;
					}
					
					
					case 1392825798:
					{
						this.updateAttackWait();
						break;
					}
					
					
					case 1549059477:
					{
						this.enterAttackWait();
						break;
					}
					
					
					case 1278321974:
					{
						this.afterShot();
						break;
					}
					
					
					case 1214010108:
					{
						this.miss();
						break;
					}
					
					
					case 2082963935:
					{
						this.shoot();
						break;
					}
					
					
					case 276799290:
					{
						this.burstEnded();
						break;
					}
					
					
					case 1641189249:
					{
						this.burstStarted();
						break;
					}
					
					
					case 1607705265:
					{
						this.updateAttack();
						break;
					}
					
					
					case 641525571:
					{
						this.recalculateMissChance();
						break;
					}
					
					
					case 469527789:
					{
						this.applyDamageMissChance(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					}
					
					
					case 2042877689:
					{
						this.recalculateAttackDecrease();
						break;
					}
					
					
					case 356569909:
					{
						this.recalculateShotSpeedup();
						break;
					}
					
					
					case 1911241926:
					{
						this.applyDamageAttackSlow(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
						break;
					}
					
					
					case 926793472:
					{
						this.enterAttack();
						break;
					}
					
					
					case 1789305497:
					{
						this.updateIdleInner();
						break;
					}
					
					
					case 2120782269:
					{
						this.updateIdle();
						break;
					}
					
					
					case 1552079435:
					{
						this.onTargetUpdated();
						break;
					}
					
					
					case 1525394508:
					{
						this.enterIdle();
						break;
					}
					
					
					case 790242191:
					{
						return this.createShootProcessor(((global::haxe.root.Array) (dynargs[0]) ));
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds this class's field names to the list before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("shootProcessor");
				baseArr.push("shooterStats");
				baseArr.push("shooter");
				baseArr.push("hitHealPercent");
				baseArr.push("attackDecreaseCount");
				baseArr.push("damageMissChance");
				baseArr.push("damageAttackSlow");
				baseArr.push("attackBoost");
				baseArr.push("attackWaitEnd");
				baseArr.push("forceIdle");
				baseArr.push("target");
				baseArr.push("nextScan");
				baseArr.push("state");
				baseArr.push("selector");
				baseArr.push("targetSelector");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
	}
}


namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Sort comparator for the after-hit processor list in `init`. It holds no state, and one
	/// shared instance is kept in `__hx_current`.
	/// </summary>
	public class Turret_init_186__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.battle.entities.objects.Turret_init_186__Fun __hx_current;
		
		public Turret_init_186__Fun() : base(2, 1) {
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			unchecked {
				// An argument passed through the float slot arrives with its dynamic slot
				// undefined, so the value is taken from whichever slot holds it.
				global::evtedor.battle.entities.objects.AfterHitProcessorType a = ( (global::evtedor.battle.entities.objects.AfterHitProcessorType) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1) );
				global::evtedor.battle.entities.objects.AfterHitProcessorType b = ( (global::evtedor.battle.entities.objects.AfterHitProcessorType) (global::haxe.lang.Runtime.undefined == __fn_dyn2 ? ((object) (__fn_float2)) : __fn_dyn2) );
				// Haxe comparator: negative puts a's element first. The arguments are unpacked as
				// a then b, so the sort runs in descending getOrder order.
				return ( ( (double) (global::evtedor.battle.entities.objects.AfterHitProcessorTypes.getOrder(b)) ) - global::evtedor.battle.entities.objects.AfterHitProcessorTypes.getOrder(a) );
			}
		}
		
	}
}


namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Delayed miss report from `miss`: it carries the miss point and the turret and runs when the
	/// shot would land. It is only scheduled when an event handler existed at the time of the shot.
	/// </summary>
	public class Turret_miss_440__Fun : global::haxe.lang.Function {
		
		public global::evtedor.battle.Vec2f missPoint;
		
		public global::evtedor.battle.entities.objects.Turret turret;
		
		public Turret_miss_440__Fun(global::evtedor.battle.Vec2f missPoint, global::evtedor.battle.entities.objects.Turret turret) : base(0, 0) {
			this.missPoint = missPoint;
			this.turret = turret;
		}
		
		
		public override object __hx_invoke0_o() {
			unchecked {
				global::evtedor.battle.State.instance.eventHandler.ObjectMiss(this.turret.id, this.missPoint);
				return default(object);
			}
		}
		
	}
}


namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Placeholder callback scheduled by `miss` when there is no event handler. It does nothing,
	/// and one shared instance is reused.
	/// </summary>
	public class Turret_miss_444__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.battle.entities.objects.Turret_miss_444__Fun __hx_current;
		
		public Turret_miss_444__Fun() : base(0, 0) {
		}
		
		
		public override object __hx_invoke0_o() {
			unchecked {
				return default(object);
			}
		}
		
	}
}


namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Turret states. The constructor indices 0 to 3 are the `_hx_index` values that `update`
	/// switches on, and `__hx_constructs` lists the names in the same order.
	/// </summary>
	public class TurretState : global::haxe.lang.Enum {
		
		protected TurretState(int index) : base(index) {
		}
		
		public static readonly global::evtedor.battle.entities.objects.TurretState INACTIVE = new global::evtedor.battle.entities.objects.TurretState_INACTIVE();
		public static readonly global::evtedor.battle.entities.objects.TurretState IDLE = new global::evtedor.battle.entities.objects.TurretState_IDLE();
		public static readonly global::evtedor.battle.entities.objects.TurretState ATTACK = new global::evtedor.battle.entities.objects.TurretState_ATTACK();
		public static readonly global::evtedor.battle.entities.objects.TurretState ATTACK_WAIT = new global::evtedor.battle.entities.objects.TurretState_ATTACK_WAIT();
		protected static readonly string[] __hx_constructs = new string[] {"INACTIVE", "IDLE", "ATTACK", "ATTACK_WAIT"};
		
		
	}
}


namespace evtedor.battle.entities.objects {
	public sealed class TurretState_INACTIVE : global::evtedor.battle.entities.objects.TurretState {
		
		public TurretState_INACTIVE() : base(0) {
		}
		
		public override string getTag() {
			return "INACTIVE";
		}
		
	}
}


namespace evtedor.battle.entities.objects {
	public sealed class TurretState_IDLE : global::evtedor.battle.entities.objects.TurretState {
		
		public TurretState_IDLE() : base(1) {
		}
		
		public override string getTag() {
			return "IDLE";
		}
		
	}
}


namespace evtedor.battle.entities.objects {
	public sealed class TurretState_ATTACK : global::evtedor.battle.entities.objects.TurretState {
		
		public TurretState_ATTACK() : base(2) {
		}
		
		public override string getTag() {
			return "ATTACK";
		}
		
	}
}


namespace evtedor.battle.entities.objects {
	public sealed class TurretState_ATTACK_WAIT : global::evtedor.battle.entities.objects.TurretState {
		
		public TurretState_ATTACK_WAIT() : base(3) {
		}
		
		public override string getTag() {
			return "ATTACK_WAIT";
		}
		
	}
}
