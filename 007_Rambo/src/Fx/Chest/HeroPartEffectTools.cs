/*
 * Reports hero-part rewards to statistics and drives the chest controller to show them. SendStats
 * always sends a part-reveal event and, when the result added a whole hero, also a hero-reveal
 * event. InitChestController picks the display from the same result, and the other two methods
 * only forward to the controller.
 */
using Elravan.Log;
using Rambo.Fx.Chest;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Views;
using lanvetor.rambo.gameData;

namespace Rambo.Fx.Chest
{
	internal class HeroPartEffectTools
	{
		public static void SendStats(AddHeroPartsClientResult data, global::Rambo.SharedLogic.ISharedLogic logic, string sourceId)
		{
			HeroPartRevealEvent partRevealEvent = StatisticSystem.CreateEvent<HeroPartRevealEvent>(false);
			partRevealEvent.HeroId = data.defId;
			// Rank falls back to 0 when no hero id is given or the player does not own that hero.
			// For example, parts for an unowned hero report rank 0.
			partRevealEvent.HeroRank = ((!data.heroId.HasValue || !logic.Data.self.heroes.ContainsKey(data.heroId.Value)) ? 0 : logic.Data.self.heroes[data.heroId.Value].fusionCounter);
			partRevealEvent.SourceId = sourceId;
			StatisticSystem.SendEvent(partRevealEvent, null);
			if (data.result.addedHero.HasValue)
			{
				HeroRevealEvent heroRevealEvent = StatisticSystem.CreateEvent<HeroRevealEvent>(false);
				heroRevealEvent.HeroId = data.defId;
				heroRevealEvent.Exists = !data.result.addedHero.HasValue;
				heroRevealEvent.FromParts = true;
				// Reads the hero through heroId.Value without the checks used for the part event,
				// so this relies on the added hero already being in the logic data.
				heroRevealEvent.HeroRank = logic.Data.self.heroes[data.heroId.Value].fusionCounter;
				heroRevealEvent.HeroLevel = logic.Data.self.heroes[data.heroId.Value].level + 1;
				heroRevealEvent.SourceId = "ContractAccumulation";
				StatisticSystem.SendEvent(heroRevealEvent, null);
			}
		}

		public static void InitChestController(AddHeroPartsClientResult data, ChestController controller)
		{
			AddHeroPartsClientResult_result result = data.result;
			// Parts take precedence: if both addedParts and addedHero are set, only the part view
			// is shown, and if neither is set only an error is logged.
			if (result.addedParts.HasValue)
			{
				controller.ShowHeroPart(data.defId, data.amount);
			}
			else if (result.addedHero.HasValue)
			{
				controller.ShowHeroPartAddedHero(data.heroId.Value);
			}
			else
			{
				Tracer.LogError("Unknown heroPart result", TagType.Gui);
			}
		}

		public static void ShowFuseEffect(int heroId, ChestController controller)
		{
			controller.ShowFusedHero(heroId);
		}

		public static void ShowTalantEffect(int heroId, int skillSlotId, ChestController controller)
		{
			controller.ShowTalantedHero(heroId, skillSlotId);
		}
	}
}
