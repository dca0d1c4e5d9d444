/*
 * Marks the ground under a map object as occupied when it is built. The shared MapObject setup
 * runs first, then the rectangle from minX,minY to maxX,maxY is marked as occupied in the battle's
 * global occupancy grid.
 */
namespace evtedor.battle.entities;
using haxe.lang;
public  class Obstacle : global::evtedor.battle.entities.MapObject {
	/// <summary>
	/// The EmptyObject constructor runs no setup, so it marks no occupancy.
	/// </summary>
	public     Obstacle(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
		}
	}
	#line default
	public     Obstacle(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState state, int id) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
			global::evtedor.battle.entities.Obstacle.__hx_ctor_evtedor_battle_entities_Obstacle(this, def, state, id);
		}
		#line default
	}
	#line default
	
	protected static     new void __hx_ctor_evtedor_battle_entities_Obstacle(global::evtedor.battle.entities.Obstacle self, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState state, int id){
		unchecked {
			global::evtedor.battle.entities.MapObject.__hx_ctor_evtedor_battle_entities_MapObject(self, def, state, id);
			// This stays after the base constructor call, so the bounds it reads come from the
			// object once MapObject setup has finished.
			global::evtedor.battle.State.instance.occupancy.occupyRect(self.minX, self.minY, self.maxX, self.maxY);
		}
		#line default
	}
	#line default
	
} // end class Obstacle
