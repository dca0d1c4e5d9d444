/*
 * Carousel entry for a chest, given by its def id and a count.
 */
namespace Rambo.Gui.Data.Heroes
{
	public class ChestData : ScreenHeroSelectData
	{
		public string DefId { get; private set; }
		public int Count { get; private set; }

		public ChestData(string defId, int count)
		{
			DefId = defId;
			Count = count;
		}
	}
}
