namespace evtedor.modules.activated {
	/// <summary>
	/// A source of activated features (a subscription, a manual grant): which features it keeps active
	/// at a time, at which tier, and the periods each was active.
	/// </summary>
	public interface IActivationSource : global::haxe.lang.IHxObject {
		global::haxe.root.Array getActiveFeaturesIds(double time);
		bool isFeatureActive(string featureId, double time);
		global::haxe.root.Array getFeatureHistory(string featureId);
		int getFeatureTierLevel(string featureId, double time);
	}
}
