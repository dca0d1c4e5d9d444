namespace evtedor.modules.heroskills.restrictions {
	/// <summary>
	/// Whether a rare skill may be given to a rare hero.
	/// </summary>
	public interface RareskillRestriction : global::haxe.lang.IHxObject {
		bool resolved(object skillDef);
	}
}
