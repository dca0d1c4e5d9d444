/*
 * Marks a hero unavailable once it appears in the clan manager's list of used heroes, and shows an
 * already-used card text. It subscribes to nothing, so the list is read each time IsAvailable is
 * queried.
 */
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public class ClanWarHeroUsedChecker : HeroAvailabilityChecker
	{
		public override DisabledHeroCardParams DisabledHeroCardParams => DisabledHeroCardParams.CreateCommonParams("clan_war_units_choose_hero_already_used".Localize());

		protected override bool GetIsAvailable()
		{
			// When no hero is selected, it counts as available.
			if (HeroId == null)
			{
				return true;
			}

			var usedHeroes = DataCenter.ClanManager.GetUsedHeroes();
			var heroUsed = usedHeroes.Contains(HeroId.Value);

			return !heroUsed;
		}

		protected override void Subscribe()
		{
		}

		protected override void Unsubscribe()
		{
		}

		protected override void Subscribe(HeroModel heroModel)
		{
		}

		protected override void Unsubscribe(HeroModel heroModel)
		{
		}
	}
}
