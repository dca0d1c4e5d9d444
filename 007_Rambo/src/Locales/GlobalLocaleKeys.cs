/*
 * Holds the localization keys shared by common dialog buttons as string constants, grouped under
 * LocaleKeysBase.
 */
namespace Rambo.Locales
{
	public class GlobalLocaleKeys : LocaleKeysBase
	{
		public  const string Close_button = "close_button";
		public  const string Go_home = "go_home";
		public  const string Goto_button = "goto_button";
		public  const string OkButton = "ok_button";
		public  const string YesButton = "yes_button";
		public  const string NoButton = "no_button";
		public  const string ContinueButton = "continue_button";
		public  const string CancelButton = "cancel_button";
	}
}
