/*
 * Carousel entry that shows a banner, given only by its sprite name.
 */
namespace Rambo.Gui.Data.Heroes
{
	public class BannerData : ScreenHeroSelectData
	{
		public string Sprite { get; private set; }

		public BannerData(string sprite)
		{
			Sprite = sprite;
		}
	}
}
