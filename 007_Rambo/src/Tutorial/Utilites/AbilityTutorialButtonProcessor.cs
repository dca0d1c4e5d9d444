namespace Rambo.Tutorial.Utilites
{
    /// <summary>
    /// Names for the ability tutorial's buttons: the hero the abilities tutorial works on, picked
    /// when the stage runs (by the hero abilities helper) and named by alias in the stage script.
    /// </summary>
    public class AbilityTutorialButtonProcessor : ButtonNameProcessor
    {
        public const string AbilityHeroAlias = "{abilityHero}";

        public int? HeroId { get; set; }

        public string GetName(string alias)
        {
            if (alias == AbilityHeroAlias && HeroId.HasValue)
                return SkillTutorialButtonProcessor.HeroButtonName(HeroId.Value);
            return alias;
        }

        public bool HasOverride(string alias)
        {
            return alias == AbilityHeroAlias && HeroId.HasValue;
        }
    }
}
