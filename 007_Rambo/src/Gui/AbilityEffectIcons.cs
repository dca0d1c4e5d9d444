/*
 * Asset that holds one sprite per ability effect and translates between effects, string icon ids
 * and sprites. GetIconIdForEffect builds an id from the shared prefix and a sprite name.
 * GetSpriteForIconId turns such an id back into the matching sprite field. IsAbilityEffectIconId
 * tells these ids apart from others by their prefix. Both mappings must be edited together, since
 * an id that one produces and the other lacks yields a null sprite.
 */
using UnityEngine;
using lanvetor.rambo.defData;

namespace Rambo.Gui {
	public class AbilityEffectIcons : ScriptableObject
	{
		/// <summary>
		/// This must stay a constant, because the switch in GetSpriteForIconId uses it in its case
		/// labels.
		/// </summary>
		private const string IconAttribute = "ability_effect_icon_";
		
		/// <summary>
		/// These fields are assigned on the asset. Their names match the id suffixes looked up
		/// below, except for the two armored-car sprites.
		/// </summary>
		public Sprite boostAttack;
		public Sprite boostHealth;
		public Sprite crit;
		public Sprite splash;
		public Sprite berserk;
		public Sprite armor;
		public Sprite reflectDamage;
		public Sprite hitHeal;
		public Sprite damageStun;
		public Sprite damageMissChance;
		public Sprite damageAttackSlow;
		public Sprite evasion;
		public Sprite boostArtillery;
		public Sprite boostMedkit;
		public Sprite boostFreeze;
		public Sprite boostParatroops;
		public Sprite buildingAttackBoost;
		public Sprite buildingShield;
		public Sprite buildingHitHeal;
		public Sprite buildingActionArmor;
		public Sprite militia;
		public Sprite resurrection;
		public Sprite armoredCarGroupCount;
		public Sprite armoredCarGroup;
	
		/// <summary>
		/// Calls StartsWith directly, so a null iconId throws.
		/// </summary>
		public static bool IsAbilityEffectIconId( string iconId )
		{
			return iconId.StartsWith(IconAttribute);
		}
	
		/// <summary>
		/// Checks fields in a fixed order and returns the first one set, so an effect with both
		/// boostAttack and crit gets the boostAttack id. Nullable value fields are tested with
		/// HasValue and the rest against null. Returns null when no field is set.
		/// </summary>
		public static string GetIconIdForEffect( HeroAbilityEffect effect)
		{
			if (effect.boostAttack.HasValue)		return IconAttribute + "boostAttack";
			if (effect.boostHealth.HasValue)		return IconAttribute + "boostHealth";
			if (effect.crit != null)				return IconAttribute + "crit";
			if (effect.splash != null)				return IconAttribute + "splash";
			if (effect.berserk != null)				return IconAttribute + "berserk";
			if (effect.armor.HasValue)				return IconAttribute + "armor";
			if (effect.reflectDamage != null)		return IconAttribute + "reflectDamage";
			if (effect.hitHeal.HasValue)			return IconAttribute + "hitHeal";
			if (effect.damageStun != null)			return IconAttribute + "damageStun";
			if (effect.damageMissChance != null)	return IconAttribute + "damageMissChance";
			if (effect.damageAttackSlow != null)	return IconAttribute + "damageAttackSlow";
			if (effect.evasion != null)				return IconAttribute + "evasion";
			if (effect.boostArtillery != null)		return IconAttribute + "boostArtillery";
			if (effect.boostMedkit != null)			return IconAttribute + "boostMedkit";
			if (effect.boostFreeze != null)			return IconAttribute + "boostFreeze";
			if (effect.boostParatroops != null)			return IconAttribute + "boostParatroops";
			if (effect.buildingAttackBoost != null)		return IconAttribute + "buildingAttackBoost";
			// The id names the sprite, not the effect field: buildingImmortality maps to the
			// buildingShield sprite.
			if (effect.buildingImmortality != null)		return IconAttribute + "buildingShield";
			if (effect.buildingHitHeal != null)			return IconAttribute + "buildingHitHeal";
			if (effect.buildingActionArmor != null)			return IconAttribute + "buildingActionArmor";
			if (effect.militia != null)				return IconAttribute + "militia";
			if (effect.resurrection != null)		return IconAttribute + "resurrection";
			return null;
		}
	
		/// <summary>
		/// Unknown ids, including null, fall to the default case and return null. The two
		/// armored-car ids are not produced by GetIconIdForEffect, and they use a dotted suffix
		/// rather than a field name.
		/// </summary>
		public Sprite GetSpriteForIconId(string iconId)
		{
			switch ( iconId )
			{
				case IconAttribute + "boostAttack":
					return boostAttack;
				case IconAttribute + "boostHealth":
					return boostHealth;
				case IconAttribute + "crit":
					return crit;
				case IconAttribute + "splash":
					return splash;
				case IconAttribute + "berserk":
					return berserk;
				case IconAttribute + "armor":
					return armor;
				case IconAttribute + "reflectDamage":
					return reflectDamage;
				case IconAttribute + "hitHeal":
					return hitHeal;
				case IconAttribute + "damageStun":
					return damageStun;
				case IconAttribute + "damageMissChance":
					return damageMissChance;
				case IconAttribute + "damageAttackSlow":
					return damageAttackSlow;
				case IconAttribute + "evasion":
					return evasion;
				case IconAttribute + "boostArtillery":
					return boostArtillery;
				case IconAttribute + "boostMedkit":
					return boostMedkit;
				case IconAttribute + "boostFreeze":
					return boostFreeze;
				case IconAttribute + "boostParatroops":
					return boostParatroops;
				case IconAttribute + "buildingAttackBoost":
					return buildingAttackBoost;
				case IconAttribute + "buildingShield":
					return buildingShield;
				case IconAttribute + "buildingHitHeal":
					return buildingHitHeal;
				case IconAttribute + "buildingActionArmor":
					return buildingActionArmor;
				case IconAttribute + "militia":
					return militia;
				case IconAttribute + "resurrection":
					return resurrection;
				case IconAttribute + "armoredCar.groupCount":
					return armoredCarGroupCount;
				case IconAttribute + "armoredCar.groupIcon":
					return armoredCarGroup;
				default:
					return null;
			}
		}
	}
}
