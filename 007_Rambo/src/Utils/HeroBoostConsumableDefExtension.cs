using lanvetor.rambo.defData;

using Elravan.Auth;

namespace Rambo.Utils
{
	/// <summary>
	/// Type checks compare the def's type string exactly and are case-sensitive.
	/// </summary>
	public static class HeroBoostConsumableDefExtension
	{
		#region Public methods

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

		#endregion
	}
}
