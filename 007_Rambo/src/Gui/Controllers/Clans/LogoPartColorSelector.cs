/*
 * Color variant of the logo part selector that adds each created color element to the selection
 * group, so choosing one reaches the selector.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans
{
	internal class LogoPartColorSelector : LogoPartSelector<int>
	{
		public override ICarouselItem<int> Create(RectTransform parent)
		{
			LogoColorElement element = (LogoColorElement)base.Create(parent);

			_group.Add(element);

			return element;
		}
	}
}
