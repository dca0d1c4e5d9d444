/*
 * A hero can join a player squad without a prompt when it is free or already in a player squad.
 */
using Rambo.Models;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
	public class PlayerSquadsPlacingHeroScenarioViewModel : PlacingHeroScenarioViewModelBase
	{
		public bool CanAssign { get { return IsHeroFree || IsHeroInPlayerSquads; } }
		public bool IsHeroInPlayerSquads { get { return CurrentHeroActionData.Type == HeroActionType.Squad; } }

		public PlayerSquadsPlacingHeroScenarioViewModel(IViewModelFactory factory) : base(factory)
		{
		}
	}
}
