/*
 * Logo item whose data is a sprite name, resolved through a lookup injected by SetEnvironment.
 * SetEnvironment must run before Init for the sprite and scale to apply. Without it, the image
 * keeps its current sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Clans
{
	public class LogoSpriteElement : LogoPartElement<string>
	{
		[SerializeField]
		private Vector2 _padding;

		private Func<string, Sprite> _spritesMapHandler;
		private Vector3 _scale;

		public void SetEnvironment(Func<string, Sprite> spritesMapHandler, float scale)
		{
			_spritesMapHandler = spritesMapHandler;
			_scale = Vector3.one * scale;
		}

		public override void Init(string sprite)
		{
			base.Init(sprite);

			if (_spritesMapHandler != null)
			{
				_image.sprite = _spritesMapHandler(sprite);
				_image.SetNativeSize();
				_image.transform.localScale = _scale;
			}

			var layout = GetComponent<LayoutElement>();
			// The highlight takes the layout size minus padding on each side. For example,
			// minWidth 120 with padding.x 10 gives a highlight 100 wide.
			_selectedObject.rectTransform.sizeDelta = new Vector2(layout.minWidth - _padding.x * 2f, layout.minHeight - _padding.y * 2f);
		}

		private void OnDestroy()
		{
			_spritesMapHandler = null;
		}

		public override void Clear()
		{
			_selectedObject.gameObject.SetActive(false);
		}
	}
}
