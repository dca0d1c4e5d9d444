/*
 * Holds function objects for BattleConverter that copy map item level stats, build defender hero
 * states and order squad units. Four setters each take a MapObjectLevelDef target first and a
 * dynamic source second, and overwrite a fixed set of integer fields on the target in place. The
 * hero state function combines captured stats queries, battle modifiers, perks and fuse defs into
 * one HeroState per call. It appends that HeroState to a captured array that the caller owns. The
 * two squad functions return doubles: a unit level read from context storage, and a numeric
 * comparison of two string unit ids.
 */
using System;
using haxe.io;
using Array = System.Array;
namespace evtedor {
	public class BattleConverter_convertMapItemDef_732__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.BattleConverter_convertMapItemDef_732__Fun __hx_current;
		
		public BattleConverter_convertMapItemDef_732__Fun():base(2, 0) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// Copies only damage from the source, converted with Runtime.toInt; health, shieldPower
		/// and burstLength on the target keep whatever they held.
		/// </summary>
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			unchecked {
				object hasource = default(object);
				// Arguments are unpacked from last to first, but the source is still the second
				// argument and the target the first.
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					hasource = ((object) (__fn_float2) );
				}
				else {
					hasource = ((object) (__fn_dyn2) );
				}
				
				global::evtedor.battle.MapObjectLevelDef hatarget = default(global::evtedor.battle.MapObjectLevelDef);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (((object) (__fn_float1) )) );
				}
				else {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (__fn_dyn1) );
				}
				
				// The source field is read by name and hash through getField_f and truncated by
				// Runtime.toInt.
				hatarget.damage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hasource, "damage", 501518447, true));
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
	}
	
	public class BattleConverter_convertMapItemDef_678__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.BattleConverter_convertMapItemDef_678__Fun __hx_current;
		
		public BattleConverter_convertMapItemDef_678__Fun():base(2, 0) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// Copies only health; everything else on the target is left unchanged.
		/// </summary>
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			unchecked {
				object hasource = default(object);
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					hasource = ((object) (__fn_float2) );
				}
				else {
					hasource = ((object) (__fn_dyn2) );
				}
				
				global::evtedor.battle.MapObjectLevelDef hatarget = default(global::evtedor.battle.MapObjectLevelDef);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (((object) (__fn_float1) )) );
				}
				else {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (__fn_dyn1) );
				}
				
				hatarget.health = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hasource, "health", 2097555612, true));
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
	}
	
	public class BattleConverter_convertMapItemDef_695__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.BattleConverter_convertMapItemDef_695__Fun __hx_current;
		
		public BattleConverter_convertMapItemDef_695__Fun():base(2, 0) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// Copies health, damage and the source field burst into burstLength, the only setter here
		/// that writes a field under a different name.
		/// </summary>
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			unchecked {
				object hasource = default(object);
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					hasource = ((object) (__fn_float2) );
				}
				else {
					hasource = ((object) (__fn_dyn2) );
				}
				
				global::evtedor.battle.MapObjectLevelDef hatarget = default(global::evtedor.battle.MapObjectLevelDef);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (((object) (__fn_float1) )) );
				}
				else {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (__fn_dyn1) );
				}
				
				hatarget.health = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hasource, "health", 2097555612, true));
				hatarget.damage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hasource, "damage", 501518447, true));
				hatarget.burstLength = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hasource, "burst", 988919200, true));
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
	}
	
	public class BattleConverter_convertMapItemDef_740__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.BattleConverter_convertMapItemDef_740__Fun __hx_current;
		
		public BattleConverter_convertMapItemDef_740__Fun():base(2, 0) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// Copies health and shieldPower; damage and burstLength are not written.
		/// </summary>
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			unchecked {
				object hasource = default(object);
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					hasource = ((object) (__fn_float2) );
				}
				else {
					hasource = ((object) (__fn_dyn2) );
				}
				
				global::evtedor.battle.MapObjectLevelDef hatarget = default(global::evtedor.battle.MapObjectLevelDef);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (((object) (__fn_float1) )) );
				}
				else {
					hatarget = ((global::evtedor.battle.MapObjectLevelDef) (__fn_dyn1) );
				}
				
				hatarget.health = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hasource, "health", 2097555612, true));
				hatarget.shieldPower = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hasource, "shieldPower", 2023482076, true));
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
	}
	
	public class BattleConverter_convertHeroesState_823__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// Captures every input the per-hero conversion needs; battleHeroes is the output array and
		/// grows by one HeroState per invoke.
		/// </summary>
		public BattleConverter_convertHeroesState_823__Fun(object savedHeroesHealth, string relevantHeroSkillType, global::evtedor.modules.perks.IPerksProvider perkProvider, object heroDefs, global::haxe.root.Array fuseDefs, double defenderHealthModifier, global::evtedor.Context context, object battleModifiers, global::haxe.root.Array battleHeroes):base(3, 0) {
			unchecked {
				this.savedHeroesHealth = savedHeroesHealth;
				this.relevantHeroSkillType = relevantHeroSkillType;
				this.perkProvider = perkProvider;
				this.heroDefs = heroDefs;
				this.fuseDefs = fuseDefs;
				this.defenderHealthModifier = defenderHealthModifier;
				this.context = context;
				this.battleModifiers = battleModifiers;
				this.battleHeroes = battleHeroes;
			}
			
		}
		
		
		/// <summary>
		/// Takes the hero id as key, the saved hero state and a hero entry with coords, in that
		/// argument order, and returns null.
		/// </summary>
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			unchecked {
				object hathero = default(object);
				if (( __fn_dyn3 == global::haxe.lang.Runtime.undefined )) {
					hathero = ((object) (__fn_float3) );
				}
				else {
					hathero = ((object) (__fn_dyn3) );
				}
				
				object hathero_state = default(object);
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					hathero_state = ((object) (__fn_float2) );
				}
				else {
					hathero_state = ((object) (__fn_dyn2) );
				}
				
				string hakey = default(string);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					hakey = global::haxe.lang.Runtime.toString(__fn_float1);
				}
				else {
					hakey = global::haxe.lang.Runtime.toString(__fn_dyn1);
				}
				
				// A fresh HeroState is built on each call, so converting the same key twice adds
				// two entries.
				global::evtedor.battle.HeroState hanew_hero = new global::evtedor.battle.HeroState();
				hanew_hero.heroId = hakey;
				// The def id comes from the state, while x and y come from the coords of the third
				// argument.
				hanew_hero.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hathero_state, "defId", 1461859584, true));
				hanew_hero.y = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(hathero, "coords", 1216652318, true), "y", 121, true));
				hanew_hero.x = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(hathero, "coords", 1216652318, true), "x", 120, true));
				// savedHealth is written only when savedHeroesHealth has a field named by the hero
				// id; otherwise HeroState keeps its default.
				if (global::haxe.root.Reflect.hasField(this.savedHeroesHealth, hakey)) {
					hanew_hero.savedHealth = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(this.savedHeroesHealth, hakey));
				}
				
				object hadef = global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hathero_state, "defId", 1461859584, true)));
				// fusion is kept in a local because it also feeds the fusion field on the
				// HeroState and the fuse def lookup below.
				int hafusion = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hathero_state, "fusionCounter", 245947224, true));
				object haexpertiseLevelField = global::haxe.lang.Runtime.getField(hathero_state, "expertiseLevel", 1578832691, true);
				// Base stats come from the stats query using level, fusion count and expertise
				// level, with -1 passed when expertiseLevel is null.
				object haheroLevel = this.context.modules.heroes.queries.calculateHeroStatsByDef(hadef, global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(hathero_state, "level", 1919096196, true)), hafusion, ((haexpertiseLevelField != default(object)) ?( global::haxe.lang.Runtime.toInt(haexpertiseLevelField) ) : (-1)));
				// A battle modifier of exactly 1.0 leaves the stat alone; any other value scales
				// it in place and truncates to int. Health 250 at 1.5 becomes 375, and every later
				// step uses that 375.
				if (( global::haxe.lang.Runtime.getField_f(this.battleModifiers, "health", 2097555612, true) != 1.0 )) {
					global::haxe.lang.Runtime.setField_f(haheroLevel, "health", 2097555612, ((double) (((int) (((double)(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "health", 2097555612, true))) * global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(this.battleModifiers, "health", 2097555612, true))) )) )) );
				}
				
				if (( global::haxe.lang.Runtime.getField_f(this.battleModifiers, "damage", 501518447, true) != 1.0 )) {
					global::haxe.lang.Runtime.setField_f(haheroLevel, "damage", 501518447, ((double) (((int) (((double)(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "damage", 501518447, true))) * global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(this.battleModifiers, "damage", 501518447, true))) )) )) );
				}
				
				int hatargetHealth = 0;
				int hatargetDamage = 0;
				// The ability effect state supplies the effect list plus the health and damage
				// bonus multipliers applied to the modified base.
				object haonEnterAbilities = global::evtedor.BattleConverter.convertHeroAbilityEffectsState(this.context, hathero_state);
				hanew_hero.abilityEffects = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(haonEnterAbilities, "effects", 776725698, true)) );
				// Each bonus is truncated on its own: base health 375 with healthBonus 0.2 adds
				// 75.
				hatargetHealth = ((int) (((double)(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "health", 2097555612, true))) * global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(haonEnterAbilities, "healthBonus", 2105145443, true)))) );
				hatargetDamage = ((int) (((double)(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "damage", 501518447, true))) * global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(haonEnterAbilities, "damageBonus", 391336880, true)))) );
				// Defense perk values add another truncated fraction of the same base to each
				// bonus, so base 375 with perk value 0.1 adds 37 more.
				hatargetHealth = ( hatargetHealth + ((int) (((double)(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "health", 2097555612, true))) * this.perkProvider.getValue(global::evtedor.modules.perks.PerkProviderBase.getHeroTypeEffectId("Health", "Defense")))) ) );
				hatargetDamage = ( hatargetDamage + ((int) (((double)(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "damage", 501518447, true))) * this.perkProvider.getValue(global::evtedor.modules.perks.PerkProviderBase.getHeroTypeEffectId("Damage", "Defense")))) ) );
				hanew_hero.fusion = hafusion;
				// The fusion index is clamped to the last fuse def, so a fusion past the end
				// reuses the final entry; radius 250 gives 250 * 8 / 100 = 20.
				hanew_hero.effectRange = ( ( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(this.fuseDefs.__get(((hafusion < this.fuseDefs.length) ? hafusion : (this.fuseDefs.length - 1))), "effectRadius", 2077647299, true)) * 8 ) / 100 );
				// Only the base part is scaled by defenderHealthModifier: base 375, modifier 2.0
				// and bonus 112 give 750 + 112 = 862.
				hanew_hero.health = ((int) (( ((double) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "health", 2097555612, true))) ) * this.defenderHealthModifier ) + hatargetHealth) );
				object haburstField = global::haxe.lang.Runtime.getField(hadef, "burst", 988919200, true);
				// Damage is split across the burst count by integer division, with 1 used when the
				// def has no burst field; base 100 plus bonus 20 over burst 3 gives 40.
				hanew_hero.damage = ( ( hatargetDamage + global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haheroLevel, "damage", 501518447, true)) ) / (( haburstField != default(object) ) ? ( global::haxe.lang.Runtime.toInt(haburstField) ) : ( 1 )) );
				hanew_hero.skills = global::evtedor.BattleConverter.convertHeroSkills(hathero_state, this.context, this.relevantHeroSkillType);
				// Pushing onto the captured array is how the result reaches the caller.
				this.battleHeroes.push(hanew_hero);
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public object savedHeroesHealth;
		
		public string relevantHeroSkillType;
		
		public global::evtedor.modules.perks.IPerksProvider perkProvider;
		
		public object heroDefs;
		
		public global::haxe.root.Array fuseDefs;
		
		public double defenderHealthModifier;
		
		public global::evtedor.Context context;
		
		public object battleModifiers;
		
		public global::haxe.root.Array battleHeroes;
		
	}
	
	public class BattleConverter_convertSquadsState_877__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// Captures the context; base(1, 1) pairs with the double-returning invoke below.
		/// </summary>
		public BattleConverter_convertSquadsState_877__Fun(global::evtedor.Context context):base(1, 1) {
			unchecked {
				this.context = context;
			}
			
		}
		
		
		/// <summary>
		/// Returns, as a double, the stored level of the unit whose key is idx, and 0 when storage
		/// has no self, no units or no such unit.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				string idx = default(string);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					idx = global::haxe.lang.Runtime.toString(__fn_float1);
				}
				else {
					idx = global::haxe.lang.Runtime.toString(__fn_dyn1);
				}
				
				int unitLevel = 0;
				// self is read from context.storage.data on every call, so levels reflect storage
				// as it stands when the function runs.
				object haself = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object haunits = (( haself != default(object) ) ? global::haxe.lang.Runtime.getField(haself, "units", 652700015, true) : default(object));
				// Checking units for null first keeps hasField from running on a missing object.
				if (( (( haunits != default(object) )) && global::haxe.root.Reflect.hasField(haunits, idx) )) {
					unitLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(haunits, idx), "level", 1919096196, true));
				}
				
				unchecked {
					return ((double) (unitLevel) );
				}
				
			}
			
		}
		
		
		public global::evtedor.Context context;
		
	}
	
	public class BattleConverter_convertSquadsState_891__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.BattleConverter_convertSquadsState_891__Fun __hx_current;
		
		/// <summary>
		/// base(2, 1) declares two arguments and a double result.
		/// </summary>
		public BattleConverter_convertSquadsState_891__Fun():base(2, 1) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// Orders two string unit ids numerically: the first argument goes into unitIdA and the
		/// second into unitIdB, so "9" comes before "10", where a string comparison would put it
		/// after.
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			unchecked {
				string a = default(string);
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					a = global::haxe.lang.Runtime.toString(__fn_float2);
				}
				else {
					a = global::haxe.lang.Runtime.toString(__fn_dyn2);
				}
				
				string b = default(string);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					b = global::haxe.lang.Runtime.toString(__fn_float1);
				}
				else {
					b = global::haxe.lang.Runtime.toString(__fn_dyn1);
				}
				
				var unitIdA = global::haxe.root.Std.parseInt(b);
				var unitIdB = global::haxe.root.Std.parseInt(a);
				unchecked {
					// The sign of Reflect.compare is returned as a double to fit the
					// float-returning invoke.
					return ((double) (global::haxe.root.Reflect.compare(unitIdA, unitIdB)) );
				}
				
			}
			
		}
		
		
	}
	
}
