namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Makes a turret's shot of the given damage.
	/// </summary>
	public interface ShootProcessor : global::haxe.lang.IHxObject {
		void doShoot(int damage);
		
	}
}
