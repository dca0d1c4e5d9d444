namespace Rambo.Locales
{
	/// <summary>
	/// Localization keys as constants named by the key itself, so a misspelt key fails to compile
	/// rather than showing the key to the player. Only the keys the client reads through this
	/// class are listed.
	/// </summary>
	public class LocalizationKeys : LocaleKeysBase
	{
		public const string boost_hero_dialog_sacrifice_title = "boost_hero_dialog_sacrifice_title";
		public const string boost_hero_dialog_select_hero_hint = "boost_hero_dialog_select_hero_hint";
		public const string boost_hero_dialog_select_heroes_hint = "boost_hero_dialog_select_heroes_hint";
		public const string boost_hero_dialog_warning_heroes_for_rare_skill_selected = "boost_hero_dialog_warning_heroes_for_rare_skill_selected";
		public const string cancel_button = "cancel_button";
		public const string hero_rare_skill_random_refresh_confirm = "hero_rare_skill_random_refresh_confirm";
		public const string no_button = "no_button";
		public const string ok_button = "ok_button";
		public const string rare_hero_needed = "rare_hero_needed";
		public const string rare_skill_tab_title = "rare_skill_tab_title";
		public const string reset_rare_skill_question = "reset_rare_skill_question";
		public const string reset_rare_skill_title = "reset_rare_skill_title";
		public const string yes_button = "yes_button";
	}
}
