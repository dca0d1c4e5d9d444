/*
 * Locale keys for troop templates: slot names and slot states, the template manager's titles, body
 * and help, the load, save and hire buttons, and alerts that heroes or units are unavailable.
 */
namespace Rambo.Gui.Controllers
{
    public static class TroopsTemplatesLocales
    {
        public const string SlotNameFormat = "troops_templates_slot_name_format";
        /// <summary>
        /// The empty and locked slot keys carry a mapLayouts prefix rather than the
        /// troops_templates prefix used by most keys here.
        /// </summary>
        public const string SlotEmpty = "mapLayouts_slot_empty";
        public const string SlotUnavailable = "mapLayouts_slot_locked";
        public const string AvailableSlotsPropertyName = "troops_template_property_name";
        public const string AvailableSlotsPropertyDesc = "troops_template_property_desc";
        public const string ManagerTitleDefault = "troops_templates_manager_title_default";
        /// <summary>
        /// The modified title is a format key, separate from the default title key.
        /// </summary>
        public const string ManagerTitleModifiedFormat = "troops_templates_manager_title_modified_format";
        public const string ManagerBody = "troops_templates_manager_body";
        public const string ManagerHelp = "troops_templates_manager_help";
        public const string LoadTemplateButton = "load_template";
        public const string SaveTemplateButton = "save_template";
        /// <summary>
        /// HireButton maps to the generic apply key.
        /// </summary>
        public const string HireButton = "apply";
        public const string NoSavedTemplates = "no_saved_templates";
        public const string SquadBufferTitle = "squad_number_format";
        public const string HeroIsAlreadySelected = "hero_is_already_selected";
        public const string HeroIsDead = "hero_dead";
        public const string HeroesAreUnavailableAlert = "killers_are_unavailable";
        public const string UnitsAreUnavailableAlert = "units_are_unavailable";
    }
}
