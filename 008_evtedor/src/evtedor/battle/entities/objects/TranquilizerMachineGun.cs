/*
 * Builds on MachineGun by adding a stun to the after-hit processors of its bullets.
 * createShootProcessor is the only change: it appends a StunBulletHitProcessr when the level has a
 * duration, then lets MachineGun build the processor from the extended list.
 */
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// A machine gun whose darts stun every unit they hit for the level's duration.
	/// </summary>
	public class TranquilizerMachineGun : global::evtedor.battle.entities.objects.MachineGun {
		public TranquilizerMachineGun(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TranquilizerMachineGun(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.objects.TranquilizerMachineGun.__hx_ctor_evtedor_battle_entities_objects_TranquilizerMachineGun(this, def, desc, id);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_TranquilizerMachineGun(global::evtedor.battle.entities.objects.TranquilizerMachineGun __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) {
			global::evtedor.battle.entities.objects.MachineGun.__hx_ctor_evtedor_battle_entities_objects_MachineGun(__hx_this, def, desc, id);
		}
		
		
		/// <summary>
		/// The stun runs after the processors the defender's skills gave the gun.
		/// </summary>
		protected override global::evtedor.battle.entities.objects.ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors) {
			// A null list is replaced by a new empty one. A list that is passed in is extended in
			// place, so the caller's array also ends up holding the stun processor.
			global::haxe.root.Array processors = ( (( afterHitProcessors == null )) ? (new global::haxe.root.Array(new object[]{})) : (afterHitProcessors) );
			// With duration 0 or less no stun is added, and the list goes on unchanged.
			if (( this.stats.duration > 0 )) {
				processors.push(new global::evtedor.battle.entities.objects.afterHitProcessors.StunBulletHitProcessr(100, this.stats.duration));
			}
			
			return base.createShootProcessor(processors);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 790242191:
						return new global::haxe.lang.Closure(this, "createShootProcessor", 790242191);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 790242191:
						return this.createShootProcessor(((global::haxe.root.Array) (dynargs[0])));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
}
