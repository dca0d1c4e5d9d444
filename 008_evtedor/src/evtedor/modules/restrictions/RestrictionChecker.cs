namespace evtedor.modules.restrictions {
	/// <summary>
	/// Checks its own part of a restriction record; getException is the message when it fails.
	/// </summary>
	public interface RestrictionChecker : global::haxe.lang.IHxObject {
		bool passes(object r);
		object getException(object r);
	}
}
