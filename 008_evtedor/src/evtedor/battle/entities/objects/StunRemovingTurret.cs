/*
 * Turns a turret's shot into a delayed stun removal for a defender. On its first idle update the
 * turret builds a defenders selector around a StunRemovingChooser, and the base turret logic then
 * picks targets through it. Each shot reports the event, then schedules a one-off callback that
 * calls cancelStun on the target once removeStunDelay has passed.
 */
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// A support turret that frees stunned defenders within its range, picking them at random
	/// by their weight. Its shot ends the stun removeStunDelay after it is fired.
	/// </summary>
	public class StunRemovingTurret : global::evtedor.battle.entities.objects.Turret {
		public StunRemovingTurret(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public StunRemovingTurret(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.objects.StunRemovingTurret.__hx_ctor_evtedor_battle_entities_objects_StunRemovingTurret(this, def, desc, id);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_StunRemovingTurret(global::evtedor.battle.entities.objects.StunRemovingTurret __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) {
			global::evtedor.battle.entities.objects.Turret.__hx_ctor_evtedor_battle_entities_objects_Turret(__hx_this, def, desc, id);
		}
		
		
		public override void updateIdleInner() {
			// Built only on the first idle update and reused after that.
			if (( this.selector == null )) {
				// The chooser gets a squared distance 8 beyond rangeMax, while the selector keeps
				// the turret's own squared range limits; with rangeMax 40 the chooser gets 48 * 48
				// = 2304.
				int dist = ( this.def.rangeMax + 8 );
				this.selector = new global::evtedor.battle.entities.selection.DefendersSelector(new global::evtedor.battle.entities.selection.StunRemovingChooser(this, ( dist * dist )), this.def.rangeMinSq, this.def.rangeMaxSq);
			}
			
			base.updateIdleInner();
		}
		
		
		public override void shoot() {
			// The target is read now and held by the callback, so a change of target before the
			// delay runs out does not redirect this shot.
			global::evtedor.battle.entities.IBattleMember target = this.target;
			int delay = this.def.removeStunDelay;
			// The delay is passed with the event; without a handler the shot still takes effect.
			if (( global::evtedor.battle.State.instance.eventHandler != null )) {
				global::evtedor.battle.State.instance.eventHandler.ObjectShotOn(this.id, ((int) (global::haxe.lang.Runtime.getField_f(target, "id", 23515, true)) ), delay);
			}
			
			// With removeStunDelay 0 the timeout falls due at the current battle time.
			global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + delay ), new global::evtedor.battle.entities.objects.StunRemovingTurret_shoot_31__Fun(target));
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1789305497:
						return new global::haxe.lang.Closure(this, "updateIdleInner", 1789305497);
					case 2082963935:
						return new global::haxe.lang.Closure(this, "shoot", 2082963935);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1789305497:
						this.updateIdleInner();
						break;
					case 2082963935:
						this.shoot();
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
	
	/// <summary>
	/// Ends the stun of the chosen defender, if it is still standing and stunned.
	/// </summary>
	public class StunRemovingTurret_shoot_31__Fun : global::haxe.lang.Function {
		public StunRemovingTurret_shoot_31__Fun(global::evtedor.battle.entities.IBattleMember target) : base(0, 0) {
			this.target = target;
		}
		
		
		public override object __hx_invoke0_o() {
			// The target is checked as a Building and as a Unit; one of neither kind is left
			// unchanged, and one whose health has dropped to zero or below in the meantime is
			// skipped.
			global::evtedor.battle.entities.Building building = ( this.target as global::evtedor.battle.entities.Building );
			if (( ( building != null ) && ( building.health > 0 ) )) {
				building.cancelStun();
			}
			
			global::evtedor.battle.entities.Unit unit = ( this.target as global::evtedor.battle.entities.Unit );
			if (( ( unit != null ) && ( unit.health > 0 ) )) {
				unit.cancelStun();
			}
			
			return null;
		}
		
		
		public global::evtedor.battle.entities.IBattleMember target;
		
	}
}
