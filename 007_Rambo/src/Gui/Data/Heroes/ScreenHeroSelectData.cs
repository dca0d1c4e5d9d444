/*
 * Common base of the hero-select carousel entries, which inherits the highlight state and adds
 * nothing.
 */
namespace Rambo.Gui.Data.Heroes
{
	public abstract class ScreenHeroSelectData: CarouselContentData
	{
	}
}
