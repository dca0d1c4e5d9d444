/*
 * Locale keys for the NPC chain units dialog, and for messages when a hero is locked by the chain,
 * forbidden in it, or the squads are not staffed.
 */
namespace Rambo.Gui.Controllers
{
    public static class NpcChainLocales
    {
        public const string UnitsDialogTitleText = "npcchain_units_dialog_title"; 
        public const string UnitsDialogHelpText = "npcchain_squads_window_tooltip";
        public const string UnitsDialogBodyText = "npcchain_units_dialog_subtitle_hint";
        public const string UnitsDialogFooterText = "npcchain_units_warning";

        /// <summary>
        /// Parallels ClanWarTroopLocales.HeroSelectText, but with an npcchain key.
        /// </summary>
        public const string HeroSelectText = "npcchain_units_choose_hero";
        public const string HeroIsLockedByNpcChain = "hero_used_in_npc_chain";

        public const string HeroLockedByNpcChainDialogTitle = "hero_locked_by_npc_chain_dialog_title";
        public const string HeroLockedByNpcChainDialogText = "hero_locked_by_npc_chain_dialog_text";
        public const string NotStaffedText = "npcchain_squads_change_not_ready_hint";
        public const string HeroIsForbidden = "npcchain_units_dialog_unavailable_hero";
    }
}
