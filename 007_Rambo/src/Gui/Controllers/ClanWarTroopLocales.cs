/*
 * Locale keys for the clan war troop screens, grouped by dialog: adding attacks, a bad replay,
 * confirming a hero, and the main units dialog. Further keys cover attack targets, results and
 * hero selection.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public static class ClanWarTroopLocales
    {
        /// <summary>
        /// Keys for the dialog about adding attacks, whose body key points to building a workshop.
        /// </summary>
        public static class AddAttackDialog
        {
            public const string Title = "clan_war_attack_dialog_add_title";
            public const string Text = "clan_war_build_workshop_to_add_attack_materials";
            /// <summary>
            /// These button keys are generic captions rather than clan-war ones, so editing their
            /// text changes every place that looks up the same key.
            /// </summary>
            public const string YesButton = "close_button";
            public const string NoButton = "goto_button";
        }

        public static class BadReplayDialog
        {
            public const string Title = "clan_war_units_badreplay_title";
            public const string Text = "clan_war_units_badreplay_text";
            public const string OkButton = "ok_button";
        }

        public static class ConfirmHeroDialog
        {
            public const string Title = "clan_war_units_choose_hero_title";
            public const string Text = "clan_war_units_choose_hero_desc";
            public const string YesButton = "change_hero_place_button";
            public const string NoButton = "cancel_button";
        }

        public static class Dialog
        {
            public const string Title = "clan_war_units_title";
            public const string Help = "clan_squads_window_tooltip";
            public const string RemaningTimeFormat = "clan_war_time_remain_until_attacks_available";
            public const string UnusedHero = "clan_war_hero_unused";
            public const string HireButton = "clan_war_hire_button";
            /// <summary>
            /// AttackButton reuses the generic accept key, and ReplayButton reuses the playback
            /// title key.
            /// </summary>
            public const string AttackButton = "accept_button";
            public const string AddAttackButton = "clan_war_attack_counter_dialog_add_button";
            public const string ReplayButton = "playback_title";
        }

        public const string CarrierAttackTarget = "attack_target_carrier";
        public const string WinAttackResult = "attack_win";
        public const string FailAttackResult = "attack_fail";
        public const string HeroIsAlreadyUsed = "clan_war_units_choose_hero_already_used";
        public const string HeroSelectText = "clan_war_units_choose_hero";
    }
}
