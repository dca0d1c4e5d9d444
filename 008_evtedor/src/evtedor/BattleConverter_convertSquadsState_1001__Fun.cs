/*
 * Turns a numeric hero id into a HeroState and stores it as the hero of the captured battleSquad.
 * The hero record is read from selfHeroes, and its stats come from calculateHeroStatsByDef. Stats
 * are then raised by ability-effect bonuses and Attack perk values and divided by burst for
 * damage. A single-element bool array, skip, is shared across calls and decides whether dead
 * heroes are passed over. Each call that gets past that check replaces battleSquad.hero, so the
 * last such id decides the squad's hero.
 */
using haxe.lang;
using evtedor;
using evtedor.battle;
using evtedor.modules.perks;

namespace evtedor {
	public class BattleConverter_convertSquadsState_1001__Fun : Function {
		
		public BattleConverter_convertSquadsState_1001__Fun(bool useDeadHeroes, object squad, bool[] skip, object selfHeroes, IPerksProvider perkProvider, object heroDefs, global::haxe.root.Array fuseDefs, Context context, SquadState battleSquad) : base(1, 0) {
			this.useDeadHeroes = useDeadHeroes;
			this.squad = squad;
			this.skip = skip;
			this.selfHeroes = selfHeroes;
			this.perkProvider = perkProvider;
			this.heroDefs = heroDefs;
			this.fuseDefs = fuseDefs;
			this.context = context;
			this.battleSquad = battleSquad;
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The id may arrive in either slot and is converted to int. The same id is turned back
			// into a string for the field lookups.
			int id = __fn_dyn1 == Runtime.undefined ? ( (((int) (__fn_float1)))) : global::haxe.lang.Runtime.toInt(__fn_dyn1);
			string heroKey = global::haxe.root.Std.@string(((object) (id) ));
			object hero = global::haxe.root.Reflect.field(this.selfHeroes, heroKey);
			// A hero counts as dead when deathEndTime is non-null, but never when useDeadHeroes is
			// true.
			bool died = !( this.useDeadHeroes ) && global::haxe.lang.Runtime.getField(hero, "deathEndTime", (((int) (823340212))), true) != default(object);
			// A living hero clears the shared flag. A dead hero is skipped only while the flag is
			// still set, so once any living hero has been seen, later dead heroes are built with
			// health 0.
			if (!( died )) {
				this.skip[0] = false;
			} else {
				if (this.skip[0]) {
					return default(object);
				}
			}
			HeroState heroState = new HeroState();
			heroState.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", (((int) (1461859584))), true));
			heroState.heroId = global::haxe.root.Std.@string(((object) (id) ));
			// The bonus ids are the id fields of the heroAbilities module's set bonuses for this
			// hero, in the order returned.
			heroState.activeAbilityBonusesIds = new global::haxe.root.Array();
			global::haxe.root.Array setBonuses = this.context.modules.heroAbilities.getHeroAbilitySetBonuses(((int) (id) ));
			int _g = 0;
			int _g1 = setBonuses.length;
			while (( _g < _g1 )) {
				heroState.activeAbilityBonusesIds.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(setBonuses.__get(_g++), "id", (((int) (23515))), true)));
			}
			object hDef = global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", (((int) (1461859584))), true)));
			object expertiseLevel = global::haxe.lang.Runtime.getField(hero, "expertiseLevel", (((int) (1578832691))), true);
			// A null expertiseLevel is passed as -1.
			object raw = this.context.modules.heroes.queries.calculateHeroStatsByDef(hDef, ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", (((int) (1919096196))), true)) ), ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", (((int) (245947224))), true)) ), ((expertiseLevel == null) ? (((int) (-1))) : global::haxe.lang.Runtime.toInt(expertiseLevel)));
			heroState.level = ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", (((int) (1919096196))), true)) );
			heroState.fusion = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", (((int) (245947224))), true)) );
			int fusion = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", (((int) (245947224))), true)) );
			// fusion is clamped to the last index of fuseDefs, and effectRadius is scaled by 8/100
			// with integer division. For example, radius 125 gives 10.
			heroState.effectRange = ( ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(this.fuseDefs.__get(((int) ((((((fusion) < (this.fuseDefs.length)) ? (fusion) : ((this.fuseDefs.length - 1)))))))), "effectRadius", (((int) (2077647299))), true)) ) ))) * 8 ) / 100;
			// Saved health is read from the squad record, not the hero record, and is copied only
			// when non-null.
			object savedHealth = global::haxe.lang.Runtime.getField(squad, "savedHeroHealth", (((int) (518482333))), true);
			if (savedHealth != null) {
				heroState.savedHealth = global::haxe.lang.Runtime.toInt(savedHealth);
			}
			int extHealth = 0;
			int extDamage = 0;
			object abilityEffect = evtedor.BattleConverter.convertHeroAbilityEffectsState(this.context, hero);
			heroState.abilityEffects = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(abilityEffect, "effects", (((int) (776725698))), true)) );
			// Bonuses are truncated to int and based on raw stats. For example, damage 400 with
			// damageBonus 0.25 adds 100.
			extHealth += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "health", (((int) (2097555612))), true)) ) * ( global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(abilityEffect, "healthBonus", (((int) (2105145443))), true)) ) )) );
			extDamage += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "damage", (((int) (501518447))), true)) ) * ( global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(abilityEffect, "damageBonus", (((int) (391336880))), true)) ) )) );
			// Perk values use the Attack hero type, unlike the defending hero conversion.
			extHealth += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "health", (((int) (2097555612))), true)) ) * ( global::haxe.lang.Runtime.toDouble(this.perkProvider.getValue(PerkProviderBase.getHeroTypeEffectId("Health", "Attack"))) ) )) );
			extDamage += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "damage", (((int) (501518447))), true)) ) * ( global::haxe.lang.Runtime.toDouble(this.perkProvider.getValue(PerkProviderBase.getHeroTypeEffectId("Damage", "Attack"))) ) )) );
			// A dead hero gets health 0. Otherwise health is raw health plus bonuses, with no
			// health modifier applied.
			heroState.health = ( (died) ? (((int) (0))) : ( ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "health", (((int) (2097555612))), true)) ) + extHealth )) ) ) );
			object burst = global::haxe.lang.Runtime.getField(hDef, "burst", (((int) (988919200))), true);
			// A null burst counts as 1, and the division is integer division. For example, (400 +
			// 100) / 2 = 250.
			heroState.damage = ( ((int) (global::haxe.lang.Runtime.getField_f(raw, "damage", (((int) (501518447))), true)) ) + extDamage ) / (((burst == null) ? (((int) (1))) : global::haxe.lang.Runtime.toInt(burst)));
			// Skills are always converted for the "attack" type here.
			heroState.skills = evtedor.BattleConverter.convertHeroSkills(hero, this.context, "attack");
			this.battleSquad.hero = heroState;
			return default(object);
		}
		
		public bool useDeadHeroes;
		
		public object squad;
		
		public bool[] skip;
		
		public object selfHeroes;
		
		public IPerksProvider perkProvider;
		
		public object heroDefs;
		
		public global::haxe.root.Array fuseDefs;
		
		public Context context;
		
		public SquadState battleSquad;
	}
}
