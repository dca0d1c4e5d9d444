/*
 * Captures a scroller's position as a single value that SetMemento restores.
 */
using Rambo.Common.Memento;

namespace Rambo.Scrollers
{
	internal class ScrollerMemento : IMemento
	{
		public readonly float _scrollValue;

		public ScrollerMemento(float scrollValue)
		{			
			_scrollValue = scrollValue;
		}
	}
}
