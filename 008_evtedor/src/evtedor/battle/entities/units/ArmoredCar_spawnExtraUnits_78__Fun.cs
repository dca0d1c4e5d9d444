/*
 * Drop routine behind ArmoredCar.spawnExtraUnits, called with the index of the next id in
 * spawnUnits. Each call drops at most one unit per spawnCoordsOffsets entry. It then either
 * schedules itself again after stats.spawnDelta to continue from the new index, or ends the wave
 * by scheduling the next prepareSpawnUnits when waves remain and calling exitSpawn.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
    
    public class ArmoredCar_spawnExtraUnits_78__Fun : global::haxe.lang.Function {
    	
    	public ArmoredCar_spawnExtraUnits_78__Fun(global::haxe.root.Array spawnUnits, global::haxe.lang.Function[] spawn, global::evtedor.battle.entities.units.ArmoredCar _gthis) : base(1, 0) {
    		this.spawnUnits = spawnUnits;
    		this.spawn = spawn;
    		this._gthis = _gthis;
    	}
    	
    	
    	public global::haxe.root.Array spawnUnits;
    	
    	public global::haxe.lang.Function[] spawn;
    	
    	public global::evtedor.battle.entities.units.ArmoredCar _gthis;
    	
    	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
    		int index1 = ((int) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : ((global::haxe.lang.Runtime.toInt(__fn_dyn1)))) ) );
    		// The index is held in a one-element array shared with the continuation objects, which
    		// read it when they fire.
    		int[] index1_1 = new int[]{ index1 };
    		// A dead or retreating car ends the phase at once, and units not yet dropped are
    		// abandoned.
    		if (( ( this._gthis.health <= 0 ) || this._gthis.retreating )) {
    			this._gthis.exitSpawn();
    			return null;
    		}
    		
    		// While the car is stunned, the same index is retried after spawnDelta, so no unit is
    		// skipped.
    		if ((this._gthis.stun.endTime > global::evtedor.battle.State.instance.time)) {
    			global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + this._gthis.stats.spawnDelta ), new global::evtedor.battle.entities.units.ArmoredCar_spawnExtraUnits_85__Fun(this.spawn, index1_1));
    			return null;
    		}
    		
    		int _g = 0;
    		global::haxe.root.Array _g1 = this._gthis.def.unitsSpawnStats.spawnCoordsOffsets;
    		while ((_g < _g1.length)) {
    			global::evtedor.battle.Vec2 localOffset = ((global::evtedor.battle.Vec2) (_g1.__get(_g)) );
    			++_g;
    			this._gthis.spawnExtraUnit(global::haxe.lang.Runtime.toString(spawnUnits.__get(index1_1[0])), localOffset);
    			// Example: 5 ids and 2 offsets drop ids 0 and 1, then 2 and 3, then 4, with
    			// spawnDelta between batches.
    			if ((( ++( index1_1[0] ) ) >= spawnUnits.length)) {
    				break;
    			}
    			
    		}
    		
    		if ((index1_1[0] < spawnUnits.length)) {
    			global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + this._gthis.stats.spawnDelta ), new global::evtedor.battle.entities.units.ArmoredCar_spawnExtraUnits_96__Fun(this.spawn, index1_1));
    		}
    		else {
    			if ((this._gthis.spawnCount < this._gthis.stats.spawnTotalCount)) {
    				this._gthis.nextSpawnTime = ( global::evtedor.battle.State.instance.time + this._gthis.stats.spawnCountDown );
    				global::evtedor.battle.State.instance.scheduler.addTimeout(this._gthis.nextSpawnTime, new haxe.lang.Closure(this._gthis, "prepareSpawnUnits", 1440229787));
    			}
    			
    			this._gthis.exitSpawn();
    		}
    		
    		return null;
    	}
    	
    	
    }
    
}
