/*
 * Sets a flame thrower's target burning while it attacks and clears the burn later. enterAttack
 * runs the base transition first. Depending on the state it leaves, it calls burn(true) on a
 * building target or applyBurn on a unit target, and records that in targetBurn. exitAttack reads
 * and clears that flag, then schedules FlameThrower_exitAttack_29__Fun 3000 time units ahead. That
 * callback reverses the effect only if the target still has health. The remaining overrides expose
 * targetBurn and the two methods to haxe reflection by field hash.
 */
using System;

using haxe.root;

namespace evtedor.battle.entities.units {

	/**
		Flame thrower, sets its target on fire while attacking.
	**/
	public class FlameThrower : Unit {
		public FlameThrower(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public FlameThrower(UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) : base(haxe.lang.EmptyObject.EMPTY) {
			FlameThrower.__hx_ctor_evtedor_battle_entities_units_FlameThrower(this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_units_FlameThrower(FlameThrower __hx_this, UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) {
			unchecked {
				// Set before the base Unit initializer runs, so a new unit starts with no burn to
				// undo.
				__hx_this.targetBurn = false;
				Unit.__hx_ctor_evtedor_battle_entities_Unit(__hx_this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
			}
		}
		
		
		/// <summary>
		/// True only between an attack entry that applied a burn and the exitAttack that follows
		/// it; it keeps exitAttack from scheduling an undo when nothing was applied.
		/// </summary>
		public bool targetBurn;
		
		public override void enterAttack() {
			unchecked {
				base.enterAttack();
				// The state is read after base.enterAttack, so the branch follows whatever state
				// the base transition chose. ATTACK assumes a Building target and ATTACK_UNIT a
				// Unit target.
				if (( this.state == UnitState.ATTACK )) {
					this.targetBurn = true;
					((Building) (this.target) ).burn(true);
				}
				else if (( this.state == UnitState.ATTACK_UNIT )) {
					this.targetBurn = true;
					((Unit) (this.target) ).applyBurn(- 1, 0);
				}
				
			}
		}
		
		
		public override void exitAttack() {
			unchecked {
				base.exitAttack();
				if (this.targetBurn) {
					this.targetBurn = false;
					// The target is copied into a local and handed to the closure, so the delayed
					// undo reaches the member that was burned even if this.target changes within
					// the next 3000 time units.
					IBattleMember tgt = this.target;
					State.instance.scheduler.addTimeout(( State.instance.time + 3000 ), new FlameThrower_exitAttack_29__Fun(tgt));
				}
				
			}
		}
		
		
		/// <summary>
		/// Writes targetBurn when the hash matches it and passes every other field to the base
		/// class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 458272832:
					{
						this.targetBurn = haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 546935174:
					{
						return new haxe.lang.Closure(this, "exitAttack", 546935174);
					}
					
					
					case 926793472:
					{
						return new haxe.lang.Closure(this, "enterAttack", 926793472);
					}
					
					
					case 458272832:
					{
						return this.targetBurn;
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Adds targetBurn ahead of the inherited field names.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("targetBurn");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Delayed undo of one burn, holding the target captured when the attack ended.
	/// </summary>
	public class FlameThrower_exitAttack_29__Fun : haxe.lang.Function {
		public FlameThrower_exitAttack_29__Fun(IBattleMember tgt) : base(0, 0) {
			unchecked {
				this.tgt = tgt;
			}
		}
		
		
		public override object __hx_invoke0_o() {
			unchecked {
				Building building = ( this.tgt as Building );
				if (( building != null )) {
					// A target whose health has reached zero is left as it is; any target that is
					// not a Building is cast straight to Unit.
					if (( building.health > 0 )) {
						building.burn(false);
					}
					
				}
				else {
					Unit unit = ( (Unit) (this.tgt) );
					if (( unit.health > 0 )) {
						unit.unapplyBurn(- 1, 0);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		public IBattleMember tgt;
		
	}
}
