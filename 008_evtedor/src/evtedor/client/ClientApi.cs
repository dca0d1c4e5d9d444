using haxe.root;
using evtedor.modules.perks;

namespace evtedor.client {
	/// <summary>
	/// What the client reads from the rules besides the queries: the battle form of a hero skill
	/// and the perk providers it shows bonuses with, all over the state the context holds when
	/// asked.
	/// </summary>
	public class ClientApi {
		public ClientApi(global::evtedor.Context context) {
			this.context = context;
		}
		
		
		public static global::evtedor.client.ClientApi create(global::evtedor.Context context) {
			return new global::evtedor.client.ClientApi(context);
		}
		
		
		public global::evtedor.Context context;
		
		
		/// <summary>
		/// The skill as the battle uses it, converted from its heroSkills def.
		/// </summary>
		public virtual global::evtedor.battle.skills.SkillDef getBattleHeroSkillDef(string skillId) {
			return global::evtedor.BattleConverter.convertHeroSkillDef(this.context.defs._get(new Array(new object[]{"heroSkills", skillId})));
		}
		
		
		/// <summary>
		/// The perks of the player himself (self), as his own battles use them.
		/// </summary>
		public virtual IPerksProvider getSelfPerkProvider() {
			PerksQueries queries = this.context.modules.perks.queries;
			return new SelfPerkProvider(queries.storage, queries.defs, queries.idsProvider);
		}
		
		
		/// <summary>
		/// The perks of the owner of the map the player is on, the defender of his attacks.
		/// </summary>
		public virtual IPerksProvider getTargetPerkProvider() {
			PerksQueries queries = this.context.modules.perks.queries;
			return new OwnerPerkProvider(queries.storage, queries.defs, queries.idsProvider);
		}
		
		
		/// <summary>
		/// The perks of a clan from its trees (tree id to pack id to grade); null gives no bonus.
		/// </summary>
		public virtual IPerksProvider getClanPerkProvider(object clanPerkTrees) {
			PerksQueries queries = this.context.modules.perks.queries;
			return new ClanPerksProvider(queries.defs, clanPerkTrees, queries.idsProvider);
		}
	}
}
