/*
 * Builds one HeroState per call and appends it to the shared battleHeroes array. The first
 * argument becomes the hero id. The second supplies defId, level, fusion and expertise, and the
 * third supplies map coordinates. Base stats come from the heroes module's calculateHeroStatsByDef
 * and are scaled by NightmareBattleModifier. Bonuses from ability effects and Defense perk values
 * are then added. Raw health is multiplied by defenderHealthModifier, and damage is divided by the
 * hero's burst count. Saved health is copied only for ids present in savedHeroesHealth.
 */
using haxe.lang;
using evtedor;
using evtedor.battle;
using evtedor.modules.perks;

namespace evtedor {
	public class BattleConverter_convertHeroesState_881__Fun : Function {
		
		public BattleConverter_convertHeroesState_881__Fun(object savedHeroesHealth, string relevantHeroSkillType, IPerksProvider perkProvider, object heroDefs, global::haxe.root.Array fuseDefs, double defenderHealthModifier, Context context, global::haxe.root.Array battleHeroes, object NightmareBattleModifier) : base(3, 0) {
			this.savedHeroesHealth = savedHeroesHealth;
			this.relevantHeroSkillType = relevantHeroSkillType;
			this.perkProvider = perkProvider;
			this.heroDefs = heroDefs;
			this.fuseDefs = fuseDefs;
			this.defenderHealthModifier = defenderHealthModifier;
			this.context = context;
			this.battleHeroes = battleHeroes;
			this.NightmareBattleModifier = NightmareBattleModifier;
		}
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			// Arguments are read last to first. Each arrives as a double/object pair, and the
			// double slot holds the value when the object slot is Runtime.undefined.
			object state = __fn_dyn3 == Runtime.undefined ? ((object) (__fn_float3)) : __fn_dyn3;
			object v = __fn_dyn2 == Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			string key = __fn_dyn1 == Runtime.undefined ? ( (( global::haxe.lang.Runtime.toString(((double) (__fn_float1))) ))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			HeroState heroState = new HeroState();
			heroState.heroId = key;
			heroState.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(v, "defId", (((int) (1461859584))), true));
			// Coordinates come from the third argument's coords object and are truncated to int.
			heroState.y = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(state, "coords", (((int) (1216652318))), true), "y", (((int) (121))), true) ));
			heroState.x = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(state, "coords", (((int) (1216652318))), true), "x", (((int) (120))), true) ));
			// savedHealth is set only when savedHeroesHealth has a field named by this key;
			// otherwise HeroState keeps its own default.
			bool value = global::haxe.root.Reflect.hasField(this.savedHeroesHealth, key);
			if (value) {
				heroState.savedHealth = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(this.savedHeroesHealth, key));
			}
			object hDef = global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(v, "defId", (((int) (1461859584))), true)));
			int fusion = ((int) (global::haxe.lang.Runtime.getField_f(v, "fusionCounter", (((int) (245947224))), true)) );
			object expertiseLevel = global::haxe.lang.Runtime.getField(v, "expertiseLevel", (((int) (1578832691))), true);
			// A null expertiseLevel is passed to calculateHeroStatsByDef as -1.
			object raw = this.context.modules.heroes.queries.calculateHeroStatsByDef(hDef, ((int) (global::haxe.lang.Runtime.getField_f(v, "level", (((int) (1919096196))), true)) ), fusion, ((expertiseLevel == null) ? (((int) (-1))) : global::haxe.lang.Runtime.toInt(expertiseLevel)));
			// Each modifier is applied only when it is not exactly 1.0. The scaled value is
			// truncated and written back into raw, so every later step sees the scaled stat. For
			// example, health 1000 with modifier 1.5 becomes 1500.
			if (!( global::haxe.lang.Runtime.valEq(global::haxe.lang.Runtime.getField(this.NightmareBattleModifier, "health", (((int) (2097555612))), true), 1.0) )) {
				global::haxe.lang.Runtime.setField_f(raw, "health", (((int) (2097555612))), ((double) (((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "health", (((int) (2097555612))), true)) ) * ( global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(this.NightmareBattleModifier, "health", (((int) (2097555612))), true)) ) ))) )));
			}
			if (!( global::haxe.lang.Runtime.valEq(global::haxe.lang.Runtime.getField(this.NightmareBattleModifier, "damage", (((int) (501518447))), true), 1.0) )) {
				global::haxe.lang.Runtime.setField_f(raw, "damage", (((int) (501518447))), ((double) (((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "damage", (((int) (501518447))), true)) ) * ( global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(this.NightmareBattleModifier, "damage", (((int) (501518447))), true)) ) ))) )));
			}
			// Bonuses are computed from raw after the nightmare scaling and are each truncated to
			// int before being summed.
			int extHealth = 0;
			int extDamage = 0;
			object abilityEffect = evtedor.BattleConverter.convertHeroAbilityEffectsState(this.context, v);
			heroState.abilityEffects = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(abilityEffect, "effects", (((int) (776725698))), true)) );
			// Example: raw health 1500 with healthBonus 0.1 adds 150 to extHealth.
			extHealth += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "health", (((int) (2097555612))), true)) ) * ( global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(abilityEffect, "healthBonus", (((int) (2105145443))), true)) ) )) );
			extDamage += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "damage", (((int) (501518447))), true)) ) * ( global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(abilityEffect, "damageBonus", (((int) (391336880))), true)) ) )) );
			// Perk values use the Defense hero type. Each is multiplied by the raw stat, so a
			// value of 0.2 on damage 300 adds 60.
			extHealth += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "health", (((int) (2097555612))), true)) ) * ( global::haxe.lang.Runtime.toDouble(this.perkProvider.getValue(PerkProviderBase.getHeroTypeEffectId("Health", "Defense"))) ) )) );
			extDamage += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "damage", (((int) (501518447))), true)) ) * ( global::haxe.lang.Runtime.toDouble(this.perkProvider.getValue(PerkProviderBase.getHeroTypeEffectId("Damage", "Defense"))) ) )) );
			heroState.fusion = fusion;
			// fusion is clamped to the last index of fuseDefs. The fuse entry's effectRadius is
			// then scaled by 8/100 with integer division. For example, fusion 5 with three fuse
			// defs reads index 2, and radius 250 gives 2000 / 100 = 20.
			heroState.effectRange = ( ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(this.fuseDefs.__get(((int) ((((((fusion) < (this.fuseDefs.length)) ? (fusion) : ((this.fuseDefs.length - 1)))))))), "effectRadius", (((int) (2077647299))), true)) ) ))) * 8 ) / 100;
			// Only raw health is multiplied by defenderHealthModifier; extHealth is added
			// unscaled. For example, 1500 * 1.2 + 150 = 1950.
			heroState.health = ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(raw, "health", (((int) (2097555612))), true)) ) * this.defenderHealthModifier + extHealth )) );
			object burst = global::haxe.lang.Runtime.getField(hDef, "burst", (((int) (988919200))), true);
			// A null burst counts as 1. The sum is divided with integer division, for example (300
			// + 60) / 3 = 120.
			heroState.damage = ( ((int) (global::haxe.lang.Runtime.getField_f(raw, "damage", (((int) (501518447))), true)) ) + extDamage ) / (((burst == null) ? (((int) (1))) : global::haxe.lang.Runtime.toInt(burst)));
			// Skills are converted for the relevantHeroSkillType captured when the callback was
			// built.
			heroState.skills = evtedor.BattleConverter.convertHeroSkills(v, this.context, this.relevantHeroSkillType);
			// The array is shared with the caller, so each call adds one entry.
			this.battleHeroes.push(heroState);
			return default(object);
		}
		
		public object savedHeroesHealth;
		
		public string relevantHeroSkillType;
		
		public IPerksProvider perkProvider;
		
		public object heroDefs;
		
		public global::haxe.root.Array fuseDefs;
		
		public double defenderHealthModifier;
		
		public Context context;
		
		public global::haxe.root.Array battleHeroes;
		
		public object NightmareBattleModifier;
	}
}
