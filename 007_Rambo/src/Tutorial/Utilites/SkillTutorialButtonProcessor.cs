using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Tutorial.Utilites
{
    /// <summary>
    /// Names for the skill tutorial's buttons, which depend on the heroes the player has: the
    /// hero the skill is taught to and the hero to sacrifice for it are picked when the stage runs
    /// (by the skills helper), and the stage script names them by alias.
    /// </summary>
    public class SkillTutorialButtonProcessor : ButtonNameProcessor
    {
        public const string SkillHeroAlias = "{skillHero}";
        public const string SacrificeHeroAlias = "{sacrificeHero}";

        public SkillTutorialButtonProcessor(ISharedLogic logic, IGuiManager guiManager)
        {
        }

        /// <summary>
        /// The hero the skill tutorial works on; none until the stage picks one.
        /// </summary>
        public int? SkillHeroId { get; set; }

        /// <summary>
        /// The own hero the stage has the player sacrifice.
        /// </summary>
        public int? SacrificeHeroId { get; set; }

        public string GetName(string alias)
        {
            if (alias == SkillHeroAlias && SkillHeroId.HasValue)
                return HeroButtonName(SkillHeroId.Value);
            if (alias == SacrificeHeroAlias && SacrificeHeroId.HasValue)
                return HeroButtonName(SacrificeHeroId.Value);
            return alias;
        }

        public bool HasOverride(string alias)
        {
            return alias == SkillHeroAlias && SkillHeroId.HasValue ||
                   alias == SacrificeHeroAlias && SacrificeHeroId.HasValue;
        }

        /// <summary>
        /// Hero entries of the hero lists and the sacrifice lists are named "hero-" and the id.
        /// </summary>
        public static string HeroButtonName(int heroId)
        {
            return "hero-" + heroId;
        }
    }
}
