/*
 * Slot that shows an assigned hero's icon and reports the hero id when clicked. ClearHero restores
 * the sprite captured at Init and hides the placement icon.
 */
using System;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class MineHeroElement : MonoBehaviour
	{
		public event Action<int?> ButtonClick;

		[SerializeField]
		private Image _heroIcon;

		[SerializeField]
		private Image _heroPlacmentIcon;


		private Sprite _initialImage;


		public int? HeroId { get; private set; }

		public void Init(string heroIconId, int heroId)
		{
			HeroId = heroId;
			// Remembered so ClearHero can put back the slot's empty image.
			_initialImage = _heroIcon.sprite;
			var resource = ResourceStorage.Instance.Get<Sprite>(heroIconId);
			resource.GetAsset(sprite => OnSpriteLoaded(sprite, _heroIcon));
			_heroPlacmentIcon.gameObject.SetActive(true);
		}

		public void ClearHero()
		{
			HeroId = null;
			_heroIcon.sprite = _initialImage;
			_heroIcon.SetNativeSize();
			_heroPlacmentIcon.gameObject.SetActive(false);
		}

		/// <summary>
		/// Keeps the current sprite if loading returned null, but resets the scale to one either
		/// way.
		/// </summary>
		private void OnSpriteLoaded(UnityEngine.Sprite sprite, UnityEngine.UI.Image image)
        {
			if (sprite != null)
			{
                image.sprite = sprite;
                image.SetNativeSize();
			}
            image.transform.localScale = Vector3.one;
		}
        
		/// <summary>
		/// Sends null when no hero is assigned.
		/// </summary>
		public void OnButtonClick()
		{
			if (ButtonClick != null)
			{
				ButtonClick(HeroId);
			}
		}
		
		private void OnDestroy()
		{
			ButtonClick = null;
        }
	}
}
