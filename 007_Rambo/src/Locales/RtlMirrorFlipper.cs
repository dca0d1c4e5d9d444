/*
 * Mirrors a UI hierarchy horizontally on Start when the current locale is right-to-left, or always
 * when _debugFlip is set. The target gets a negated x scale around a centred pivot. Each back-flip
 * element is negated again so it reads normally, mirrored BidirectionalText children can be
 * flipped back with their alignment switched, and help tooltips under the target are marked as
 * flipped.
 */
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using UnityEngine;

namespace Rambo.Locales
{
	[ExecuteInEditMode]
	class RtlMirrorFlipper : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _flipTarget;
    
		[SerializeField]
		private RectTransform[] _backFlipElements;

		[SerializeField]
		private bool _flipAllText;
		
		[SerializeField]
		private bool _flipTooltips = true;

		[SerializeField]
		private bool _debugFlip;
		
		void Start()
		{
			if (!_debugFlip)
			{
				if (Locale.Current == null || !Locale.Current.RTL)
					return;
			}

			Flip(_flipTarget);
			foreach(var el in _backFlipElements)
			{
				if(el == null)
					continue;

				Flip(el);
			}
			
			TryFlipTexts();
			TryFlipTooltips();
		}

		private void TryFlipTexts()
		{
			if (!_flipAllText)
				return;
			
			// Only texts whose world x scale is zero or negative are selected.
			var bidiTexts = _flipTarget.GetComponentsInChildren<BidirectionalText>(true)
                                       .Where(t => t.transform.lossyScale.x <= 0).ToList();

            foreach (var bidiText in bidiTexts) //Решается проблема с тем, что правильное отображение такие тексты имеют, при зеркальном отображении на родителя (где содержатся такие тексты) в перевернутый скейл.
            {
                Flip(bidiText.rectTransform);
                bidiText.FlipAlignment(true);
            }
		}

		private void TryFlipTooltips()
		{
			if(!_flipTooltips)
				return;
			
			var tooltips = _flipTarget.GetComponentsInChildren<ButtonHelpTooltip>(true);
			foreach (var tooltip in tooltips)
				tooltip.RtlFlipped = true;
		}
		
		private void SetPivot(RectTransform target, Vector2 pivot)
		{
			// With stretched anchors only the pivot changes. Otherwise localPosition is shifted so
			// the rectangle stays put. Example: width 200 and a pivot x moving from 0 to 0.5 give
			// delta -0.5, so localPosition moves by +100.
			if(target.anchorMin != target.anchorMax)
			{
				target.pivot = pivot;
				return;
			}


			var size = target.rect.size;
			var delta = target.pivot - pivot;
			var offset = new Vector3(delta.x * size.x, 
									  delta.y * size.y);

			target.pivot = pivot;
			target.localPosition -= offset;
		}

		private void Flip(RectTransform target)
		{
			SetPivot(target, new Vector2(0.5f, target.pivot.y));
			target.localScale = new Vector3(-target.localScale.x, target.localScale.y, target.localScale.z);
		}
	}
}
