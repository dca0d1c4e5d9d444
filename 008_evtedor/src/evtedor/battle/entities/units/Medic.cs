/*
 * Makes a medic heal wounded friendly units, and otherwise fall back to the base unit's targeting
 * and shooting. refreshTarget and selectAttackerTarget both scan State.instance.attackers with the
 * same callback. That callback prefers the weakest wounded unit within attack range, then the
 * nearest one, and only then defers to the base selection. makeShotAtUnit turns a shot at a
 * same-side unit into a heal. Once the projectile lands, wounded attackers near the hit point gain
 * health and get applyHeal, and after stats.period those still alive get unapplyHeal. update drops
 * a friendly target as soon as it is back at full health.
 */
using System;
using evtedor.battle;
using evtedor.battle.entities;

using haxe.ds;
using haxe.root;
using haxe.lang;

namespace evtedor.battle.entities.units {

	/**
		Medic unit, heals damaged friendly units and otherwise fights like the base unit.
	**/
	public class Medic : Unit {
		public Medic(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public Medic(UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) : base(haxe.lang.EmptyObject.EMPTY) {
			Medic.__hx_ctor_evtedor_battle_entities_units_Medic(this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_units_Medic(Medic __hx_this, UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) {
			unchecked {
				Unit.__hx_ctor_evtedor_battle_entities_Unit(__hx_this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
			}
		}
		
		
		public override void update() {
			unchecked {
				base.update();
				// Nothing to check without a target or while inactive, idle, retreated or
				// retreating.
				if (( ( ( ( this.target == null ) || ( this.state == UnitState.INACTIVE ) ) || ( this.state == UnitState.IDLE ) ) || ( this.state == UnitState.RETREATED ) ) || this.retreating) {
					return;
				}
				
				IBattleMember t = this.target;
				Unit targetUnit = ( t as Unit );
				// Only a same-side Unit at or above its max health ends the approach; enemy units
				// and buildings keep the base behaviour.
				if (( ( ( targetUnit != null ) && ( targetUnit.get_defender() == this.get_defender() ) ) && ( targetUnit.health >= targetUnit.stats.health ) )) {
					this.enterApproach(null);
					return;
				}
				
			}
		}
		
		
		public override IBattleMember refreshTarget() {
			unchecked {
				Medic _gthis = this;
				UnitDef def = _gthis.def;
				int posX = _gthis.posX;
				int posY = _gthis.posY;
				// One-element arrays act as shared cells: the callback narrows the range, records
				// the best health and stores the pick, and this method reads the pick after query
				// returns.
				Unit[] bestMatch = new Unit[1];
				// -1 means no candidate inside attack range has been found yet.
				int[] searchHealth = new int[]{- 1};
				int[] searchRangeSq = new int[]{def.aggroRangeSq};
				int attackRangeSq = def.rangeMaxSq;
				State.instance.attackers.query(posX, posY, searchRangeSq[0], ((haxe.lang.Function) (new Medic_refreshTarget_20__Fun(searchRangeSq, searchHealth, posY, posX, _gthis, bestMatch, attackRangeSq))), default(haxe.lang.Function));
				Unit best = bestMatch[0];
				// The next scan time moves forward even when no heal target is found and the base
				// search runs.
				_gthis.nextScan = ( State.instance.time + _gthis.def.targetUpdatePeriod );
				if (( best != null )) {
					return best;
				}
				
				// With no wounded friend in reach, the medic targets like any other unit.
				return base.refreshTarget();
			}
		}
		
		
		/// <summary>
		/// Same search as refreshTarget through its own copy of the callback; an empty result falls
		/// back to the base attacker selection.
		/// </summary>
		public override IBattleMember selectAttackerTarget() {
			unchecked {
				Medic _gthis = this;
				UnitDef def = _gthis.def;
				int posX = _gthis.posX;
				int posY = _gthis.posY;
				Unit[] bestMatch = new Unit[1];
				int[] searchHealth = new int[]{- 1};
				int[] searchRangeSq = new int[]{def.aggroRangeSq};
				int attackRangeSq = def.rangeMaxSq;
				State.instance.attackers.query(posX, posY, searchRangeSq[0], ((haxe.lang.Function) (new Medic_selectAttackerTarget_92__Fun(searchRangeSq, searchHealth, posY, posX, _gthis, bestMatch, attackRangeSq))), default(haxe.lang.Function));
				IBattleMember bestTarget = bestMatch[0];
				_gthis.nextScan = ( State.instance.time + _gthis.def.targetUpdatePeriod );
				if (( bestTarget == null )) {
					bestTarget = base.selectAttackerTarget();
				}
				
				return bestTarget;
			}
		}
		
		
		public override void makeShotAtUnit(Unit target) {
			unchecked {
				// A target on the medic's own side gets a heal shot; anything else is an ordinary
				// attack through the base class.
				if (( target.get_defender() == this.get_defender() )) {
					Medic _gthis = this;
					int hitPos_y = 0;
					int hitPos_x = target.posX;
					hitPos_y = target.posY;
					int projectileSpeed = this.def.projectileSpeed;
					int dx = this.posX - hitPos_x;
					int dy = this.posY - hitPos_y;
					// Flight time is distance times 1000 over projectileSpeed, so 400 units at
					// speed 200 gives 2000.
					int bulletTime = ( ( ( (int) (System.Math.Sqrt(( (double) (( ( dx * dx )  + ( dy * dy ) )) ))) )  * 1000 )  / projectileSpeed );
					if (( State.instance.eventHandler != null )) {
						State.instance.eventHandler.UnitShotAt(this.id, new Vec2f(( ( (double) (hitPos_x) )  / 8 ), ( ( (double) (hitPos_y) )  / 8 )), bulletTime);
					}
					
					// The heal amount is read at firing time; the affected list starts empty and
					// is filled only when the projectile lands.
					int heal = this.stats.heal;
					haxe.root.Array<object> affected = new haxe.root.Array<object>();
					State.instance.scheduler.addTimeout(( State.instance.time + bulletTime ), new Medic_makeShotAtUnit_101__Fun(hitPos_y, hitPos_x, heal, _gthis, affected));
				}
				else {
					base.makeShotAtUnit(target);
				}
				
			}
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1400943935:
					{
						return new haxe.lang.Closure(this, "makeShotAtUnit", 1400943935);
					}
					
					
					case 1950860162:
					{
						return new haxe.lang.Closure(this, "selectAttackerTarget", 1950860162);
					}
					
					
					case 86480780:
					{
						return new haxe.lang.Closure(this, "refreshTarget", 86480780);
					}
					
					
					case 117802505:
					{
						return new haxe.lang.Closure(this, "update", 117802505);
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Query callback for heal target selection, sharing its cells with refreshTarget.
	/// </summary>
	public class Medic_refreshTarget_20__Fun : haxe.lang.Function {
		public Medic_refreshTarget_20__Fun(int[] searchRangeSq, int[] searchHealth, int posY, int posX, Unit emmitUnit, Unit[] bestMatch, int attackRangeSq) : base(1, 1) {
			unchecked {
				this.searchRangeSq = searchRangeSq;
				this.searchHealth = searchHealth;
				this.posY = posY;
				this.posX = posX;
				this.emmitUnit = emmitUnit;
				this.bestMatch = bestMatch;
				this.attackRangeSq = attackRangeSq;
			}
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				Unit other = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((Unit) (((object) (__fn_float1) )) ) ) : ( ((Unit) (__fn_dyn1) )) );
				// A unit qualifies only if the medic is a healer whose squad extId is zero or
				// more, and the other unit is not inactive, retreated or retreating, is not the
				// medic itself, is below max health and is below the healConditions threshold for
				// its defId.
				bool valid = false;
				if (( ! (this.emmitUnit.isHealer()) )) {
					valid = false;
				}
				else if (( ( ( other.state == UnitState.INACTIVE ) || ( other.state == UnitState.RETREATED ) ) || other.retreating )) {
					valid = false;
				}
				else if (( ( ( other == this.emmitUnit ) || ( other.health >= other.stats.health ) ) || ( this.emmitUnit.squad.extId < 0 ) )) {
					valid = false;
				}
				else {
					haxe.ds.StringMap hc = this.emmitUnit.def.healConditions;
					string defId = other.def.defId;
					// A defId missing from healConditions uses threshold 1, so any wounded unit of
					// that kind qualifies; a threshold of 0.5 admits only units whose
					// getRelativeHealth is below 0.5.
					object threshold = ( (hc.exists(defId)) ? (hc.get(defId)) : (((object) (1) )) );
					valid = ( ( other.getRelativeHealth() >= haxe.lang.Runtime.toDouble(threshold) )  ? false : true );
				}
				
				if (( ! (valid) )) {
					return ((double) (this.searchRangeSq[0]) );
				}
				
				int dx = this.posX - other.posX;
				int dy = this.posY - other.posY;
				int distSq = ( ( dx * dx )  + ( dy * dy ) );
				// Candidates must be strictly closer than the current search range, which earlier
				// picks may have narrowed.
				if (( distSq >= this.searchRangeSq[0] )) {
					return ((double) (this.searchRangeSq[0]) );
				}
				
				// Once a candidate within attack range is known, searchHealth holds its health and
				// only weaker units replace the pick; before that, every accepted unit replaces
				// it. Example with attackRangeSq 100: a unit at distSq 300 is picked and the range
				// drops to 300. One at 50 with health 40 replaces it, the range becomes 100 and
				// searchHealth 40. One at 80 with health 20 then replaces that.
				if (( this.searchHealth[0] > 0 )) {
					if (( other.health < this.searchHealth[0] )) {
						this.bestMatch[0] = other;
						this.searchHealth[0] = other.health;
					}
					
				}
				else {
					this.bestMatch[0] = other;
					if (( distSq > this.attackRangeSq )) {
						this.searchRangeSq[0] = distSq;
					}
					else {
						this.searchRangeSq[0] = this.attackRangeSq;
						this.searchHealth[0] = other.health;
					}
					
				}
				
				return ((double) (this.searchRangeSq[0]) );
			}
		}
		
		
		public int[] searchRangeSq;
		
		public int[] searchHealth;
		
		public int posY;
		
		public int posX;
		
		public Unit emmitUnit;
		
		public Unit[] bestMatch;
		
		public int attackRangeSq;
		
	}
	
	
	
	
	
	/// <summary>
	/// Same rules as Medic_refreshTarget_20__Fun, used by selectAttackerTarget; a change to the
	/// selection rules has to be made in both.
	/// </summary>
	public class Medic_selectAttackerTarget_92__Fun : haxe.lang.Function {
		public Medic_selectAttackerTarget_92__Fun(int[] searchRangeSq, int[] searchHealth, int posY, int posX, Unit emmitUnit, Unit[] bestMatch, int attackRangeSq) : base(1, 1) {
			unchecked {
				this.searchRangeSq = searchRangeSq;
				this.searchHealth = searchHealth;
				this.posY = posY;
				this.posX = posX;
				this.emmitUnit = emmitUnit;
				this.bestMatch = bestMatch;
				this.attackRangeSq = attackRangeSq;
			}
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				Unit other = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((Unit) (((object) (__fn_float1) )) ) ) : ( ((Unit) (__fn_dyn1) )) );
				bool valid = false;
				if (( ! (this.emmitUnit.isHealer()) )) {
					valid = false;
				}
				else if (( ( ( other.state == UnitState.INACTIVE ) || ( other.state == UnitState.RETREATED ) ) || other.retreating )) {
					valid = false;
				}
				else if (( ( ( other == this.emmitUnit ) || ( other.health >= other.stats.health ) ) || ( this.emmitUnit.squad.extId < 0 ) )) {
					valid = false;
				}
				else {
					haxe.ds.StringMap hc = this.emmitUnit.def.healConditions;
					string defId = other.def.defId;
					object threshold = ( (hc.exists(defId)) ? (hc.get(defId)) : (((object) (1) )) );
					valid = ( ( other.getRelativeHealth() >= haxe.lang.Runtime.toDouble(threshold) )  ? false : true );
				}
				
				if (( ! (valid) )) {
					return ((double) (this.searchRangeSq[0]) );
				}
				
				int dx = this.posX - other.posX;
				int dy = this.posY - other.posY;
				int distSq = ( ( dx * dx )  + ( dy * dy ) );
				if (( distSq >= this.searchRangeSq[0] )) {
					return ((double) (this.searchRangeSq[0]) );
				}
				
				if (( this.searchHealth[0] > 0 )) {
					if (( other.health < this.searchHealth[0] )) {
						this.bestMatch[0] = other;
						this.searchHealth[0] = other.health;
					}
					
				}
				else {
					this.bestMatch[0] = other;
					if (( distSq > this.attackRangeSq )) {
						this.searchRangeSq[0] = distSq;
					}
					else {
						this.searchRangeSq[0] = this.attackRangeSq;
						this.searchHealth[0] = other.health;
					}
					
				}
				
				return ((double) (this.searchRangeSq[0]) );
			}
		}
		
		
		public int[] searchRangeSq;
		
		public int[] searchHealth;
		
		public int posY;
		
		public int posX;
		
		public Unit emmitUnit;
		
		public Unit[] bestMatch;
		
		public int attackRangeSq;
		
	}
	
	
	
	
	
	/// <summary>
	/// Runs when the heal projectile lands. It queries attackers around the hit point and heals
	/// through the inner callback. It then calls applyHeal on each healed unit only after every
	/// health change is done. No undo is scheduled when nobody was healed.
	/// </summary>
	public class Medic_makeShotAtUnit_101__Fun : haxe.lang.Function {
		public Medic_makeShotAtUnit_101__Fun(int hitPos_y, int hitPos_x, int heal, Unit emmitUnit, haxe.root.Array<object> affected) : base(0, 0) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.heal = heal;
				this.emmitUnit = emmitUnit;
				this.affected = affected;
			}
		}
		
		
		public override object __hx_invoke0_o() {
			unchecked {
				int healDistSq = this.emmitUnit.def.healRangeSq;
				// healRangeSq is read from the medic's def at landing time, not when the shot was
				// fired.
				State.instance.attackers.query(this.hitPos_x, this.hitPos_y, healDistSq, ((haxe.lang.Function) (new Medic_makeShotAtUnit_101__Fun_1(this.hitPos_y, this.hitPos_x, healDistSq, this.heal, this.emmitUnit, this.affected))), default(haxe.lang.Function));
				if (( this.affected.length > 0 )) {
					{
						int i = 0;
						while (( i < this.affected.length )) {
							Unit healed = ( (Unit) (this.affected.__get(i)) );
							i++;
							healed.applyHeal();
						}
						
					}
					
					// The same affected array is handed on, so the undo covers exactly the units
					// that got applyHeal.
					State.instance.scheduler.addTimeout(( State.instance.time + this.emmitUnit.stats.period ), new Medic_makeShotAtUnit_101__Fun_0(this.affected));
				}
				
				return default(object);
			}
		}
		
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int heal;
		
		public Unit emmitUnit;
		
		public haxe.root.Array<object> affected;
		
	}
	
	
	
	
	
	/// <summary>
	/// Heal callback that fills the shared affected list.
	/// </summary>
	public class Medic_makeShotAtUnit_101__Fun_1 : haxe.lang.Function {
		public Medic_makeShotAtUnit_101__Fun_1(int hitPos_y, int hitPos_x, int healRangeSq, int heal, Unit emmitUnit, haxe.root.Array<object> affected) : base(1, 1) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.healRangeSq = healRangeSq;
				this.heal = heal;
				this.emmitUnit = emmitUnit;
				this.affected = affected;
			}
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				Unit other = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((Unit) (((object) (__fn_float1) )) ) ) : ( ((Unit) (__fn_dyn1) )) );
				// Nothing is healed when the medic's squad extId is negative; units already at max
				// health are skipped. There is no side or state check beyond this, so any damaged
				// unit in the attackers collection within healRangeSq (inclusive) gains heal and
				// is listed.
				if (( ( this.emmitUnit.squad.extId < 0 ) || ( other.health >= other.stats.health ) )) {
					return ((double) (this.healRangeSq) );
				}
				
				int dx = this.hitPos_x - other.posX;
				int dy = this.hitPos_y - other.posY;
				if (( ( ( dx * dx )  + ( dy * dy ) )  <= this.healRangeSq )) {
					other.changeHealth(this.heal);
					this.affected.push(other);
				}
				
				return ((double) (this.healRangeSq) );
			}
		}
		
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int healRangeSq;
		
		public int heal;
		
		public Unit emmitUnit;
		
		public haxe.root.Array<object> affected;
		
	}
	
	
	
	
	
	public class Medic_makeShotAtUnit_101__Fun_0 : haxe.lang.Function {
		public Medic_makeShotAtUnit_101__Fun_0(haxe.root.Array<object> affected) : base(0, 0) {
			unchecked {
				this.affected = affected;
			}
		}
		
		
		public override object __hx_invoke0_o() {
			unchecked {
				int i = 0;
				while (( i < this.affected.length )) {
					Unit healed = ( (Unit) (this.affected.__get(i)) );
					i++;
					// Units whose health dropped to zero during the period are skipped.
					if (( healed.health > 0 )) {
						healed.unapplyHeal();
					}
					
				}
				
				return default(object);
			}
		}
		
		
		public haxe.root.Array<object> affected;
		
	}
}
