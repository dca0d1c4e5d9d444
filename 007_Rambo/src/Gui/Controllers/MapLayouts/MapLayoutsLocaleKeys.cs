/*
 * Holds the localisation keys of the map layouts dialog as constants, each value being the key
 * string itself. MapLayoutsDialog passes several of these keys as string literals, so changing a
 * value here does not reach those calls.
 */
using Rambo.Locales;

namespace Rambo.Gui.Controllers.MapLayouts
{
	public class MapLayoutsLocaleKeys : LocaleKeysBase
	{
		public const string MapLayouts_descr = "mapLayouts_descr";

		public const string MapLayouts_title = "mapLayouts_title";

		public const string MapLayouts_overwrite_confirm_title = "mapLayouts_overwrite_confirm_title";

		public const string MapLayouts_overwrite_confirm_text = "mapLayouts_overwrite_confirm_text";

		public const string MapLayouts_overwrite_confirm_ok = "mapLayouts_overwrite_confirm_ok";

		/// <summary>
		/// The load confirmation dialog also uses this key for its cancel button.
		/// </summary>
		public const string MapLayouts_overwrite_confirm_cancel = "mapLayouts_overwrite_confirm_cancel";

		public const string MapLayouts_button_load = "mapLayouts_button_load";

		public const string MapLayouts_button_save = "mapLayouts_button_save";

		public const string MapLayouts_button_overwrite = "mapLayouts_button_overwrite";

		/// <summary>
		/// The dialog title joins this text, a space and the one-based slot number.
		/// </summary>
		public const string MapLayouts_slot_prefix = "mapLayouts_slot_prefix";

		public const string MapLayouts_slot_empty = "mapLayouts_slot_empty";

		public const string MapLayouts_slot_locked = "mapLayouts_slot_locked";

		public const string MapLayouts_load_confirm_title = "mapLayouts_load_confirm_title";

		public const string MapLayouts_load_confirm_text = "mapLayouts_load_confirm_text";

		public const string MapLayouts_load_confirm_ok = "mapLayouts_load_confirm_ok";

		/// <summary>
		/// Shown both when a slot's layout cannot be merged and when Apply is pressed on such a
		/// slot.
		/// </summary>
		public const string MapLayouts_lack_of_space = "mapLayouts_lack_of_space";

		public const string MapLayouts_already_in_use = "mapLayouts_already_in_use";

		public const string MapLayouts_help_text = "mapLayouts_help_text";
	}
}
