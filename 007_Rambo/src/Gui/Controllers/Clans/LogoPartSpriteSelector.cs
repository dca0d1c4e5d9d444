/*
 * Sprite-name variant of the logo part selector. Each created element gets a sprite lookup from a
 * hidden, lazily instantiated sprite container plus a scale, and joins the selection group. The
 * left and right buttons shift the frame by one item width and snap it to a multiple of that
 * width.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Elements;
using Rambo.Clan;

namespace Rambo.Gui.Controllers.Clans
{
	internal class LogoPartSpriteSelector : LogoPartSelector<string>
	{
		[SerializeField]
		private SpritesContainer _spritesMapPrefab;

		[SerializeField]
		protected HorizontalLayoutGroup _frame;

		[SerializeField]
		private float _itemsScale;

		private SpritesContainer _spritesMap;
		private SpritesContainer SpritesMap
		{
			get
			{
				if (_spritesMap == null)
				{
					_spritesMap = _spritesMapPrefab.gameObject.InstantiateInParent<SpritesContainer>(transform, false);
					_spritesMap.gameObject.SetActive(false);
				}

				return _spritesMap;
			}
		}

		public override ICarouselItem<string> Create(RectTransform parent)
		{
			var element = (LogoSpriteElement)base.Create(parent);

			element.SetEnvironment(SpritesMap.GetSprite, _itemsScale);

			_group.Add(element);

			return element;
		}

		public void OnLeftClicked()
		{
			DescreteScroll(1);
		}

		public void OnRightClicked()
		{
			DescreteScroll(-1);
		}

		private void DescreteScroll(int direction)
		{
			var position = ((RectTransform)_frame.transform).anchoredPosition;
			// Example with width 100 at x = -130: left gives round((-130+100)/100) = round(-0.3) =
			// 0, so x = 0. Right gives round(-2.3) = -2, so x = -200.
			var x = _itemWidth * Mathf.RoundToInt((position.x + Mathf.Sign(direction) * _itemWidth) / _itemWidth);

			((RectTransform)_frame.transform).anchoredPosition = new Vector2(x, position.y);
		}
	}
}
