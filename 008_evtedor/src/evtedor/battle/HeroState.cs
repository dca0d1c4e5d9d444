/*
 * Carries a hero's identity, level, fusion, cell, health, damage, saved health, effect range and
 * three arrays. All of them are readable and writable by name through the HxObject hooks. The
 * initializer sets savedHealth to -1 and gives abilityEffects an empty array. skills and
 * activeAbilityBonusesIds stay null until assigned. The integer fields appear in both the double
 * and the object accessors. heroId, def and the arrays appear only in the object accessors, so a
 * double read or write of those names falls through to the base class.
 */
namespace evtedor.battle {
	/// <summary>
	/// A hero as the battle starts, either leading an attacking squad or defending the base at
	/// cell (x, y). health and damage are whole values that UnitStats scales by 100. savedHealth
	/// is -1 when the hero starts whole.
	/// </summary>
	public class HeroState : global::haxe.lang.HxObject {
		/// <summary>
		/// Skips the initializer, so until it is set, savedHealth reads 0 rather than -1, and
		/// abilityEffects is null rather than empty.
		/// </summary>
		public HeroState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public HeroState() {
			global::evtedor.battle.HeroState.__hx_ctor_rambo_battle_HeroState(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_HeroState(global::evtedor.battle.HeroState __hx_this) {
			__hx_this.savedHealth = -1;
			__hx_this.abilityEffects = new global::haxe.root.Array(new object[]{});
		}
		
		
		public string heroId;
		
		public string def;
		
		public int level;
		
		public int fusion;
		
		public int x;
		
		public int y;
		
		public int health;
		
		public int damage;
		
		public int savedHealth;
		
		public int effectRange;
		
		/// <summary>
		/// Unlike abilityEffects, skills and activeAbilityBonusesIds get no empty default, so both
		/// are null on a new instance until assigned.
		/// </summary>
		public global::haxe.root.Array skills;
		
		public global::haxe.root.Array abilityEffects;
		
		public global::haxe.root.Array activeAbilityBonusesIds;
		
		/// <summary>
		/// Each case casts from double, truncating toward zero: a level written as 3.7 becomes 3,
		/// and an x of -1.2 becomes -1. The method still returns the original double.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1919096196:
						this.level = ((int) (@value) );
						return @value;
					case 1922843652:
						this.fusion = ((int) (@value) );
						return @value;
					case 120:
						this.x = ((int) (@value) );
						return @value;
					case 121:
						this.y = ((int) (@value) );
						return @value;
					case 2097555612:
						this.health = ((int) (@value) );
						return @value;
					case 501518447:
						this.damage = ((int) (@value) );
						return @value;
					case 2085357187:
						this.savedHealth = ((int) (@value) );
						return @value;
					case 183660:
						this.effectRange = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// heroId and def go through Runtime.toString and the integer fields through Runtime.toInt.
		/// The three arrays are cast directly, so a value that is not an Array throws
		/// InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 138734197:
						this.heroId = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 4995525:
						this.def = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 1919096196:
						this.level = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1922843652:
						this.fusion = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 120:
						this.x = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 121:
						this.y = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2097555612:
						this.health = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 501518447:
						this.damage = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2085357187:
						this.savedHealth = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 183660:
						this.effectRange = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1554270658:
						this.skills = ((global::haxe.root.Array) (@value));
						return @value;
					case 1159304248:
						this.abilityEffects = ((global::haxe.root.Array) (@value));
						return @value;
					case 771953423:
						this.activeAbilityBonusesIds = ((global::haxe.root.Array) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Integer fields come back boxed as int; asking for a name with no case here is decided by
		/// the base, using throwErrors and isCheck.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 138734197:
						return this.heroId;
					case 4995525:
						return this.def;
					case 1919096196:
						return this.level;
					case 1922843652:
						return this.fusion;
					case 120:
						return this.x;
					case 121:
						return this.y;
					case 2097555612:
						return this.health;
					case 501518447:
						return this.damage;
					case 2085357187:
						return this.savedHealth;
					case 183660:
						return this.effectRange;
					case 1554270658:
						return this.skills;
					case 1159304248:
						return this.abilityEffects;
					case 771953423:
						return this.activeAbilityBonusesIds;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Only the eight integer fields answer here; a double read of heroId, def or an array is
		/// left to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1919096196:
						return (double) this.level;
					case 1922843652:
						return (double) this.fusion;
					case 120:
						return (double) this.x;
					case 121:
						return (double) this.y;
					case 2097555612:
						return (double) this.health;
					case 501518447:
						return (double) this.damage;
					case 2085357187:
						return (double) this.savedHealth;
					case 183660:
						return (double) this.effectRange;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Names are pushed last-declared first, ending with heroId, and the base class then
		/// appends its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("activeAbilityBonusesIds");
				baseArr.push("abilityEffects");
				baseArr.push("skills");
				baseArr.push("effectRange");
				baseArr.push("savedHealth");
				baseArr.push("damage");
				baseArr.push("health");
				baseArr.push("y");
				baseArr.push("x");
				baseArr.push("fusion");
				baseArr.push("level");
				baseArr.push("def");
				baseArr.push("heroId");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
