namespace evtedor.modules.heroskills.restrictions {
	/// <summary>
	/// Whether a skill may drop into a hero's slot.
	/// </summary>
	public interface HeroskillRestriction : global::haxe.lang.IHxObject {
		bool resolved(object skillDef);
	}
}
