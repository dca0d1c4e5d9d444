/*
 * Builds the perk providers for the owning player from stored data. The constructor first runs the
 * PlayerPerksProviderBase constructor, then reads the owner object from DataStorage. From it, it
 * creates a skin provider from baseSkin.activeSkinBonus, a clan provider from clanPerksTrees and a
 * statues provider from statues.
 */
using haxe.root;


namespace evtedor.modules.perks {
	public class OwnerPerkProvider : global::evtedor.modules.perks.PlayerPerksProviderBase {
		
		public OwnerPerkProvider(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public OwnerPerkProvider(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, PerkIdProvider idsProvider) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.perks.OwnerPerkProvider.__hx_ctor_rambo_modules_perks_OwnerPerkProvider(this, storage, defs, idsProvider);
		}
		
		
		protected static void __hx_ctor_rambo_modules_perks_OwnerPerkProvider(global::evtedor.modules.perks.OwnerPerkProvider __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, PerkIdProvider idsProvider) {
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.idsProvider = idsProvider;
			global::evtedor.modules.perks.PlayerPerksProviderBase.__hx_ctor_rambo_modules_perks_PlayerPerksProviderBase(__hx_this, storage, defs, idsProvider);
			// Missing owner or baseSkin data leaves the skin id null, which makes
			// BaseSkinPerksProvider return 0.
			object tmp = global::haxe.lang.Runtime.getField(storage.data, "owner", 947296307, true);
			object tmp1;
			if ((tmp != null)) {
				tmp1 = global::haxe.lang.Runtime.getField(tmp, "baseSkin", 10684206, true);
			}
			else {
				tmp1 = default(object);
			}
			string tmp2;
			if ((tmp1 != null)) {
				tmp2 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tmp1, "activeSkinBonus", 856772668, true));
			}
			else {
				tmp2 = null;
			}
			// The skin id is read once here, so a later change to activeSkinBonus in storage does
			// not reach this provider.
			__hx_this.skinPerkProvider = new global::evtedor.modules.perks.BaseSkinPerksProvider(defs, tmp2, idsProvider);
			object tmp3 = global::haxe.lang.Runtime.getField(storage.data, "owner", 947296307, true);
			// A missing owner passes null trees, for which ClanPerksProvider returns 0.
			__hx_this.clanPerksProvider = new global::evtedor.modules.perks.ClanPerksProvider(defs, ( (tmp3 == null) ? (((object) (null))) : (global::haxe.lang.Runtime.getField(tmp3, "clanPerksTrees", 1311026886, true)) ), idsProvider);
			object tmp4 = global::haxe.lang.Runtime.getField(storage.data, "owner", 947296307, true);
			// A missing owner passes null as the statues data.
			__hx_this.statuesPerksProvider = new global::evtedor.modules.perks.StatuesPerkProvider(defs, ( (tmp4 == null) ? (((object) (null))) : (global::haxe.lang.Runtime.getField(tmp4, "statues", 913201359, true)) ), idsProvider);
		}
		
	}
}
