/*
 * Locale keys for the available clan war attacks, and for telling the player a hero is locked
 * during a clan war, either in general or naming one hero.
 */
namespace Rambo.Gui.Controllers.Clans;
public static class ClanWarLocales
{
    public const string AvailableAttacksPropertyName = "clan_war_attacks_available_property_name";
    public const string AvailableAttacksPropertyDesc = "clan_war_attacks_available_property_desc";

    public const string HeroIsLockedByClanWar = "hero_used_in_clan_war";

    public const string HeroIsLockedByClanWarDialogTitle = "hero_locked_during_war_title";
    public const string HeroIsLockedByClanWarDialogText = "hero_locked_during_war";
    public const string ConcreteHeroIsLockedByClanWarDialogText = "concrete_hero_locked_during_war";
}
