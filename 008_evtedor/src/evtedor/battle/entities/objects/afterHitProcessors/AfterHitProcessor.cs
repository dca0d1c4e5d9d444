namespace evtedor.battle.entities.objects.afterHitProcessors {
	/// <summary>
	/// Runs after a turret's shot hits; returns the damage it dealt besides the hit.
	/// </summary>
	public interface AfterHitProcessor : global::haxe.lang.IHxObject {
		int processHit(global::evtedor.battle.entities.objects.Turret turret, int damage, global::evtedor.battle.entities.IBattleMember target, global::haxe.root.Array<object> afterHitDamaged);
		
	}
}
