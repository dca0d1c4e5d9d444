namespace evtedor.battle.entities {
	/// <summary>
	/// Stands at posX, posY on the battle grid.
	/// </summary>
	public interface IPlace : global::haxe.lang.IHxObject {
	}
}
