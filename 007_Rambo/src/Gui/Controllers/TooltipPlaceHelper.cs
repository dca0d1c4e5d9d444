/*
 * Positions a tooltip beside a target rect. The tooltip pivot is set on its tail side, and the
 * tooltip is moved by the target size scaled by the inverted pivot of the chosen side, plus an
 * offset. When an explicit side would overflow the canvas horizontally, the method recurses once
 * with the mirrored place and the x offset negated. The mirrored flag stops any further recursion.
 * Init must supply GuiManager before any left or right placement is checked.
 */
using System.Collections.Generic;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
	public static class TooltipPlaceHelper
	{
		/// <summary>
		/// Opposite side for each place; Auto maps to itself. The only lookups come from the left
		/// and right branches below.
		/// </summary>
		private static readonly Dictionary<TooltipPlace, TooltipPlace> _mirrorPlaces = new Dictionary<TooltipPlace, TooltipPlace>
		{
			{TooltipPlace.Top, TooltipPlace.Bottom},
			{TooltipPlace.Right, TooltipPlace.Left},
			{TooltipPlace.Bottom, TooltipPlace.Top},
			{TooltipPlace.Left, TooltipPlace.Right},
			{TooltipPlace.CenterBelow, TooltipPlace.CenterAbove},
			{TooltipPlace.CenterRight, TooltipPlace.CenterLeft},
			{TooltipPlace.CenterAbove, TooltipPlace.CenterBelow},
			{TooltipPlace.CenterLeft, TooltipPlace.CenterRight},
			{TooltipPlace.Auto, TooltipPlace.Auto}
		};
		
		public static IGuiManager GuiManager { get; private set; }

		public static void Init(IGuiManager guiManager)
		{
			GuiManager = guiManager;
		}

		public static void PlaceTooltip(RectTransform targetRect, Vector2 targetAnchorPosition, Vector2 offset,
			HelpTooltip tooltip, TooltipPlace tooltipPlace, TooltipPlace determinedTooltipPlace, bool mirrored)
		{
			tooltip.UpdatePlace(determinedTooltipPlace);

			var tooltipRect = tooltip.transform as RectTransform;
			// Center places put their tail on the matching side, as set by GetTailPlace.
			var tailPivot = PivotByPlace(GetTailPlace(determinedTooltipPlace));
			var pivot = PivotByPlace(determinedTooltipPlace);
			// The pivot is inverted: Top (0.5, 0) becomes (0.5, 1), so a 200×100 target adds a
			// displacement of (100, 100).
			pivot = new Vector2(Mathf.Abs(1f - pivot.x), Mathf.Abs(1f - pivot.y));
		
			tooltipRect.pivot = tailPivot;
			var size = targetRect.sizeDelta;
			size.Scale(pivot);
			var corrections = offset;
			// When Auto resolves to Top, the vertical offset is flipped.
			if (tooltipPlace == TooltipPlace.Auto && determinedTooltipPlace == TooltipPlace.Top)
			{
				corrections = new Vector2(offset.x, -offset.y);
			}
			tooltipRect.anchoredPosition = targetAnchorPosition + size + corrections;

			var tooltipSize = tooltipRect.sizeDelta;

			if (tooltipPlace != TooltipPlace.Auto && !mirrored)
			{
				var needToMirror = false;
				if (tooltipPlace == TooltipPlace.Right || tooltipPlace == TooltipPlace.CenterRight)
				{
					// The tooltip overflows on the right when its width exceeds the space left on
					// the canvas; for example, canvas width 1000, x 850 and width 200 trigger
					// mirroring.
					needToMirror = tooltipSize.x > GuiManager.TopCanvas.CanvasRect.size.x - tooltipRect.anchoredPosition.x;
				}
				else if (tooltipPlace == TooltipPlace.Left || tooltipPlace == TooltipPlace.CenterLeft)
				{
					// On the left, the width must fit within the anchored x.
					needToMirror = tooltipSize.x > tooltipRect.anchoredPosition.x;
				}

				if (needToMirror)
				{
					// Negating the x offset mirrors the gap to the other side.
					offset = new Vector2(-offset.x, offset.y);
					PlaceTooltip(targetRect, targetAnchorPosition, offset, tooltip, 
						tooltipPlace, _mirrorPlaces[tooltipPlace], true);
				}
			}
		}

		public static Vector2 PivotByPlace(TooltipPlace place)
		{
			switch (place)
			{
				case TooltipPlace.Top:
					return new Vector2(.5f, 0);
				case TooltipPlace.Right:
					return new Vector2(0f, .5f);
				case TooltipPlace.Bottom:
					return new Vector2(.5f, 1);
				case TooltipPlace.Left:
					return new Vector2(1f, .5f);
				case TooltipPlace.CenterBelow:
				case TooltipPlace.CenterAbove:
				case TooltipPlace.CenterLeft:
				case TooltipPlace.CenterRight:
					return new Vector2(.5f, .5f);
				default:
					// Auto and any other unlisted place use a centred pivot.
					return Vector2.one * .5f;
			}
		}

		public static TooltipPlace GetTailPlace(TooltipPlace place)
		{
			switch (place)
			{
				case TooltipPlace.CenterBelow:
					return TooltipPlace.Bottom;
				case TooltipPlace.CenterAbove:
					return TooltipPlace.Top;
				case TooltipPlace.CenterLeft:
					return TooltipPlace.Left;
				case TooltipPlace.CenterRight:
					return TooltipPlace.Right;
				default:
					// Side places are their own tail.
					return place;
			}
		}
	}
}
