/*
 * Holds a single AddHeroPartsClientResult and exposes it as heroPart, set once in the constructor.
 */
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Data
{
	public class CollectHeroPartsResult
	{
		public AddHeroPartsClientResult heroPart { get; set; }

		public CollectHeroPartsResult(AddHeroPartsClientResult heroPart)
		{
			this.heroPart = heroPart;
		}
	}
}
