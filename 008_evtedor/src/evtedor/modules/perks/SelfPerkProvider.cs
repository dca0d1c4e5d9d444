using haxe.lang;

namespace evtedor.modules.perks {
	/// <summary>
	/// The perks of the player in session (self): active skin, clan perk trees, statues.
	/// </summary>
	public class SelfPerkProvider : PlayerPerksProviderBase {
		public SelfPerkProvider(EmptyObject empty) : base(EmptyObject.EMPTY) {
		}

		public SelfPerkProvider(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, PerkIdProvider idsProvider) : base(EmptyObject.EMPTY) {
			PlayerPerksProviderBase.__hx_ctor_rambo_modules_perks_PlayerPerksProviderBase(this, storage, defs, idsProvider);
			this.usePlayer(Runtime.getField(storage.data, "self", 1280347020, true));
		}
	}
}
