/*
 * Base for carousel items. It keeps a highlight flag and raises HighlightChanged on every set,
 * even when the value does not change.
 */
using System;

namespace Rambo.Gui.Data
{
	public abstract class CarouselContentData
	{
		private bool _highlight;

		public event Action<bool> HighlightChanged;

		public bool Highlight
		{
			get
			{
				return _highlight;
			}
			set
			{
				_highlight = value;
				if (this.HighlightChanged != null)
				{
					this.HighlightChanged(_highlight);
				}
			}
		}
	}
}
