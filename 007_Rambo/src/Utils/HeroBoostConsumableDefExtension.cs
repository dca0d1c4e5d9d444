using lanvetor.rambo.defData;

using Elravan.Auth;

namespace Rambo.Utils
{
	/// <summary>
	/// Type checks compare the def's type string exactly and are case-sensitive.
	/// </summary>
	public static class HeroBoostConsumableDefExtension
	{
		/// <summary>
		/// The materials the workshop crafts for an event of their own: the clan war, the clan
		/// headhunting and the nightmare chains.
		/// </summary>
		public enum SpecialMatirials
		{
			None,
			ClanWarMaterial,
			ClanHhMaterial,
			NightmareMaterial,
		}

		#region Public methods

		/// <summary>
		/// The event a craftable consumable belongs to, None for an ordinary one.
		/// </summary>
		public static SpecialMatirials IsSpecialMatirial(this HeroBoostConsumableDef data)
		{
			if (data.IsClanMaterial())
			{
				return SpecialMatirials.ClanWarMaterial;
			}

			if (data.IsClanHhConsumable())
			{
				return SpecialMatirials.ClanHhMaterial;
			}

			if (data.IsNightmareConsumable())
			{
				return SpecialMatirials.NightmareMaterial;
			}

			return SpecialMatirials.None;
		}

		/// <summary>
		/// The consumable a clan headhunting battle costs; the shared logic counts it among the
		/// clan consumables.
		/// </summary>
		public static bool IsClanHhConsumable(this HeroBoostConsumableDef data)
		{
			return data.type == "clanHhConsumable";
		}

		/// <summary>
		/// The consumable a nightmare chain battle costs; its type is named like its id.
		/// </summary>
		public static bool IsNightmareConsumable(this HeroBoostConsumableDef data)
		{
			return data.type == "nightmareConsumable";
		}

		public static bool IsClanMaterial(this HeroBoostConsumableDef data)
		{
            return data.type == "clanmaterial";
		}

		public static bool IsMedal(this HeroBoostConsumableDef data)
		{
            return data.type == "medal";
		}

		public static bool IsMaterial(this HeroBoostConsumableDef data)
		{
            return data.type == "material";
		}

		public static bool IsExpertiseCard(this HeroBoostConsumableDef data)
		{
			return data.type == "expertiseCard";
		}

		public static bool IsLotteryToken(this HeroBoostConsumableDef data)
		{
			return data.type == "lotteryToken";
		}

		public static bool IsHeroAbilityCard(this HeroBoostConsumableDef data)
		{
			return data.type == "heroAbilityCard";
		}

		public static bool IsAbilityDice(this HeroBoostConsumableDef data)
		{
			return data.type == "abilityDice";
		}

		public static bool IsSkillUpgradeConsumable(this HeroBoostConsumableDef data)
		{
			return data.type == "skillUpgrade";
		}

		/// <summary>
		/// A blueprint the guerilla facility builds a transient building from; rewards show it
		/// among the resources.
		/// </summary>
		public static bool IsTransientBuildingBlueprint(this HeroBoostConsumableDef data)
		{
			return data.type == "transientBuildingBlueprint";
		}

		/// <summary>
		/// The tooltip key the battle end dialog shows for the consumable: its description.
		/// </summary>
		public static string BattleEndDescription(this HeroBoostConsumableDef data)
		{
			return data.desc;
		}

		#endregion
	}
}
