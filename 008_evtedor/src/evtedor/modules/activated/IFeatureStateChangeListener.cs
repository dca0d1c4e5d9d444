namespace evtedor.modules.activated {
	/// <summary>
	/// Told when the set of active features may have changed.
	/// </summary>
	public interface IFeatureStateChangeListener : global::haxe.lang.IHxObject {
		void onFeaturesChanged(double time);
	}
}
