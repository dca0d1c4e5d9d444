/*
 * Fills one reward row with a sprite and a value formatted by SplitNumber. A "+bonus" label and an
 * optional tooltip are added only when the bonus is positive.
 */
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class PreviewRewardItem : MonoBehaviour
	{
		[SerializeField]
		private Image _resourceImage;

		[SerializeField]
		private Text _value;

		[SerializeField]
		private Text _bonus;

		[SerializeField]
		private ButtonHelpTooltip _tooltip;

		public void Init(Sprite sprite, int value, int bonus, LocalizedString bonusTooltip = null)
		{
			_resourceImage.sprite = sprite;
			_value.text = value.SplitNumber();
			// A zero or negative bonus leaves the bonus label's active state as it is.
			if (bonus > 0)
			{
				_bonus.gameObject.SetActive(true);
				_bonus.text = "+" + bonus;
				if (_tooltip != null)
				{
					_tooltip.SetText(bonusTooltip);
				}
			}
		}
	}
}
