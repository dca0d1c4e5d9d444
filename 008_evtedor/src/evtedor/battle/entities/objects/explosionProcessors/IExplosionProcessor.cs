namespace evtedor.battle.entities.objects.explosionProcessors {
	/// <summary>
	/// Acts on a unit caught in a mine's explosion.
	/// </summary>
	public interface IExplosionProcessor : global::haxe.lang.IHxObject {
		void apply(global::evtedor.battle.entities.Unit unit);
		
	}
}
