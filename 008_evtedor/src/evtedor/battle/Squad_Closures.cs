/*
 * Function objects that drive a squad's staged entry into battle, its random-delay drops and its
 * search for the nearest targets, each keeping the values it captured in public fields. The main
 * deploy step builds one unit. It either walks that unit in and finishes it in a later arrival
 * callback, or places it at the border point at once. It then spawns any extra units the new unit
 * carries before scheduling the next step on State.instance.scheduler. One-element arrays such as
 * unitDef, deployPt and deployNext are shared between these objects so that later calls see values
 * set earlier. Squad counters such as deployedCount and deployedDone are the state they share.
 */
using System;
namespace evtedor.battle
{
	using evtedor.battle.effects;
	/// <summary>
	/// Applies one on-drop effect entry to the captured unit; Squad_deploy_248__Fun maps it over
	/// squadStats.onDropAppliedEffects once a walked-in unit has arrived.
	/// </summary>
	public class Squad_deploy_258__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_258__Fun(evtedor.battle.entities.Unit unit) : base(1, 0)
		{
			this.unit = unit;
		}
		
		
		/// <summary>
		/// The entry arrives either as the dynamic argument or, when that is undefined, through the
		/// float slot, and both forms are cast to StackableEffectWithDuration. A hero receives the
		/// effect only when applyToHeroes is set, while non-heroes always receive it. Each
		/// application takes a fresh source id by post-incrementing nextId, so repeated entries
		/// stack as separate sources. The duration is truncated to int.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			evtedor.battle.StackableEffectWithDuration se = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((evtedor.battle.StackableEffectWithDuration) ((object) (__fn_float1) ) )) : ((evtedor.battle.StackableEffectWithDuration) (__fn_dyn1) ) );
			if (( ! ( this.unit.def.isHero && ( ! ( se.applyToHeroes ) ) ) ))
			{
				this.unit.applyEffect(Effect.Stackable(se.effect, evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++, ( (int) (se.duration) )));
			}
			
			return null;
		}
		
		
		public evtedor.battle.entities.Unit unit;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.effects;
	/// <summary>
	/// Arrival callback for a self-deployed unit, scheduled by Squad_deploy_216__Fun to run once
	/// the walk-in delay has passed.
	/// </summary>
	public class Squad_deploy_248__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_248__Fun(evtedor.battle.entities.Unit newUnit, Vec2 borderPt, Squad _gthis) : base(0, 0)
		{
			this.newUnit = newUnit;
			this.borderPt = borderPt;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// A unit that retreated during the walk is left untouched. Otherwise the unit is placed at
		/// the border point and either ordered toward that point or handed to the squad's flare.
		/// deployedDone is raised before tryRemoveDeploymentMark so that the mark check counts this
		/// unit. On-drop effects are applied last, once the unit is on the field.
		/// </summary>
		public override object __hx_invoke0_o()
		{
			if (object.ReferenceEquals(this.newUnit.state, evtedor.battle.entities.UnitState.RETREATED))
			{
				return null;
			}
			
			this.newUnit.deployAt(this.borderPt);
			if (( this._gthis.flare == null ))
			{
				this.newUnit.orderTargetPos(this.borderPt.x, this.borderPt.y, 1);
			}
			else
			{
				this._gthis.flare.addUnit(this.newUnit);
			}
			
			++this._gthis.deployedDone;
			this._gthis.tryRemoveDeploymentMark();
			 global::evtedor.battle.entities.Unit new_unit1 = this.newUnit;
			this._gthis.squadStats.onDropAppliedEffects.map(new global::evtedor.battle.Squad_deploy_258__Fun(new_unit1));
			return null;
		}
		
		
		/// <summary>
		/// The unit created by the deploy step, captured so its arrival can be completed later.
		/// </summary>
		public evtedor.battle.entities.Unit newUnit;
		
		public Vec2 borderPt;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.effects;
	/// <summary>
	/// On-drop effect application for units that Squad_deploy_216__Fun places at the border
	/// immediately, without a walk-in.
	/// </summary>
	public class Squad_deploy_269__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_269__Fun(evtedor.battle.entities.Unit unit1) : base(1, 0)
		{
			this.unit1 = unit1;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			evtedor.battle.StackableEffectWithDuration se1 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((evtedor.battle.StackableEffectWithDuration) ((object) (__fn_float1) ) )) : ((evtedor.battle.StackableEffectWithDuration) (__fn_dyn1) ) );
			// Only the case of a hero unit with an effect whose applyToHeroes is false is skipped;
			// each applied effect gets its own source id from nextId.
			if (( ! ( this.unit1.def.isHero && ( ! ( se1.applyToHeroes ) ) ) ))
			{
				this.unit1.applyEffect(Effect.Stackable(se1.effect, evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++, ( (int) (se1.duration) )));
			}
			
			return null;
		}
		
		
		public evtedor.battle.entities.Unit unit1;
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Continuation run after a unit, and any extra units it spawns, have been handled; it decides
	/// whether another deploy step is scheduled.
	/// </summary>
	public class Squad_deploy_273__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_273__Fun(UnitDef[] unitDef, haxe.lang.Function[] deployNext, Squad _gthis) : base(0, 0)
		{
			this.unitDef = unitDef;
			this.deployNext = deployNext;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// The caller has already incremented deployedCount, so this check includes the unit just
		/// placed. The wait is cellSize*4*1000/speed in integer arithmetic, taken from unitDef[0],
		/// which holds the def of the unit placed last. For example, cellSize 10 and speed 200 add
		/// 200 to State.instance.time. deployNext is read through its array when this runs, so the
		/// function stored there after construction is the one scheduled. The timer is kept on the
		/// squad and reset to null once deployedCount reaches totalCount.
		/// </summary>
		public override object __hx_invoke0_o()
		{
			if (( this._gthis.deployedCount < this._gthis.totalCount ))
			{
				 global::evtedor.battle._Scheduler.TimeoutEvent new_deployTimer = State.instance.scheduler.addTimeout(State.instance.time + ( ( this.unitDef[0].cellSize * 4 ) * 1000 ) / this.unitDef[0].speed, this.deployNext[0]);
				this._gthis.deployTimer = new_deployTimer;
			}
			else
			{
				this._gthis.deployTimer = null;
			}
			
			return null;
		}
		
		
		public UnitDef[] unitDef;
		
		public haxe.lang.Function[] deployNext;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.effects;
	/// <summary>
	/// On-drop effect application for extra spawned units, created by Squad_deploy_294__Fun when
	/// each one arrives.
	/// </summary>
	public class Squad_deploy_304__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_304__Fun(evtedor.battle.entities.Unit unit2) : base(1, 0)
		{
			this.unit2 = unit2;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Heroes are skipped unless applyToHeroes is set, and each application stacks under a
			// new source id with its duration truncated to int.
			evtedor.battle.StackableEffectWithDuration se2 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((evtedor.battle.StackableEffectWithDuration) ((object) (__fn_float1) ) )) : ((evtedor.battle.StackableEffectWithDuration) (__fn_dyn1) ) );
			if (( ! ( this.unit2.def.isHero && ( ! ( se2.applyToHeroes ) ) ) ))
			{
				this.unit2.applyEffect(Effect.Stackable(se2.effect, evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++, ( (int) (se2.duration) )));
			}
			
			return null;
		}
		
		
		public evtedor.battle.entities.Unit unit2;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.effects;
	/// <summary>
	/// Arrival callback for one extra unit spawned by another unit, scheduled by
	/// Squad_deploy_285__Fun after the walk delay.
	/// </summary>
	public class Squad_deploy_294__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_294__Fun(Vec2 spawnOffset, evtedor.battle.entities.Unit newExtraUnit, Vec2 borderPt, Squad _gthis) : base(0, 0)
		{
			this.spawnOffset = spawnOffset;
			this.newExtraUnit = newExtraUnit;
			this.borderPt = borderPt;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// The same point, the border point shifted by spawnOffset, is used for both placement and
		/// the move order, so each extra unit lands at its own offset around the border point.
		/// Retreated units return before any counter changes. Extra units also raise deployedDone
		/// here, before tryRemoveDeploymentMark, and then receive the on-drop effects.
		/// </summary>
		public override object __hx_invoke0_o()
		{
			if (object.ReferenceEquals(this.newExtraUnit.state, evtedor.battle.entities.UnitState.RETREATED))
			{
				return null;
			}
			
			this.newExtraUnit.deployAt(new Vec2(this.borderPt.x + this.spawnOffset.x, this.borderPt.y + this.spawnOffset.y));
			if (( this._gthis.flare == null ))
			{
				this.newExtraUnit.orderTargetPos(this.borderPt.x + this.spawnOffset.x, this.borderPt.y + this.spawnOffset.y, 1);
			}
			else
			{
				this._gthis.flare.addUnit(this.newExtraUnit);
			}
			
			++this._gthis.deployedDone;
			this._gthis.tryRemoveDeploymentMark();
			 global::evtedor.battle.entities.Unit new_unit2 = this.newExtraUnit;
			this._gthis.squadStats.onDropAppliedEffects.map(new global::evtedor.battle.Squad_deploy_304__Fun(new_unit2));
			return null;
		}
		
		
		public Vec2 spawnOffset;
		
		public evtedor.battle.entities.Unit newExtraUnit;
		
		public Vec2 borderPt;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Resumes extra-unit spawning at a saved index once the owner's spawn delay has elapsed.
	/// </summary>
	public class Squad_deploy_314__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_314__Fun(haxe.lang.Function[] spawnExtraUnits, int index) : base(0, 0)
		{
			this.spawnExtraUnits = spawnExtraUnits;
			this.index = index;
		}
		
		
		/// <summary>
		/// spawnExtraUnits[0] holds the Squad_deploy_285__Fun instance itself. The index is passed
		/// through the float slot with an undefined dynamic argument, and that function reads it
		/// back as an int.
		/// </summary>
		public override object __hx_invoke0_o()
		{
			this.spawnExtraUnits[0].__hx_invoke1_o(((double) (this.index) ), haxe.lang.Runtime.undefined);
			return null;
		}
		
		
		public haxe.lang.Function[] spawnExtraUnits;
		
		public int index;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.entities;
	/// <summary>
	/// Spawns the extra units carried by a newly deployed unit in batches, one unit per entry of
	/// its spawnCoordsOffsets per batch, working through the ids in extraUnitsInfo.
	/// </summary>
	public class Squad_deploy_285__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_285__Fun(haxe.lang.Function[] spawnExtraUnits, haxe.lang.Function refreshDeployTimer, evtedor.battle.entities.Unit newUnit, global::haxe.root.Array extraUnitsInfo, Vec2[] deployPt, int delay, Vec2 borderPt, Squad _gthis) : base(1, 0)
		{
			this.spawnExtraUnits = spawnExtraUnits;
			this.refreshDeployTimer = refreshDeployTimer;
			this.newUnit = newUnit;
			this.extraUnitsInfo = extraUnitsInfo;
			this.deployPt = deployPt;
			this.delay = delay;
			this.borderPt = borderPt;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Each pass of the loop builds one extra unit from the id at index. Its def comes from
		/// State.instance.defs.units and its stats from squadStats.spawnedUnits. It is created at
		/// deployPt[0] with health -1 and newUnit as the last constructor argument. The unit then
		/// walks to borderPt plus the current offset over delay, and its arrival is scheduled.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			 int index = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : ((int) (global::haxe.lang.Runtime.toInt(__fn_dyn1)) ) );
			int _g = 0;
			 global::haxe.root.Array _g1 = this.newUnit.def.unitsSpawnStats.spawnCoordsOffsets;
			while (( _g < _g1.length ))
			{
				 Vec2 offset = ((Vec2) (_g1.__get(_g)) );
				++_g;
				 string id = global::haxe.lang.Runtime.toString(this.extraUnitsInfo.__get(index));
				 global::evtedor.battle.UnitDef new_def = ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) ((object) (State.instance.defs.units) )).@get(id)) );
				 UnitStats new_unitStats = ((UnitStats) (((global::haxe.ds.StringMap) ((object) (this._gthis.squadStats.spawnedUnits) )).@get(id)) );
				 global::haxe.lang.Function new_ctor = new_def.ctor;
				 object[] new_args = new object[]{((object) (new_def) ), ((object) (this.deployPt[0].x) ), ((object) (this.deployPt[0].y) ), ((object) (this._gthis) ), ((object) (State.instance.nextUnitId++) ), ((object) (new_unitStats) ), ((object) (- 1) ), ((object) (this.newUnit) )};
				 global::evtedor.battle.entities.Unit new_newExtraUnit = ((global::evtedor.battle.entities.Unit) (new_ctor.__hx_invokeDynamic(new_args)) );
				State.instance.attackers.@add(new_newExtraUnit);
				new_newExtraUnit.moveToSubgoal(( this.borderPt.x + offset.x ), ( this.borderPt.y + offset.y ), this.delay, null);
				State.instance.scheduler.addTimeout(State.instance.time + this.delay, new global::evtedor.battle.Squad_deploy_294__Fun(offset, new_newExtraUnit, this.borderPt, this._gthis));
				++this._gthis.extraUnitsCount;
				// index moves to the next id after each spawn; when the ids run out, the batch
				// ends even if offsets remain.
				if (( ( ++index ) >= this.extraUnitsInfo.length ))
				{
					break;
				}
				
			}
			
			// Leftover ids are spawned in a later batch after the owner's spawnDelta, and that
			// timer is kept as the squad's deployTimer. For example, with three offsets and five
			// ids, the call at index 0 spawns ids 0 to 2 and the next call spawns ids 3 and 4,
			// ending at 5. Only then does spawnedUnitsDeployed run, followed by
			// refreshDeployTimer, so the next squad unit waits for all the extra units.
			if (( index < this.extraUnitsInfo.length ))
			{
				 global::evtedor.battle._Scheduler.TimeoutEvent new_deployTimer = State.instance.scheduler.addTimeout(State.instance.time + this.newUnit.stats.spawnDelta, new global::evtedor.battle.Squad_deploy_314__Fun(this.spawnExtraUnits, index));
				this._gthis.deployTimer = new_deployTimer;
			}
			else
			{
				this.newUnit.spawnedUnitsDeployed();
				this.refreshDeployTimer.__hx_invoke0_o();
			}
			
			return null;
		}
		
		
		/// <summary>
		/// One-element array holding this very object, passed on to Squad_deploy_314__Fun so that
		/// spawning can resume at a later batch.
		/// </summary>
		public haxe.lang.Function[] spawnExtraUnits;
		
		/// <summary>
		/// The Squad_deploy_273__Fun built by the main deploy step; it runs only after the last
		/// batch.
		/// </summary>
		public haxe.lang.Function refreshDeployTimer;
		
		public evtedor.battle.entities.Unit newUnit;
		
		public global::haxe.root.Array extraUnitsInfo;
		
		/// <summary>
		/// One-element array shared with the main deploy step; the point it currently holds is
		/// where the extra units are created.
		/// </summary>
		public Vec2[] deployPt;
		
		public int delay;
		
		public Vec2 borderPt;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.entities;
	/// <summary>
	/// Builds and places the next unit of a squad deployment, the hero or a regular unit, and
	/// returns it.
	/// </summary>
	public class Squad_deploy_216__Fun : haxe.lang.Function
	{
		
		public Squad_deploy_216__Fun(UnitDef[] unitDef, evtedor.battle.UnitDef savedUnitDef, Vec2 savedDeployPt, int heroPlace, Vec2[] deployPt, haxe.lang.Function[] deployNext, int delay, Vec2 borderPt, Squad _gthis) : base(0, 0)
		{
			this.unitDef = unitDef;
			this.savedUnitDef = savedUnitDef;
			this.savedDeployPt = savedDeployPt;
			this.heroPlace = heroPlace;
			this.deployPt = deployPt;
			this.deployNext = deployNext;
			this.delay = delay;
			this.borderPt = borderPt;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o()
		{
			// The hero is built at the step whose deployedCount equals heroPlace.
			bool isHeroPlace = ( this._gthis.deployedCount == this.heroPlace );
			 int health = - 1;
			 UnitStats unitStats = null;
			if (isHeroPlace)
			{
				 // The hero takes its def from State.instance.defs.heroes, its saved health and
				 // the hero stats. unitDef[0] is overwritten so that the follow-up timer uses the
				 // hero's cellSize and speed.
				 evtedor.battle.UnitDef new_unitDef = ((evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) ((object) (State.instance.defs.heroes) )).@get(this._gthis.hero.def)) );
				this.unitDef[0] = new_unitDef;
				health = this._gthis.hero.savedHealth;
				unitStats = this._gthis.squadStats.hero;
				// A self-deployed hero starts back from the border point against deployDir, at a
				// distance of speed*delay/1000. For example, deployDir (3,4), speed 100 and delay
				// 2000 give delayDist 200, then dx 600 and dy 800, then length 5, so the start is
				// borderPt minus (120,160). Every step uses integer division.
				if (this._gthis.selfdeployed)
				{
					 int dx = this._gthis.deployDir.x;
					 int dy = this._gthis.deployDir.y;
					 int delayDist = ( ( this.unitDef[0].speed * this.delay ) / 1000 );
					dx *= delayDist;
					dy *= delayDist;
					 Vec2 leng = this._gthis.deployDir;
					 int dl = ( (int) (global::System.Math.Sqrt(( (double) (( leng.x * leng.x ) + ( leng.y * leng.y )) ))) );
					dx = ( dx / dl );
					dy = ( dy / dl );
					this.deployPt[0] = new Vec2(( this.borderPt.x - dx ), ( this.borderPt.y - dy ));
				}
				
			}
			else
			{
				// Regular units restore the def and deploy point saved by the caller, because a
				// hero step may have replaced both in the shared arrays.
				this.unitDef[0] = this.savedUnitDef;
				unitStats = this._gthis.squadStats.unit;
				if (( this._gthis.savedUnitHealthes != null ))
				{
					// The saved healths cover regular units only, so once the hero has been placed
					// the index shifts back by one. For example, heroPlace 0 and deployedCount 3
					// read entry 2. An index past the end of the list leaves health at -1.
					int savedUnitIdx = ( (this._gthis.heroTaken) ? (( this._gthis.deployedCount - 1 )) : (this._gthis.deployedCount) );
					if (( savedUnitIdx <= ( ( this._gthis.savedUnitHealthes.length - 1 ) ) ))
					{
						health = global::haxe.lang.Runtime.toInt(this._gthis.savedUnitHealthes.__get(savedUnitIdx));
					}
					
				}
				
				this.deployPt[0] = this.savedDeployPt;
			}
			
			 global::haxe.lang.Function ctor = this.unitDef[0].ctor;
			 // The id slot is filled after the array is built, consuming
			 // State.instance.nextUnitId. The last slot, which extra units fill with their owner,
			 // stays null here.
			 object[] args = new object[]{((object) (this.unitDef[0]) ), ((object) (this.deployPt[0].x) ), ((object) (this.deployPt[0].y) ), ((object) (this._gthis) ), ((object) (default(object)) ), ((object) (unitStats) ), ((object) (health) ), ((object) (default(object)) )};
			int nextUnitId = State.instance.nextUnitId++;
			args[4] = ( ((object) (nextUnitId) ));
			 global::evtedor.battle.entities.Unit newUnit = ((global::evtedor.battle.entities.Unit) (ctor.__hx_invokeDynamic(args)) );
			State.instance.attackers.@add(newUnit);
			// Self-deployed units walk to the border point over delay and are finished by
			// Squad_deploy_248__Fun. Otherwise the same placement, counter update and effect
			// application happen at once.
			if (this._gthis.selfdeployed)
			{
				newUnit.moveToSubgoal(this.borderPt.x, this.borderPt.y, this.delay, null);
				State.instance.scheduler.addTimeout(State.instance.time + this.delay, new global::evtedor.battle.Squad_deploy_248__Fun(newUnit, this.borderPt, this._gthis));
			}
			else
			{
				newUnit.deployAt(this.borderPt);
				if (( this._gthis.flare == null ))
				{
					newUnit.orderTargetPos(this.borderPt.x, this.borderPt.y, 1);
				}
				else
				{
					this._gthis.flare.addUnit(newUnit);
				}
				
				++this._gthis.deployedDone;
				this._gthis.tryRemoveDeploymentMark();
				 global::evtedor.battle.entities.Unit new_unit3 = newUnit;
				this._gthis.squadStats.onDropAppliedEffects.map(new global::evtedor.battle.Squad_deploy_269__Fun(new_unit3));
			}
			
			// deployedCount rises before the continuation is built or run, so
			// Squad_deploy_273__Fun compares the updated count with totalCount.
			++this._gthis.deployedCount;
			 global::haxe.lang.Function deployNextWithExtra = new global::evtedor.battle.Squad_deploy_273__Fun(this.unitDef, this.deployNext, this._gthis);
			// A unit with spawn stats and a positive spawnTotalCount spawns its extra units first,
			// and the continuation is handed over to run only after the last batch. The
			// spawnExtraUnits array is created before the function it holds so that function can
			// reach itself for later batches.
			if (( ( ( newUnit.def.unitsSpawnStats != null ) && ( newUnit.stats.spawnTotalCount > 0 ) ) ))
			{
				 global::haxe.root.Array extraUnitsInfo = newUnit.getSpawnedUnitsId();
				 haxe.lang.Function[] spawnExtraUnits = new haxe.lang.Function[1];
				spawnExtraUnits[0] = new global::evtedor.battle.Squad_deploy_285__Fun(spawnExtraUnits, deployNextWithExtra, newUnit, extraUnitsInfo, this.deployPt, this.delay, this.borderPt, this._gthis);
				 haxe.lang.Function recursiveSpawnExtraUnits = spawnExtraUnits[0];
				// spawnCount and extraUnitsSpawned are updated before the first batch, which then
				// runs synchronously from index 0.
				newUnit.spawnCount++;
				this._gthis.extraUnitsSpawned();
				recursiveSpawnExtraUnits.__hx_invoke1_o(0, haxe.lang.Runtime.undefined);
			}
			else
			{
				deployNextWithExtra.__hx_invoke0_o();
			}
			
			// Hero skills are applied after the hero is on the field. Each skill def is looked up
			// by its name, and each of its effects is applied to the hero with the power at the
			// same index in powers. heroTaken is then set, which shifts the saved-health index for
			// later regular units.
			if (isHeroPlace)
			{
				if (( this._gthis.hero.skills != null ))
				{
					int _g = 0;
					 int _g1 = this._gthis.hero.skills.length;
					while (( _g < _g1 ))
					{
						 int skillIdx = _g++;
						 HeroSkillState skillState = ((HeroSkillState) (this._gthis.hero.skills.__get(skillIdx)) );
						 global::evtedor.battle.skills.SkillDef heroSkill = ((global::evtedor.battle.skills.SkillDef) (((global::haxe.ds.StringMap) ((object) (State.instance.defs.skills) )).@get(skillState.def)) );
						int _g2 = 0;
						 int _g3 = ((global::System.Array) (heroSkill.effects) ).Length;
						while (( _g2 < _g3 ))
						{
							 int effectIdx = _g2++;
							heroSkill.effects[effectIdx].applySelf(newUnit, global::haxe.lang.Runtime.toInt(skillState.powers.__get(effectIdx)));
						}
						
					}
					
				}
				
				this._gthis.heroTaken = true;
			}
			
			// Only units created with a restored health report it; -1 means no health was
			// restored.
			if (( ( health != - 1 ) && ( State.instance.eventHandler != null ) ))
			{
				State.instance.eventHandler.UnitHealthChange(newUnit.id, newUnit.getRelativeHealth());
			}
			
			return ((object) (newUnit) );
		}
		
		
		/// <summary>
		/// One-element array shared with Squad_deploy_273__Fun; it holds the def of the unit placed
		/// last.
		/// </summary>
		public UnitDef[] unitDef;
		
		public evtedor.battle.UnitDef savedUnitDef;
		
		public Vec2 savedDeployPt;
		
		public int heroPlace;
		
		public Vec2[] deployPt;
		
		public haxe.lang.Function[] deployNext;
		
		public int delay;
		
		public Vec2 borderPt;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.entities;
	/// <summary>
	/// Landing callback for a unit dropped by dropUnit.
	/// </summary>
	public class Squad_dropUnit_378__Fun : haxe.lang.Function
	{
		
		public Squad_dropUnit_378__Fun(evtedor.battle.entities.Unit ownerUnit, evtedor.battle.entities.Unit newUnit, Vec2 deployPt, Squad _gthis) : base(0, 0)
		{
			this.ownerUnit = ownerUnit;
			this.newUnit = newUnit;
			this.deployPt = deployPt;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Only units without an owner count toward deployedDone. During a retreat, the unit is
		/// killed at once by losing all its health. Otherwise, unless the battle is ending, the
		/// unit is ordered to the drop point when the squad has no flare, or when it has an owner
		/// whose squad has no flare or whose reachedFlareId matches that flare's fxId. In every
		/// other case it joins the squad's flare. tryRemoveDeploymentMark runs on every path.
		/// </summary>
		public override object __hx_invoke0_o()
		{
			this.newUnit.deployAt(this.deployPt);
			if (( this.newUnit.ownerUnit == null ))
			{
				++this._gthis.deployedDone;
			}
			
			if (State.instance.retreat)
			{
				this.newUnit.changeHealth(( - this.newUnit.health ));
			}
			else if ( ! (State.instance.atEndBattle()) )
			{
				if ( ( ( this._gthis.flare == null ) || ( ( ( ( this.ownerUnit != null ) && ( ( ( ( ( this.ownerUnit.squad.flare == null ) ) ) || ( ( this.ownerUnit.squad.flare.fxId == ( ( this.ownerUnit.reachedFlareId ) ) ) ) ) ) ) ) ) ) )
				{
					this.newUnit.orderTargetPos(this.deployPt.x, this.deployPt.y, 1);
				}
				else
				{
					this._gthis.flare.addUnit(this.newUnit);
				}
				
			}
			
			this._gthis.tryRemoveDeploymentMark();
			return null;
		}
		
		
		public evtedor.battle.entities.Unit ownerUnit;
		
		public evtedor.battle.entities.Unit newUnit;
		
		public Vec2 deployPt;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	/// <summary>
	/// Drops one regular unit of the squad, using unitsDef and the regular unit stats at the
	/// captured position, spread and duration.
	/// </summary>
	public class Squad_drop_415__Fun : haxe.lang.Function
	{
		
		public Squad_drop_415__Fun(int spread, int posY, int posX, int duration, Squad _gthis) : base(0, 0)
		{
			this.spread = spread;
			this.posY = posY;
			this.posX = posX;
			this.duration = duration;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o()
		{
			this._gthis.dropUnit(this.posX, this.posY, this.spread, this.duration, this._gthis.unitsDef, this._gthis.squadStats.unit, null, true);
			return null;
		}
		
		
		public int spread;
		
		public int posY;
		
		public int posX;
		
		public int duration;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.entities;
	/// <summary>
	/// Starts a squad drop: the hero first, if present and alive, then one scheduled drop per
	/// regular unit.
	/// </summary>
	public class Squad_drop_408__Fun : haxe.lang.Function
	{
		
		public Squad_drop_408__Fun(int spread, int posY, int posX, int period, int duration, Squad _gthis) : base(0, 0)
		{
			this.spread = spread;
			this.posY = posY;
			this.posX = posX;
			this.period = period;
			this.duration = duration;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o()
		{
			if (( ( this._gthis.hero != null ) && ( this._gthis.hero.health > 0 ) ))
			{
				 global::evtedor.battle.UnitDef new_heroDef = ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) ((object) (State.instance.defs.heroes) )).@get(this._gthis.hero.def)) );
				this._gthis.dropUnit(this.posX, this.posY, this.spread, this.duration, new_heroDef, this._gthis.squadStats.hero, null, true);
			}
			
			int _g = 0;
			 int _g1 = this._gthis.unitsCount;
			while (( _g < _g1 ))
			{
				++_g;
				// State.instance.random is advanced once per unit by multiply, add, mask and mod
				// 233280, so it lies between 0 and 233279. random*period/233280 scales it to a
				// delay from 0 up to just under period; for example, period 1000 and random 116640
				// give 500. The delays depend only on the starting random value.
				State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) ) & 134217727 ) ) ) % 233280 );
				State.instance.scheduler.addTimeout(State.instance.time + ( (( State.instance.random * ( ( (( int) (this.period) )) ) )) / 233280 ), new global::evtedor.battle.Squad_drop_415__Fun(this.spread, this.posY, this.posX, this.duration, this._gthis));
			}
			
			return null;
		}
		
		
		public int spread;
		
		public int posY;
		
		public int posX;
		
		public int period;
		
		public int duration;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.entities;
	/// <summary>
	/// Reports a retreated unit's id to the event handler, doing nothing when no handler is set.
	/// </summary>
	public class Squad_unitRetreated_490__Fun : haxe.lang.Function
	{
		
		public Squad_unitRetreated_490__Fun(evtedor.battle.entities.Unit unit) : base(0, 0)
		{
			this.unit = unit;
		}
		
		
		public override object __hx_invoke0_o()
		{
			if (( State.instance.eventHandler != null ))
			{
				State.instance.eventHandler.UnitRetreat(this.unit.id);
			}
			
			return null;
		}
		
		
		public evtedor.battle.entities.Unit unit;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.entities;
	/// <summary>
	/// Candidate visitor for building targets. It keeps the four live buildings nearest the squad
	/// leader, sorted by squared distance, in one-element and four-slot arrays shared with the
	/// caller.
	/// </summary>
	public class Squad_getTargets_553__Fun : haxe.lang.Function
	{
		
		public Squad_getTargets_553__Fun(int[] worstClosestRangeSq, int[] found, int[] closestRangeSq, evtedor.battle.entities.IBattleMember[] closest, Squad _gthis) : base(1, 1)
		{
			this.worstClosestRangeSq = worstClosestRangeSq;
			this.found = found;
			this.closestRangeSq = closestRangeSq;
			this.closest = closest;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Objects that are not buildings, and buildings with no health left, are skipped. Every
		/// path returns worstClosestRangeSq[0], which after an insertion equals the squared range
		/// in the fourth slot. A candidate must be strictly nearer than that value to enter.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			 global::evtedor.battle.entities.MapObject mapObject = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((global::evtedor.battle.entities.MapObject) ((object) (__fn_float1) ) )) : ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) ) );
			 global::evtedor.battle.entities.Building building = ( (((object) (mapObject) ) as global::evtedor.battle.entities.Building) );
			if (( ( building == null ) || ( building.health <= 0 ) ))
			{
				return this.worstClosestRangeSq[0];
			}
			
			 int dx = ( this._gthis.leader.posX - building.posX );
			 int dy = ( this._gthis.leader.posY - building.posY );
			 int rangeSq = ( ( dx * dx ) + ( dy * dy ) );
			 int i = 3;
			if (( rangeSq >= this.worstClosestRangeSq[0] ))
			{
				return this.worstClosestRangeSq[0];
			}
			
			// found counts every accepted candidate, so it can exceed four.
			this.found[0]++;
			// Insertion runs from the end: the old slot 3 is dropped and farther entries shift up
			// until the right place is found. For example, ranges 4, 9, 16, 25 and a new 10 give
			// 4, 9, 10, 16, and the threshold becomes 16.
			for (; ( i != 0 ) && ( rangeSq < this.closestRangeSq[i - 1] ); -- i)
			{
				this.closestRangeSq[i] = this.closestRangeSq[i - 1];
				this.closest[i] = this.closest[i - 1];
			}
			
			this.closestRangeSq[i] = rangeSq;
			this.closest[i] = building;
			this.worstClosestRangeSq[0] = this.closestRangeSq[3];
			return this.worstClosestRangeSq[0];
		}
		
		
		public int[] worstClosestRangeSq;
		
		public int[] found;
		
		public int[] closestRangeSq;
		
		public evtedor.battle.entities.IBattleMember[] closest;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}


namespace evtedor.battle
{
	using evtedor.battle.entities;
	/// <summary>
	/// Same four-nearest selection as Squad_getTargets_553__Fun, but for units, with no type or
	/// health check on candidates.
	/// </summary>
	public class Squad_getTargets_577__Fun : haxe.lang.Function
	{
		
		public Squad_getTargets_577__Fun(int[] worstClosestRangeSq, int[] found, int[] closestRangeSq, evtedor.battle.entities.IBattleMember[] closest, Squad _gthis) : base(1, 1)
		{
			this.worstClosestRangeSq = worstClosestRangeSq;
			this.found = found;
			this.closestRangeSq = closestRangeSq;
			this.closest = closest;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// The returned threshold is worstClosestRangeSq[0], updated to the fourth slot's squared
		/// range after each insertion.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			 evtedor.battle.entities.Unit unit = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((evtedor.battle.entities.Unit) ((object) (__fn_float1) ) )) : ((evtedor.battle.entities.Unit) (__fn_dyn1) ) );
			 int dx = ( this._gthis.leader.posX - unit.posX );
			 int dy = ( this._gthis.leader.posY - unit.posY );
			 int rangeSq = ( ( dx * dx ) + ( dy * dy ) );
			 int i = 3;
			if (( rangeSq >= this.worstClosestRangeSq[0] ))
			{
				return this.worstClosestRangeSq[0];
			}
			
			// found counts accepted candidates, including those later pushed out of the four
			// slots.
			this.found[0]++;
			// Nearer candidates shift farther entries up one slot, dropping the old fourth entry.
			for (; ( i != 0 ) && ( rangeSq < this.closestRangeSq[i - 1] ); -- i)
			{
				this.closestRangeSq[i] = this.closestRangeSq[i - 1];
				this.closest[i] = this.closest[i - 1];
			}
			
			this.closestRangeSq[i] = rangeSq;
			this.closest[i] = unit;
			this.worstClosestRangeSq[0] = this.closestRangeSq[3];
			return this.worstClosestRangeSq[0];
		}
		
		
		public int[] worstClosestRangeSq;
		
		public int[] found;
		
		public int[] closestRangeSq;
		
		public evtedor.battle.entities.IBattleMember[] closest;
		
		public global::evtedor.battle.Squad _gthis;
		
	}
}
