/*
 * Carousel entry for hero parts, given by a def id and a count.
 */
namespace Rambo.Gui.Data.Heroes
{
	public class HeroPartData : ScreenHeroSelectData
	{
		public string DefId { get; private set; }
		public int Count { get; private set; }

		public HeroPartData(string defId, int count)
		{
			DefId = defId;
			Count = count;
		}
	}
}
