/*
 * Models hero ability effects as a Haxe-style enum on the haxe.lang runtime. The base
 * HeroAbilityEffect exposes one static factory per case, and each factory returns a sealed
 * subclass that passes its case index to the base constructor and keeps its arguments in readonly
 * fields. That index ties each subclass to its name in __hx_constructs, which getTag and toString
 * read. Every subclass overrides getParams, getTag, GetHashCode, Equals and toString in the same
 * way, differing only in index and field list. These types only carry values; nothing here applies
 * an effect to a battle.
 */
using System;
using haxe.root;

namespace evtedor.battle
{
	/// <summary>
	/// Common base of the 22 cases. Other code creates values through the static factories below,
	/// because the constructor is protected.
	/// </summary>
	public class HeroAbilityEffect : global::haxe.lang.Enum
	{
		
		/// <summary>
		/// Each factory only forwards its arguments to the matching subclass constructor. Nothing
		/// is checked, so a null stats object or a negative number is stored as given.
		/// </summary>
		public static global::evtedor.battle.HeroAbilityEffect Crit(global::evtedor.battle.CritStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_Crit(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect Splash(global::evtedor.battle.SplashStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_Splash(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect Berserk(global::evtedor.battle.BerserkStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_Berserk(stats);
		}
		
		
		/// <summary>
		/// Cases that take a plain int, like this one, keep the number unboxed in a field. It is
		/// boxed only when getParams, GetHashCode or toString builds an object array.
		/// </summary>
		public static global::evtedor.battle.HeroAbilityEffect Armor(int percent)
		{
			return new global::evtedor.battle.HeroAbilityEffect_Armor(percent);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect ReflectDamage(global::evtedor.battle.ReflectDamageStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_ReflectDamage(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect HitHeal(int percent)
		{
			return new global::evtedor.battle.HeroAbilityEffect_HitHeal(percent);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect DamageStun(global::evtedor.battle.DamageStunStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_DamageStun(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect DamageMissChance(global::evtedor.battle.DamageMissChanceStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_DamageMissChance(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect DamageAttackSlow(global::evtedor.battle.DamageAttackSlowStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_DamageAttackSlow(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect Evasion(global::evtedor.battle.EvasionStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_Evasion(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BoostArtillery(global::evtedor.battle.actions.ArtilleryBoostStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BoostArtillery(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BoostMedkit(int armor)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BoostMedkit(armor);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BoostFreeze(int armorReduction)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BoostFreeze(armorReduction);
		}
		
		
		/// <summary>
		/// Takes two values. This argument order is the order used by getParams, hashing, equality
		/// and toString of the subclass.
		/// </summary>
		public static global::evtedor.battle.HeroAbilityEffect BoostParatroops(int healthBonusPercent, global::evtedor.battle.DamageAttackSlowStats damageAttackSlow)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BoostParatroops(healthBonusPercent, damageAttackSlow);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BoostEnrage(int duration)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BoostEnrage(duration);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BuildingAttackBoost(global::evtedor.battle.BuildingAttackBoostStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BuildingAttackBoost(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BuildingImmortality(int duration)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BuildingImmortality(duration);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BuildingHitHeal(int percent)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BuildingHitHeal(percent);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect BuildingActionArmor(int armor)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BuildingActionArmor(armor);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect Militia(global::evtedor.battle.MilitiaStats stats)
		{
			return new global::evtedor.battle.HeroAbilityEffect_Militia(stats);
		}
		
		
		public static global::evtedor.battle.HeroAbilityEffect Resurrection(int selfHealPercent, int otherHealPercent)
		{
			return new global::evtedor.battle.HeroAbilityEffect_Resurrection(selfHealPercent, otherHealPercent);
		}
		
		
		/// <summary>
		/// The array reference passed here is kept as is, so later changes to that array by the
		/// caller show through mapItems.
		/// </summary>
		public static global::evtedor.battle.HeroAbilityEffect BuildingDamageStun(global::haxe.root.Array mapItems, int chance, int duration)
		{
			return new global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun(mapItems, chance, duration);
		}
		
		
		/// <summary>
		/// index is the case number handed to haxe.lang.Enum. It must equal the position of the
		/// case's name in __hx_constructs.
		/// </summary>
		protected HeroAbilityEffect(int index) : base(index)
		{
		}
		
		
		/// <summary>
		/// Case names in index order, from Crit at 0 to BuildingDamageStun at 21. Inserting or
		/// reordering a name shifts every getTag and toString result unless each subclass's base
		/// index and literal array index are changed with it.
		/// </summary>
		protected readonly static string[] __hx_constructs = new string[]{"Crit", "Splash", "Berserk", "Armor", "ReflectDamage", "HitHeal", "DamageStun", "DamageMissChance", "DamageAttackSlow", "Evasion", "BoostArtillery", "BoostMedkit", "BoostFreeze", "BoostParatroops", "BoostEnrage", "BuildingAttackBoost", "BuildingImmortality", "BuildingHitHeal", "BuildingActionArmor", "Militia", "Resurrection", "BuildingDamageStun"};
		
	}
	
	
	/// <summary>
	/// Case 0, holding one CritStats value. Its five overrides set the pattern that every later
	/// case repeats with its own index and fields.
	/// </summary>
	public sealed class HeroAbilityEffect_Crit : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_Crit(global::evtedor.battle.CritStats stats) : base(0)
		{
			this.stats = stats;
		}
		
		
		/// <summary>
		/// Builds a fresh one-element array on each call, so a caller that edits the array does not
		/// change stats.
		/// </summary>
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		/// <summary>
		/// __hx_constructs[0] is "Crit", the same number this class passes to base.
		/// </summary>
		public override string getTag()
		{
			return global::evtedor.battle.HeroAbilityEffect_Crit.__hx_constructs[0];
		}
		
		
		/// <summary>
		/// Hands the case index together with the parameters to the runtime hash helper, so equal
		/// effects of the same case give the helper the same input.
		/// </summary>
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(0, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			// The same instance is equal to itself without any field comparison.
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			// as yields null both for null and for any other case, such as a Splash built from the
			// same stats object, so effects of different cases never compare equal.
			global::evtedor.battle.HeroAbilityEffect_Crit o = (other as global::evtedor.battle.HeroAbilityEffect_Crit);
			// For a reference type, comparing with default is a null check.
			if (o == default(global::evtedor.battle.HeroAbilityEffect_Crit))
			{
				return false;
			}
			// The stats are compared with Type.enumEq rather than by reference identity.
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		/// <summary>
		/// The text is made from the tag name and the parameter values.
		/// </summary>
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_Crit.__hx_constructs[0], new object[]{this.stats});
		}
		
		
		/// <summary>
		/// readonly only fixes the reference; this class does not stop the stats object itself from
		/// being changed.
		/// </summary>
		public readonly global::evtedor.battle.CritStats stats;
		
	}
	
	
	/// <summary>
	/// Case 1, the same shape as Crit but carrying SplashStats.
	/// </summary>
	public sealed class HeroAbilityEffect_Splash : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_Splash(global::evtedor.battle.SplashStats stats) : base(1)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			// The literal 1 must stay in step with base(1) and with "Splash" at position 1 of
			// __hx_constructs.
			return global::evtedor.battle.HeroAbilityEffect_Splash.__hx_constructs[1];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			// A Crit or any other case fails this cast, so the method returns false even when the
			// stats match.
			global::evtedor.battle.HeroAbilityEffect_Splash o = (other as global::evtedor.battle.HeroAbilityEffect_Splash);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_Splash))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_Splash.__hx_constructs[1], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.SplashStats stats;
		
	}
	
	
	/// <summary>
	/// Case 2, carrying BerserkStats with the same equality and hashing rules as Crit.
	/// </summary>
	public sealed class HeroAbilityEffect_Berserk : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_Berserk(global::evtedor.battle.BerserkStats stats) : base(2)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			// Position 2 of __hx_constructs is "Berserk".
			return global::evtedor.battle.HeroAbilityEffect_Berserk.__hx_constructs[2];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(2, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_Berserk o = (other as global::evtedor.battle.HeroAbilityEffect_Berserk);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_Berserk))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_Berserk.__hx_constructs[2], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.BerserkStats stats;
		
	}
	
	
	/// <summary>
	/// Case 3, carrying a single int percent instead of a stats object.
	/// </summary>
	public sealed class HeroAbilityEffect_Armor : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_Armor(int percent) : base(3)
		{
			this.percent = percent;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			// percent is boxed into the object array, and callers get a copy of the number, not
			// the field.
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag()
		{
			return global::evtedor.battle.HeroAbilityEffect_Armor.__hx_constructs[3];
		}
		
		
		public override int GetHashCode()
		{
			// The hash input pairs index 3 with the number. Armor(10) and HitHeal(10) therefore
			// give the helper different inputs because their indices differ.
			return global::haxe.lang.Enum.paramsGetHashCode(3, new object[]{this.percent});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_Armor o = (other as global::evtedor.battle.HeroAbilityEffect_Armor);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_Armor))
			{
				return false;
			}
			// The ints are cast to object because enumEq takes object arguments here.
			if (! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (o.percent) ))) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_Armor.__hx_constructs[3], new object[]{this.percent});
		}
		
		
		public readonly int percent;
		
	}
	
	
	/// <summary>
	/// Case 4, carrying ReflectDamageStats.
	/// </summary>
	public sealed class HeroAbilityEffect_ReflectDamage : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_ReflectDamage(global::evtedor.battle.ReflectDamageStats stats) : base(4)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			// Index 4 maps to "ReflectDamage"; reordering the names array would break this lookup.
			return global::evtedor.battle.HeroAbilityEffect_ReflectDamage.__hx_constructs[4];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(4, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_ReflectDamage o = (other as global::evtedor.battle.HeroAbilityEffect_ReflectDamage);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_ReflectDamage))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_ReflectDamage.__hx_constructs[4], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.ReflectDamageStats stats;
		
	}
	
	
	/// <summary>
	/// Case 5, carrying an int percent just like Armor. The different case index keeps the two
	/// apart in Equals and hashing.
	/// </summary>
	public sealed class HeroAbilityEffect_HitHeal : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_HitHeal(int percent) : base(5)
		{
			this.percent = percent;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag()
		{
			return global::evtedor.battle.HeroAbilityEffect_HitHeal.__hx_constructs[5];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(5, new object[]{this.percent});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			// An Armor with the same percent fails this cast, so Armor(20) never equals
			// HitHeal(20).
			global::evtedor.battle.HeroAbilityEffect_HitHeal o = (other as global::evtedor.battle.HeroAbilityEffect_HitHeal);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_HitHeal))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (o.percent) ))) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_HitHeal.__hx_constructs[5], new object[]{this.percent});
		}
		
		
		public readonly int percent;
		
	}
	
	
	/// <summary>
	/// Case 6, carrying DamageStunStats.
	/// </summary>
	public sealed class HeroAbilityEffect_DamageStun : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_DamageStun(global::evtedor.battle.DamageStunStats stats) : base(6)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			// Index 6 maps to "DamageStun".
			return global::evtedor.battle.HeroAbilityEffect_DamageStun.__hx_constructs[6];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(6, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_DamageStun o = (other as global::evtedor.battle.HeroAbilityEffect_DamageStun);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_DamageStun))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_DamageStun.__hx_constructs[6], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.DamageStunStats stats;
		
	}
	
	
	/// <summary>
	/// Case 7, carrying DamageMissChanceStats.
	/// </summary>
	public sealed class HeroAbilityEffect_DamageMissChance : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_DamageMissChance(global::evtedor.battle.DamageMissChanceStats stats) : base(7)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			return global::evtedor.battle.HeroAbilityEffect_DamageMissChance.__hx_constructs[7];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(7, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_DamageMissChance o = (other as global::evtedor.battle.HeroAbilityEffect_DamageMissChance);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_DamageMissChance))
			{
				return false;
			}
			// The method returns false as soon as the stats differ; this is the only field to
			// check.
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_DamageMissChance.__hx_constructs[7], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.DamageMissChanceStats stats;
		
	}
	
	
	/// <summary>
	/// Case 8, carrying DamageAttackSlowStats. The same stats type also appears as the second field
	/// of BoostParatroops.
	/// </summary>
	public sealed class HeroAbilityEffect_DamageAttackSlow : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_DamageAttackSlow(global::evtedor.battle.DamageAttackSlowStats stats) : base(8)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			// Index 8 maps to "DamageAttackSlow".
			return global::evtedor.battle.HeroAbilityEffect_DamageAttackSlow.__hx_constructs[8];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(8, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_DamageAttackSlow o = (other as global::evtedor.battle.HeroAbilityEffect_DamageAttackSlow);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_DamageAttackSlow))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_DamageAttackSlow.__hx_constructs[8], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.DamageAttackSlowStats stats;
		
	}
	
	
	/// <summary>
	/// Case 9, carrying EvasionStats.
	/// </summary>
	public sealed class HeroAbilityEffect_Evasion : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_Evasion(global::evtedor.battle.EvasionStats stats) : base(9)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			// Index 9 maps to "Evasion".
			return global::evtedor.battle.HeroAbilityEffect_Evasion.__hx_constructs[9];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(9, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_Evasion o = (other as global::evtedor.battle.HeroAbilityEffect_Evasion);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_Evasion))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_Evasion.__hx_constructs[9], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.EvasionStats stats;
		
	}
	
	
	/// <summary>
	/// Case 10. Its stats type comes from the battle.actions namespace, unlike the other stats
	/// cases.
	/// </summary>
	public sealed class HeroAbilityEffect_BoostArtillery : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_BoostArtillery(global::evtedor.battle.actions.ArtilleryBoostStats stats) : base(10)
		{
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag()
		{
			// Index 10 maps to "BoostArtillery".
			return global::evtedor.battle.HeroAbilityEffect_BoostArtillery.__hx_constructs[10];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(10, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BoostArtillery o = (other as global::evtedor.battle.HeroAbilityEffect_BoostArtillery);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_BoostArtillery))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BoostArtillery.__hx_constructs[10], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.actions.ArtilleryBoostStats stats;
		
	}
	
	
	/// <summary>
	/// Case 11, carrying a single int named armor.
	/// </summary>
	public sealed class HeroAbilityEffect_BoostMedkit : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_BoostMedkit(int armor) : base(11)
		{
			this.armor = armor;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.armor});
		}
		
		
		public override string getTag()
		{
			return global::evtedor.battle.HeroAbilityEffect_BoostMedkit.__hx_constructs[11];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(11, new object[]{this.armor});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BoostMedkit o = (other as global::evtedor.battle.HeroAbilityEffect_BoostMedkit);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_BoostMedkit))
			{
				return false;
			}
			// The boxed ints are compared through enumEq, as in the other int cases.
			if (! (global::haxe.root.Type.enumEq(((object) (this.armor) ), ((object) (o.armor) ))) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BoostMedkit.__hx_constructs[11], new object[]{this.armor});
		}
		
		
		public readonly int armor;
		
	}
	
	
	/// <summary>
	/// Case 12, carrying an int armorReduction.
	/// </summary>
	public sealed class HeroAbilityEffect_BoostFreeze : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_BoostFreeze(int armorReduction) : base(12)
		{
			this.armorReduction = armorReduction;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array<object>(new object[]{this.armorReduction});
		}
		
		
		public override string getTag()
		{
			// Index 12 maps to "BoostFreeze".
			return global::evtedor.battle.HeroAbilityEffect_BoostFreeze.__hx_constructs[12];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(12, new object[]{this.armorReduction});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BoostFreeze o = (other as global::evtedor.battle.HeroAbilityEffect_BoostFreeze);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_BoostFreeze))
			{
				return false;
			}
			if (! (global::haxe.root.Type.enumEq(((object) (this.armorReduction) ), ((object) (o.armorReduction) ))) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BoostFreeze.__hx_constructs[12], new object[]{this.armorReduction});
		}
		
		
		public readonly int armorReduction;
		
	}
	
	
	/// <summary>
	/// Case 13 and the first case with two fields: an int bonus and a DamageAttackSlowStats value.
	/// </summary>
	public sealed class HeroAbilityEffect_BoostParatroops : global::evtedor.battle.HeroAbilityEffect
	{
		
		public HeroAbilityEffect_BoostParatroops(int healthBonusPercent, global::evtedor.battle.DamageAttackSlowStats damageAttackSlow) : base(13)
		{
			this.healthBonusPercent = healthBonusPercent;
			this.damageAttackSlow = damageAttackSlow;
		}
		
		
		public override global::haxe.root.Array getParams()
		{
			// The parameters are listed in constructor order, and the hash and toString use the
			// same order.
			return new global::haxe.root.Array<object>(new object[]{this.healthBonusPercent, this.damageAttackSlow});
		}
		
		
		public override string getTag()
		{
			return global::evtedor.battle.HeroAbilityEffect_BoostParatroops.__hx_constructs[13];
		}
		
		
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(13, new object[]{this.healthBonusPercent, this.damageAttackSlow});
		}
		
		
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BoostParatroops o = (other as global::evtedor.battle.HeroAbilityEffect_BoostParatroops);
			if (o == default(global::evtedor.battle.HeroAbilityEffect_BoostParatroops))
			{
				return false;
			}
			// The int is checked first; a mismatch there returns false before the stats comparison
			// runs.
			if (! (global::haxe.root.Type.enumEq(((object) (this.healthBonusPercent) ), ((object) (o.healthBonusPercent) ))) )
			{
				return false;
			}
			// Both fields must match for the effects to be equal.
			if (! (global::haxe.root.Type.enumEq(this.damageAttackSlow, o.damageAttackSlow)) )
			{
				return false;
			}
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BoostParatroops.__hx_constructs[13], new object[]{this.healthBonusPercent, this.damageAttackSlow});
		}
		
		
		public readonly int healthBonusPercent;
		
		public readonly global::evtedor.battle.DamageAttackSlowStats damageAttackSlow;
		
	}
	/// <summary>
	/// Case 14, carrying an int duration. From here on, Equals checks o == null directly and passes
	/// ints to enumEq without explicit casts, which behaves the same as the earlier classes.
	/// </summary>
	public sealed class HeroAbilityEffect_BoostEnrage : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_BoostEnrage(int duration) : base(14) {
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.duration});
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.HeroAbilityEffect_BoostEnrage.__hx_constructs[14];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(14, new object[]{this.duration});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BoostEnrage o = ( other as global::evtedor.battle.HeroAbilityEffect_BoostEnrage );
			if (( o == null )) {
				return false;
			}
			
			// duration is boxed implicitly for the object-typed enumEq.
			if (! (global::haxe.root.Type.enumEq(this.duration, o.duration)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BoostEnrage.__hx_constructs[14], new object[]{this.duration});
		}
		
		
		public readonly int duration;
		
	}
	/// <summary>
	/// Case 15, carrying BuildingAttackBoostStats.
	/// </summary>
	public sealed class HeroAbilityEffect_BuildingAttackBoost : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_BuildingAttackBoost(global::evtedor.battle.BuildingAttackBoostStats stats) : base(15) {
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag() {
			// Index 15 maps to "BuildingAttackBoost".
			return global::evtedor.battle.HeroAbilityEffect_BuildingAttackBoost.__hx_constructs[15];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(15, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BuildingAttackBoost o = ( other as global::evtedor.battle.HeroAbilityEffect_BuildingAttackBoost );
			if (( o == null )) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BuildingAttackBoost.__hx_constructs[15], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.BuildingAttackBoostStats stats;
		
	}
	/// <summary>
	/// Case 16, carrying an int duration. This is the same field shape as BoostEnrage, but the case
	/// index differs.
	/// </summary>
	public sealed class HeroAbilityEffect_BuildingImmortality : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_BuildingImmortality(int duration) : base(16) {
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.duration});
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.HeroAbilityEffect_BuildingImmortality.__hx_constructs[16];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(16, new object[]{this.duration});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			// A BoostEnrage with the same duration fails this cast, so the two cases never compare
			// equal.
			global::evtedor.battle.HeroAbilityEffect_BuildingImmortality o = ( other as global::evtedor.battle.HeroAbilityEffect_BuildingImmortality );
			if (( o == null )) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.duration, o.duration)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BuildingImmortality.__hx_constructs[16], new object[]{this.duration});
		}
		
		
		public readonly int duration;
		
	}
	/// <summary>
	/// Case 17, carrying an int percent.
	/// </summary>
	public sealed class HeroAbilityEffect_BuildingHitHeal : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_BuildingHitHeal(int percent) : base(17) {
			this.percent = percent;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag() {
			// Index 17 maps to "BuildingHitHeal".
			return global::evtedor.battle.HeroAbilityEffect_BuildingHitHeal.__hx_constructs[17];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(17, new object[]{this.percent});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BuildingHitHeal o = ( other as global::evtedor.battle.HeroAbilityEffect_BuildingHitHeal );
			if (( o == null )) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.percent, o.percent)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BuildingHitHeal.__hx_constructs[17], new object[]{this.percent});
		}
		
		
		public readonly int percent;
		
	}
	/// <summary>
	/// Case 18, carrying an int armor, the same field shape as BoostMedkit.
	/// </summary>
	public sealed class HeroAbilityEffect_BuildingActionArmor : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_BuildingActionArmor(int armor) : base(18) {
			this.armor = armor;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.armor});
		}
		
		
		public override string getTag() {
			// Index 18 maps to "BuildingActionArmor".
			return global::evtedor.battle.HeroAbilityEffect_BuildingActionArmor.__hx_constructs[18];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(18, new object[]{this.armor});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BuildingActionArmor o = ( other as global::evtedor.battle.HeroAbilityEffect_BuildingActionArmor );
			if (( o == null )) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.armor, o.armor)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BuildingActionArmor.__hx_constructs[18], new object[]{this.armor});
		}
		
		
		public readonly int armor;
		
	}
	/// <summary>
	/// Case 19, carrying MilitiaStats.
	/// </summary>
	public sealed class HeroAbilityEffect_Militia : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_Militia(global::evtedor.battle.MilitiaStats stats) : base(19) {
			this.stats = stats;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.stats});
		}
		
		
		public override string getTag() {
			// Index 19 maps to "Militia".
			return global::evtedor.battle.HeroAbilityEffect_Militia.__hx_constructs[19];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(19, new object[]{this.stats});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_Militia o = ( other as global::evtedor.battle.HeroAbilityEffect_Militia );
			if (( o == null )) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_Militia.__hx_constructs[19], new object[]{this.stats});
		}
		
		
		public readonly global::evtedor.battle.MilitiaStats stats;
		
	}
	/// <summary>
	/// Case 20, carrying two int percents, one for self and one for others.
	/// </summary>
	public sealed class HeroAbilityEffect_Resurrection : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_Resurrection(int selfHealPercent, int otherHealPercent) : base(20) {
			this.selfHealPercent = selfHealPercent;
			this.otherHealPercent = otherHealPercent;
		}
		
		
		public override global::haxe.root.Array getParams() {
			// Self comes before other here and in the hash, equality and toString.
			return new global::haxe.root.Array<object>(new object[]{this.selfHealPercent, this.otherHealPercent});
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.HeroAbilityEffect_Resurrection.__hx_constructs[20];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(20, new object[]{this.selfHealPercent, this.otherHealPercent});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_Resurrection o = ( other as global::evtedor.battle.HeroAbilityEffect_Resurrection );
			if (( o == null )) {
				return false;
			}
			
			// Both percents must match. Swapped values, such as (30, 50) against (50, 30), fail at
			// the first check.
			if (! (global::haxe.root.Type.enumEq(this.selfHealPercent, o.selfHealPercent)) ) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.otherHealPercent, o.otherHealPercent)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_Resurrection.__hx_constructs[20], new object[]{this.selfHealPercent, this.otherHealPercent});
		}
		
		
		public readonly int selfHealPercent;
		
		public readonly int otherHealPercent;
		
	}
	/// <summary>
	/// Case 21, the last in __hx_constructs, carrying an array plus two ints.
	/// </summary>
	public sealed class HeroAbilityEffect_BuildingDamageStun : global::evtedor.battle.HeroAbilityEffect {
		public HeroAbilityEffect_BuildingDamageStun(global::haxe.root.Array mapItems, int chance, int duration) : base(21) {
			this.mapItems = mapItems;
			this.chance = chance;
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			// The array goes in as its reference, so the returned list holds the same array object
			// that mapItems does.
			return new global::haxe.root.Array<object>(new object[]{this.mapItems, this.chance, this.duration});
		}
		
		
		public override string getTag() {
			// Index 21 maps to "BuildingDamageStun", the last name in the array.
			return global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun.__hx_constructs[21];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(21, new object[]{this.mapItems, this.chance, this.duration});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun o = ( other as global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun );
			if (( o == null )) {
				return false;
			}
			
			// The array is compared first with enumEq; chance and duration are checked only when
			// that passes.
			if (! (global::haxe.root.Type.enumEq(this.mapItems, o.mapItems)) ) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.chance, o.chance)) ) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.duration, o.duration)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun.__hx_constructs[21], new object[]{this.mapItems, this.chance, this.duration});
		}
		
		
		/// <summary>
		/// readonly fixes which array is held, but the array's contents can still change.
		/// </summary>
		public readonly global::haxe.root.Array mapItems;
		
		public readonly int chance;
		
		public readonly int duration;
		
	}
}
