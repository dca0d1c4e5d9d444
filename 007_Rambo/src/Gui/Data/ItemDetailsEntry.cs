/*
 * Describes one row of an item details list: either a value row with label, icon, hint and
 * optional increase, or a header row carrying only a label, built through CreateHeader.
 */
using Elravan.Locale;

namespace Rambo.Gui.Data
{
	public class ItemDetailsEntry
	{
		/// <summary>
		/// Private so that header rows come only from CreateHeader, whose initializer sets the
		/// private setters.
		/// </summary>
		private ItemDetailsEntry()
		{
		}

		public ItemDetailsEntry(LocalizedString label, string iconId, string value, LocalizedString hint, InfoDetailsIncreaseData increase = null)
		{
			Label = label;
			IconId = iconId;
			Value = value;
			Hint = hint;
			Increase = increase;
		}

		public bool IsHeader { get; private set; }

		public LocalizedString Label { get; private set; }
		public string IconId { get; private set; }
		public string Value { get; private set; }
		public LocalizedString Hint { get; private set; }
		public InfoDetailsIncreaseData Increase { get; private set; }

		public override string ToString()
		{
			return string.Format("{0}: {1} +{2} | {3}", Label, Value, Increase == null ? "0" : Increase.Value + "(" + (string)Increase.Hint + ")", Hint);
		}

		public static ItemDetailsEntry CreateHeader(LocalizedString label)
		{
			return new ItemDetailsEntry
			{
				IsHeader = true,
				Label = label
			};
		}
	}
}
