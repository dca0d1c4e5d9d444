using Elravan.Locale;
using Rambo.Gui.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Data
{
	/// <summary>
	/// One row of an item's details: its icon, label and value, the bonus that an upgrade or a hero
	/// adds to it in the bonus's colour, and a tooltip with the row's hint.
	/// </summary>
	public class InfoDetailsElement : MonoBehaviour
	{
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private Text _label;
		[SerializeField]
		private Text _value;
		[SerializeField]
		private Text _increase;
		[SerializeField]
		private ButtonHelpTooltip _tooltip;

		/// <summary>
		/// The icon is the map's sprite under the entry's icon id, or else loaded by that id.
		/// </summary>
		public void Init(ItemDetailsEntry entry, SpritesMap spritesMap = null)
		{
			Sprite icon = null;
			if (spritesMap != null && !string.IsNullOrEmpty(entry.IconId))
			{
				icon = spritesMap.GetSprite(entry.IconId);
			}

			Init(entry.Label, entry.Value, entry.Hint, entry.Increase, icon);

			if (icon == null && !string.IsNullOrEmpty(entry.IconId))
			{
				_icon.gameObject.SetActive(true);
				_icon.SetLoadableSprite(entry.IconId);
			}
		}

		public void Init(string label, string value, LocalizedString hint, InfoDetailsIncreaseData increase, Sprite icon)
		{
			_label.text = label;
			_value.text = value;

			_icon.gameObject.SetActive(icon != null);
			_icon.sprite = icon;

			_increase.gameObject.SetActive(increase != null);
			if (increase != null)
			{
				_increase.text = increase.Value;
				_increase.color = increase.Color;
			}

			var tooltipText = hint;
			if (increase != null && increase.Hint != null)
			{
				tooltipText = hint != null ? ((string)hint + "\n" + (string)increase.Hint).AsLocalized() : increase.Hint;
			}

			_tooltip.enabled = tooltipText != null;
			if (tooltipText != null)
			{
				_tooltip.SetText(tooltipText);
			}
		}

		public void SetValueColor(Color color)
		{
			_value.color = color;
		}

		public void HideTooltip()
		{
			_tooltip.Hide();
		}
	}
}
