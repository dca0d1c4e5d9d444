/*
 * Holds a display value and its color, converted from a hex integer; a non-empty string converts
 * implicitly into an UpgradeIncreaseData.
 */
using UnityEngine;
using System;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Gui.Data
{
	public abstract class InfoDetailsIncreaseData
	{
		public readonly string Value;
		public readonly Color Color;

		protected InfoDetailsIncreaseData(string value, int color)
		{
			Value = value;
			Color = Converter.HexToColor(color);
		}

		public static implicit operator InfoDetailsIncreaseData(string s)
		{
			// Null or empty text yields no increase object.
			if (String.IsNullOrEmpty(s))
			{
				return null;
			}

			return new UpgradeIncreaseData(s);
		}

		public virtual LocalizedString Hint
		{
			get
			{
				return null;
			}
		}
	}
}
