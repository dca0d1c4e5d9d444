/*
 * Activates the item for one hero at battle end, sets its icon sprite through a load callback, and
 * greys the icon out when the hero is dead.
 */
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class BattleEndDialogHeroExpItem : MonoBehaviour
	{
		[SerializeField] private Image _icon;

		public void Init(string icon, bool dead)
		{
			gameObject.SetActive(true);
			var sprite = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(icon);
			sprite.GetAsset(sprite1 => 
			{
				_icon.sprite = sprite1;
			});

			if (dead)
			{
				GuiEffect.Desaturate(_icon.gameObject, this, true, null);
			}
		}
	}
}
