/*
 * Swaps a Text component's left and right alignment, keeping centre and vertical placement. It
 * remembers whether it is flipped, so repeated calls with the same value do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Locales
{
	class TextAlignmentFlipper
	{
		private static readonly Dictionary<TextAnchor, TextAnchor> _ltrToRtlAnchorMap
			= new Dictionary<TextAnchor, TextAnchor>
			{
				{TextAnchor.LowerLeft, TextAnchor.LowerRight},
				{TextAnchor.LowerCenter, TextAnchor.LowerCenter},
				{TextAnchor.LowerRight, TextAnchor.LowerLeft},
				{TextAnchor.MiddleLeft, TextAnchor.MiddleRight},
				{TextAnchor.MiddleCenter, TextAnchor.MiddleCenter},
				{TextAnchor.MiddleRight, TextAnchor.MiddleLeft},
				{TextAnchor.UpperLeft, TextAnchor.UpperRight},
				{TextAnchor.UpperCenter, TextAnchor.UpperCenter},
				{TextAnchor.UpperRight, TextAnchor.UpperLeft}
			};

		private bool _flipped;
		private readonly Text _text;
		
		public TextAlignmentFlipper(Text text)
		{
			_text = text;
		}

		public void FlipAlignment(bool flip)
		{
			if(flip == _flipped)
				return;

			// The table is its own inverse, so flipping back restores the alignment that was in
			// place before.
			_text.alignment = _ltrToRtlAnchorMap[_text.alignment];
			_flipped = flip;
		}
	}
}
