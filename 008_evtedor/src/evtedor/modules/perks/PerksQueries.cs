using haxe.lang;
using haxe.root;

namespace evtedor.modules.perks {
	/// <summary>
	/// Reads of the perks: what the providers are built from, and which map items the storage perks
	/// grow.
	/// </summary>
	public class PerksQueries : HxObject {
		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;
		public PerkIdProvider idsProvider;

		public PerksQueries(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, PerkIdProvider idsProvider) {
			this.storage = storage;
			this.defs = defs;
			this.idsProvider = idsProvider;
		}

		public virtual bool isStoragePerkable(string defId) {
			return PerksQueries.isStoragePerkableStatic(this.defs, defId);
		}

		/// <summary>
		/// A storage perk grows the map items that store resources (headquarters, storages, safe box).
		/// </summary>
		public static bool isStoragePerkableStatic(evtedor.core.DefStorage defs, string defId) {
			return evtedor.CastTools.as_ResourceStorageBaseDef(defs._get(new Array(new object[]{"mapItems", defId}))) != null;
		}
	}
}
