/*
 * Carousel entry for adding a hero; it carries no data of its own.
 */
namespace Rambo.Gui.Data.Heroes
{
	public class AddHeroData : ScreenHeroSelectData
	{
		public AddHeroData()
		{
		}
	}
}
