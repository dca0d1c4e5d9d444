/*
 * Builds a row of star images under a horizontal layout group. The sprite and the number of stars
 * come from a serialized table indexed by value. Images created by earlier Init calls are reused,
 * and Clear destroys them all and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroStarsProgressBar : HeroStarsBase
	{
		[System.Serializable]
		public class StarsSpritesData
		{
			public Sprite StarSprite;
			public int StarCount;
		}
		
        [SerializeField]
        private StarsSpritesData[] _starSprites;
        
		private List<Image> _stars = new List<Image>();

		public override void Init(int value, TextAnchor alignment, Vector2? starImageSize = null)
		{
			// Container			
			var layout = gameObject.GetComponent<HorizontalLayoutGroup>();
			// A layout group is added if missing; children are not force-expanded, so each star
			// keeps the size set on its LayoutElement.
			if(layout == null)
				layout = gameObject.AddComponent<HorizontalLayoutGroup>();
			layout.childForceExpandWidth = false;
			layout.childForceExpandHeight = false;
			layout.childAlignment = alignment;

			// _stars array
			int count = _starSprites[value].StarCount;
			// The value indexes _starSprites directly, so it must lie within the array; for
			// example, value 2 uses entry 2's sprite and StarCount.
			for(int i = 0; i < count; ++i)
			{
				Image image;
				LayoutElement element;

				if(i < _stars.Count)
				{
					image = _stars[i];
					element = image.gameObject.GetComponent<LayoutElement>();
				}
				else
				{
					var starGo = new GameObject("Star");
					image = starGo.AddComponent<Image>();
					element = starGo.AddComponent<LayoutElement>();
					starGo.transform.SetParent(transform, false);
					_stars.Add(image);
				}

				image.sprite = _starSprites[value].StarSprite;
				// Without an explicit size, the sprite's rect sets both the minimum and the
				// preferred size. Otherwise both come from starImageSize, for example (32, 32).
				if(!starImageSize.HasValue)
				{
					image.SetNativeSize();
					element.preferredWidth = element.minWidth=image.sprite.rect.width;
					element.preferredHeight = element.minHeight = image.sprite.rect.height;
				}
				else
				{
					element.preferredWidth = element.minWidth = starImageSize.Value.x;
					element.preferredHeight = element.minHeight= starImageSize.Value.y;
				}
			}
		}

		public override void Clear()
		{
			foreach(var star in _stars)
			{
				Destroy(star.gameObject);
			}
			_stars.Clear();
		}

		private void OnDestroy()
		{
			_stars = null;
		}
	}
}
