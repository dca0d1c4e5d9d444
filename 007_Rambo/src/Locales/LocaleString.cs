/*
 * Immutable value type that wraps one localization key. Value, GetValueWithArgs and GetPluralForm
 * each pass the key to LocalizedStringExtensions at call time, so this struct caches nothing.
 */
using System;
using JetBrains.Annotations;
using Elravan.Locale;

namespace Rambo.Locales
{
	public struct LocaleString
	{
		private readonly string _key;

		public LocaleString(string key)
		{
			_key = key;
		}

		public String Key { get { return _key; } }

		public LocalizedString Value { get { return LocalizedStringExtensions.Localize(_key); } }

		[Pure]
		public String GetValueWithArgs(params object[] args)
		{
			return LocalizedStringExtensions.Localize(_key, args);
		}

		[Pure]
		public String GetPluralForm(int count, string suffix = "")
		{
			return LocalizedStringExtensions.LocalizeAsPlural(_key, count, suffix);
		}
	}
}
