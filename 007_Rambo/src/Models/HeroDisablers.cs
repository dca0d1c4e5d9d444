/*
 * Decides whether a hero card is disabled and which text or countdown it shows. Rental
 * restrictions take precedence over the NPC-chain lock, and unrestricted heroes get common params
 * with null text.
 */
#region Usings

using Elravan.Common;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data.Heroes;
using Rambo.Services.ModelServices;

#endregion

namespace Rambo.Models
{
	public class HeroDisablers : ContainerDependent
	{
		#region Properties

		private HeroesModel HeroesModel => Container.Use<IDataCenter>().HeroesModel;

		#endregion

		#region Public methods

		/// <summary>
		/// A null hero also gets common params with null text. Otherwise a rental restriction wins,
		/// then the NPC-chain lock.
		/// </summary>
		public DisabledHeroCardParams CommonDisabler(HeroData heroData)
		{
			if (heroData == null)
			{
				return DisabledHeroCardParams.CreateCommonParams(null);
			}

			var disabler = RentableDisabler(heroData);
			if (disabler != null)
			{
				return disabler.Value;
			}

			if (HeroesModel.IsLockedByNpcChain(heroData.HeroId))
			{
				return DisabledHeroCardParams.CreateCommonParams("hero_used_in_npc_chain".Localize());
			}

			return DisabledHeroCardParams.CreateCommonParams(null);
		}

		private DisabledHeroCardParams? RentableDisabler(HeroData heroData)
		{
			return RentableDisabler(heroData.OwnHero);
		}

		/// <summary>
		/// Looks up the player's own hero by id, so a hero id that is not owned gives null.
		/// </summary>
		public DisabledHeroCardParams? RentableDisabler(int heroId)
		{
			return RentableDisabler(HeroesModel.GetOwnHero(heroId));
		}

		/// <summary>
		/// Null means no rental restriction: the hero is not owned, not rentable, or has no
		/// remaining unlock time. An unavailable rent returns the requirement text, and otherwise a
		/// countdown with the remaining time.
		/// </summary>
		private DisabledHeroCardParams? RentableDisabler(HeroModel ownHero)
		{
			if (ownHero == null)
			{
				return null;
			}

			if (!ownHero.RentData.IsRentable)
			{
				return null;
			}

			if (!ownHero.RentData.IsRentAvailable)
			{
				return DisabledHeroCardParams.CreateCommonParams(ownHero.RentData.GetRequirementDescription());
			}

			var remainingTime = ownHero.RentData.RemainingUnlockTime;
			if (remainingTime == null)
			{
				return null;
			}

			var remainingString = RentableHeroesLocales.LocalizeRemainingUnlockTime(remainingTime.Value);
			return DisabledHeroCardParams.CreateCountdownParams(
				remainingString,
				"rentable_hero_will_be_unlocked_in".Localize(),
				remainingTime.Value);
		}

		#endregion
	}
}
