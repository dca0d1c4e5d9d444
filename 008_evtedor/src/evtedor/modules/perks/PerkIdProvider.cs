using haxe.root;

namespace evtedor.modules.perks {
	/// <summary>
	/// The perk effect ids that a perk key of the defs (of a skin, a clan perk pack, a statue) stands
	/// for; a key is the id of the one effect it names.
	/// </summary>
	public class PerkIdProvider : global::haxe.lang.HxObject {
		public evtedor.core.DefStorage defs;

		public PerkIdProvider(evtedor.core.DefStorage defs) {
			this.defs = defs;
		}

		public virtual Array getEffectIds(string key) {
			return new Array(new object[]{key});
		}
	}
}
