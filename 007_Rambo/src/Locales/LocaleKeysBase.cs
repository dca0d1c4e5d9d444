/*
 * Empty base class that key-constant classes such as GlobalLocaleKeys derive from.
 */
namespace Rambo.Locales
{
	public class LocaleKeysBase
	{
	}

}
