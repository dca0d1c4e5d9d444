/*
 * Carousel entry for a hero. It holds the hero model, an own-hero model, an action, a def id and
 * an info-button flag, plus a DisableReason that callers may set later.
 */
using Rambo.Models;

namespace Rambo.Gui.Data.Heroes
{
	public class HeroData : ScreenHeroSelectData
	{
		public int HeroId { get; private set; }
		public HeroModel Hero { get; private set; }
		public HeroModel OwnHero { get; private set; }
		public HeroActionData Action { get; private set; }
		public string DefId { get; private set; }
		public bool ShowInfoButton { get; private set; }
		public string DisableReason { get; set; }

		public HeroData(HeroModel hero, HeroModel ownHero, HeroActionData action, bool showInfoButton, string defId = "")
		{
			// With no hero model, HeroId is -1.
			HeroId = hero != null ? hero.Id : -1;
			DefId = defId;
			Hero = hero;
			OwnHero = ownHero;
			Action = action;
			ShowInfoButton = showInfoButton;
		}
	}
}
