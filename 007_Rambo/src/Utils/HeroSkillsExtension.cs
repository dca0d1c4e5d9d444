using lanvetor.rambo.defData;

namespace Rambo.Utils
{
	/// <summary>
	/// One check per skill type string; a def matches at most one of them.
	/// </summary>
	public static class HeroSkillsExtension
	{
		#region Public methods

		public static bool IsAttack(this HeroSkillDef def)
		{
            return def.type == "attack";
		}

		public static bool IsDefense(this HeroSkillDef def)
		{
            return def.type == "defense";
		}

        public static bool IsClan(this HeroSkillDef def)
		{
            return def.type == "clan";
		}

        public static bool IsTrainer(this HeroSkillDef def)
		{
            return def.type == "trainer";
		}

		#endregion
	}
}
