/*
 * Fires a turret's projectile at its current target. doShoot measures the distance from turret to
 * target and turns it into a travel delay using the definition's projectileSpeed. It reports the
 * shot to the battle event handler when one is set, then schedules the hit on the shared battle
 * scheduler. The hit itself runs later in TurretShootProcessorBase_doShoot_60__Fun, which reads
 * turret, afterHitProcessors and afterHitDamaged from this object. The remaining overrides expose
 * those fields and doShoot to haxe.lang runtime reflection.
 */
namespace evtedor.battle.entities.objects;
using System;
using haxe.lang;
public  class TurretShootProcessorBase : global::haxe.lang.HxObject, global::evtedor.battle.entities.objects.ShootProcessor {
	public     TurretShootProcessorBase(global::haxe.lang.EmptyObject empty){
		unchecked {
		}
	}
	#line default
	public     TurretShootProcessorBase(global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors){
		unchecked {
			evtedor.battle.entities.objects.TurretShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_TurretShootProcessorBase(this, turret, afterHitProcessors);
		}
		#line default
	}
	#line default
	
	protected static     new void __hx_ctor_evtedor_battle_entities_objects_TurretShootProcessorBase(global::evtedor.battle.entities.objects.TurretShootProcessorBase self, global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors){
		unchecked {
			// afterHitDamaged starts empty, and each landed hit replaces it with a fresh list.
			self.afterHitDamaged = new global::haxe.root.Array<object>();
			self.turret = turret;
			self.afterHitProcessors = afterHitProcessors;
		}
		#line default
	}
	#line default
	
	public     global::evtedor.battle.entities.objects.Turret turret;
	
	/// <summary>
	/// May be null; the hit callback checks for that before looping.
	/// </summary>
	public     global::haxe.root.Array afterHitProcessors;
	
	/// <summary>
	/// Members damaged by the latest hit, passed to every after-hit processor of that hit.
	/// </summary>
	public     global::haxe.root.Array<object> afterHitDamaged;
	
	public static new object __meta__;
	static TurretShootProcessorBase(){
		unchecked {
			// Holds runtime metadata entries keyed by the same three field hashes used in the
			// reflection switches below.
			global::evtedor.battle.entities.objects.TurretShootProcessorBase.__meta__ = new global::haxe.lang.DynamicObject(new int[]{9342585}, new object[]{((object) (new global::haxe.lang.DynamicObject(new int[]{184084016, 665174872, 1332615230}, new object[]{((object) (new global::haxe.lang.DynamicObject(new int[]{344600366}, new object[1], new int[]{}, new double[]{})) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{344600366}, new object[1], new int[]{}, new double[]{})) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{344600366, 1906991074}, new object[2], new int[]{}, new double[]{})) )}, new int[]{}, new double[]{})) )}, new int[]{}, new double[]{});
		}
		#line default
	}
	#line default
	
	public     virtual   void doShoot(int damage){
		unchecked {
			// The target is captured now, so the scheduled hit damages this object even if
			// turret.target changes before it lands.
			global::evtedor.battle.entities.IBattleMember target = this.turret.target;
			global::evtedor.battle.entities.objects.Turret shooter = this.turret;
			int speed = shooter.def.projectileSpeed;
			// Target coordinates are read by runtime field lookup. The sign of each offset does
			// not matter once it is squared.
			int distX = (shooter.posX - ((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) ));
			int distY = (shooter.posY - ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) ));
			// The distance is truncated to whole units before scaling. An offset of 30,40 gives
			// 50, and speed 250 gives 50 * 1000 / 250 = 200. projectileSpeed must be nonzero, or
			// the integer division throws.
			int dist = ( ( ((int) (global::System.Math.Sqrt(((double) (((distX * distX) + (distY * distY))) ))) ) * 1000 ) / speed );
			// dist is already an int, so delay equals dist; both the event and the timeout use
			// this value.
			int delay = ((int) (global::System.Math.Floor(((double) (dist) ))) );
			// The notification is optional; the scheduling below happens whether or not a handler
			// exists.
			if (( global::evtedor.battle.State.instance.eventHandler != null )) {
				global::evtedor.battle.State.instance.eventHandler.ObjectShotOn(this.turret.id, ((int) (global::haxe.lang.Runtime.getField_f(target, "id", 23515, true)) ), delay);
			}
			// Schedules the hit at the current battle time plus delay. Damage and target are
			// captured in the callback, so later changes on the turret do not alter this shot.
			global::evtedor.battle.State.instance.scheduler.addTimeout((global::evtedor.battle.State.instance.time + delay), ((global::haxe.lang.Function) (new global::evtedor.battle.entities.objects.TurretShootProcessorBase_doShoot_60__Fun(target, damage, this)) ));
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Reflective setter for the three fields; a value of the wrong type fails the cast.
	/// </summary>
	public override   object __hx_setField(string field, int hash, object @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 1332615230:
				{
					this.afterHitDamaged = ((global::haxe.root.Array<object>) (@value) );
					return @value;
				}
				
				
				case 665174872:
				{
					this.afterHitProcessors = ((global::haxe.root.Array) (@value) );
					return @value;
				}
				
				
				case 184084016:
				{
					this.turret = ((global::evtedor.battle.entities.objects.Turret) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// doShoot comes back as a Closure bound to this instance, and fields come back as stored.
	/// </summary>
	public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
		unchecked {
			switch (hash) {
				case 794059348:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("doShoot") ), 794059348);
				}
				
				
				case 1332615230:
				{
					return ((object) (this.afterHitDamaged) );
				}
				
				
				case 665174872:
				{
					return ((object) (this.afterHitProcessors) );
				}
				
				
				case 184084016:
				{
					return ((object) (this.turret) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Only doShoot is dispatched here, with its one argument converted by Runtime.toInt; it
	/// returns null.
	/// </summary>
	public override   object __hx_invokeField(string field, int hash, object[] dynargs){
		unchecked {
			int fieldHash = hash;
			if (( fieldHash == 794059348 )) {
				this.doShoot(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
			}
			else {
				return base.__hx_invokeField(field, hash, dynargs);
			}
			return default(object);
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Lists this class's three fields ahead of the base class fields.
	/// </summary>
	public override   void __hx_getFields(global::haxe.root.Array baseArr){
		unchecked {
			baseArr.push("afterHitDamaged");
			baseArr.push("afterHitProcessors");
			baseArr.push("turret");
			{
				base.__hx_getFields(baseArr);
			}
		}
		#line default
	}
	#line default
	
} // end class TurretShootProcessorBase
