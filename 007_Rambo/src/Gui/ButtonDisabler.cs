/*
 * Disables a button by removing its click listeners and fading its tint to white over a serialized
 * number of seconds. Disable moves the image color into a copy of its material. LateUpdate then
 * lerps that material color each frame until the time has passed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    public class ButtonDisabler : MonoBehaviour
	{
		[SerializeField]
		private float _fadeInSecs;
		
		private Color _color;
		private Button _button;
		private bool _isFading;
		private float _time;

		private Button Button
		{
			get
			{
				if (_button == null)
				{
					_button = GetComponent<Button>();
				}
				return _button;
			}
		}

		public void Disable()
		{
			// Works on a copy so the tint change does not reach other images sharing the material.
			Material copy = Instantiate(Button.image.material);
			copy.name = Button.image.material.name + "-" + "COPY";
			Button.image.material = copy;
			
			_color = Button.image.color;
			Button.image.color = Color.white;
			Button.image.material.SetColor("_Color", _color);
			Button.onClick = new Button.ButtonClickedEvent();

			_time = Time.time;
			_isFading = true;
		}

		private void LateUpdate()
		{
			if (!_isFading)
			{
				return;
			}

			float delta = Time.time - _time;
			if (delta <= _fadeInSecs)
			{
				Color color = Color.Lerp(_color, Color.white, delta / _fadeInSecs);
				Button.image.material.SetColor("_Color", color);
			} else
			{
				Button.image.material.SetColor("_Color", Color.white);
				_isFading = false;
			}
		}
	}
}
