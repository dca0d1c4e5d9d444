/*
 * Declares the callbacks a viewer implements to follow a battle. These cover creation, targeting,
 * firing, shots, misses, health and effect-state changes for map objects and for units, plus
 * actions, effects and the end of the battle. Map objects and units have separate methods and are
 * addressed by integer ids. An implementer therefore keeps its own records keyed by objId and
 * unitId. The interface itself fixes no order for the calls.
 */
namespace evtedor.battle {
	/// <summary>
	/// What the battle tells its viewer. Positions are in cells, times are battle times, health
	/// is a share of full health.
	/// </summary>
	public interface IEventHandler {
		void ObjectCreate(string def, int objId, int level, string stateId, global::evtedor.battle.Vec2f pos);
		
		void ObjectDestroy(int objId);
		
		void ObjectTarget(int objId, int entityId);
		
		void ObjectAttack(int objId, int unitId);
		
		void ObjectFireStart(int objId);
		
		void ObjectFireEnd(int objId);
		
		/// <summary>
		/// hitDelay comes as an int along with the target id, so the hit lands that long after the
		/// shot is announced rather than at the same moment.
		/// </summary>
		void ObjectShotOn(int objId, int unitId, int hitDelay);
		
		void ObjectShotAt(int objId, global::evtedor.battle.Vec2f pos, int hitDelay);
		
		void ObjectMiss(int objId, global::evtedor.battle.Vec2f pos);
		
		void ObjectHealthChange(int objId, double health);
		
		void ObjectEnterEffectState(int objId, global::evtedor.battle.EffectState state);
		
		void ObjectLeaveEffectState(int objId, global::evtedor.battle.EffectState state);
		
		void UnitCreate(string defId, int unitId, global::evtedor.battle.Vec2f pos, int extSquadId, bool isAttacker);
		
		void UnitDestroy(int unitId);
		
		void UnitRetreat(int unitId);
		
		/// <summary>
		/// Gives the start and end positions, each with its own time, so the whole move is known
		/// when it begins rather than step by step.
		/// </summary>
		void UnitMove(int unitId, global::evtedor.battle.Vec2f start, int startAt, global::evtedor.battle.Vec2f end, int endAt);
		
		void UnitStop(int unitId, global::evtedor.battle.Vec2f at);
		
		void UnitTargetUnit(int unitId, int targetId);
		
		void UnitTargetObject(int unitId, int targetId);
		
		void UnitCancelTarget(int unitId);
		
		void UnitAttack(int unitId);
		
		void UnitFireStart(int unitId);
		
		void UnitFireEnd(int unitId);
		
		void UnitShotOn(int unitId, int targetId, int hitDelay, bool crit);
		
		void UnitShotAt(int unitId, global::evtedor.battle.Vec2f pos, int hitDelay);
		
		void UnitMiss(int unitId, global::evtedor.battle.Vec2f pos);
		
		void UnitReflectDamage(int unitId);
		
		void UnitEvade(int unitId);
		
		void UnitSplash(int unitId);
		
		void UnitHealthChange(int unitId, double health);
		
		void UnitMoveSpeedup(int unitId, double coef);
		
		void UnitAttackSpeedup(int unitId, double coef);
		
		/// <summary>
		/// The healed units and map items come as untyped arrays; this signature does not fix their
		/// element type.
		/// </summary>
		void UnitResurrect(int unitId, global::haxe.root.Array healedUnits, global::haxe.root.Array healedMapItems);
		
		void UnitEnterEffectState(int unitId, global::evtedor.battle.EffectState state);
		
		void UnitLeaveEffectState(int unitId, global::evtedor.battle.EffectState state);
		
		void DoAction(string actionName, global::evtedor.battle.Vec2f pos, int arg, int cdEnd);
		
		/// <summary>
		/// The id given here is the one StopFX later passes, so an implementer keeps the effect
		/// keyed by that id until the matching StopFX arrives.
		/// </summary>
		void StartFX(string actionName, int id, global::evtedor.battle.IFxDataProvider fxDataProvider, global::evtedor.battle.Vec2f pos, global::haxe.root.Array args);
		
		void StopFX(int id);
		
		void BattleEnd();
		
	}
}
