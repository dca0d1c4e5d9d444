/*
 * Sums one perk effect over three sources of a single player: the active base-skin bonus, the clan
 * perk trees and the statues. usePlayer builds the three providers. It must run before getValue or
 * getSourceValueMap, because the constructors leave those fields null and both methods call into
 * all three. getValue adds the three totals. getSourceValueMap merges the three per-source maps
 * into one, adding together the values of keys that more than one provider reports.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.modules.perks {
	/// <summary>
	/// All perks of one player: those of the active base skin, the clan perk trees and the statues.
	/// The subclass picks the player (self or owner) and builds the three providers.
	/// </summary>
	public class PlayerPerksProviderBase : PerkProviderBase {
		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;
		public IPerksProvider skinPerkProvider;
		public IPerksProvider clanPerksProvider;
		public IPerksProvider statuesPerksProvider;

		/// <summary>
		/// Sets no fields; the static initializer below fills in the instance.
		/// </summary>
		public PlayerPerksProviderBase(EmptyObject empty) : base(EmptyObject.EMPTY) {
		}

		/// <summary>
		/// Stores storage and defs, then runs the base initializer with idsProvider, which
		/// usePlayer later hands to each provider it builds.
		/// </summary>
		public static void __hx_ctor_rambo_modules_perks_PlayerPerksProviderBase(PlayerPerksProviderBase __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, PerkIdProvider idsProvider) {
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			PerkProviderBase.__hx_ctor_rambo_modules_perks_PerkProviderBase(__hx_this, idsProvider);
		}

		/// <summary>
		/// Builds the three providers from one player record (self or owner).
		/// </summary>
		protected void usePlayer(object player) {
			// A null player gives null data to every provider, and activeSkinBonus is read only
			// when baseSkin exists.
			object baseSkin = (player != null) ? Runtime.getField(player, "baseSkin", 10684206, true) : null;
			this.skinPerkProvider = new BaseSkinPerksProvider(this.defs, (baseSkin != null) ? Runtime.toString(Runtime.getField(baseSkin, "activeSkinBonus", 856772668, true)) : null, this.idsProvider);
			this.clanPerksProvider = new ClanPerksProvider(this.defs, (player != null) ? Runtime.getField(player, "clanPerksTrees", 1311026886, true) : null, this.idsProvider);
			this.statuesPerksProvider = new StatuesPerkProvider(this.defs, (player != null) ? Runtime.getField(player, "statues", 913201359, true) : null, this.idsProvider);
		}

		/// <summary>
		/// For example, skin 5, clan 3 and statues 0 give 8.
		/// </summary>
		public override double getValue(string effectId) {
			return this.skinPerkProvider.getValue(effectId) + this.clanPerksProvider.getValue(effectId) + this.statuesPerksProvider.getValue(effectId);
		}

		public override object getSourceValueMap(string effectId) {
			object result = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			IPerksProvider[] providers = new IPerksProvider[]{this.skinPerkProvider, this.clanPerksProvider, this.statuesPerksProvider};
			foreach (IPerksProvider provider in providers) {
				object map = provider.getSourceValueMap(effectId);
				Array keys = Reflect.fields(map);
				for (int i = 0; i < keys.length; i++) {
					string key = Runtime.toString(keys.__get(i));
					// A key already added by an earlier provider is summed, not replaced: skin
					// {"x":2} followed by statues {"x":1} leaves "x" at 3.
					double sum = (Reflect.hasField(result, key) ? Runtime.toDouble(Reflect.field(result, key)) : 0.0) + Runtime.toDouble(Reflect.field(map, key));
					Reflect.setField(result, key, sum);
				}
			}
			return result;
		}
	}
}
