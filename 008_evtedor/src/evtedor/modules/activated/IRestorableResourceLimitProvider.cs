namespace evtedor.modules.activated {
	/// <summary>
	/// How much of a restorable resource the player may use at a time.
	/// </summary>
	public interface IRestorableResourceLimitProvider : global::haxe.lang.IHxObject {
		int getLimit(double time);
	}
}
