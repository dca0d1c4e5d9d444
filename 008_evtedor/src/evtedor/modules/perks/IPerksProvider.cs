namespace evtedor.modules.perks {
	/// <summary>
	/// The bonus of a perk effect from some source of perks, and its parts by source.
	/// </summary>
	public interface IPerksProvider : global::haxe.lang.IHxObject {
		double getValue(string effectId);
		object getSourceValueMap(string effectId);
	}
}
