/*
 * Marks a rentable hero unavailable while its rent is not available or an unlock countdown is
 * running, and reuses the same computation for the card it shows. It re-announces availability on
 * the hero's rent data change event, which the base class attaches per hero.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public class HeroRentableChecker : HeroAvailabilityChecker, IEventSubscriber
	{
		public override DisabledHeroCardParams DisabledHeroCardParams
		{
			get
			{
				// Falls back to the default card when the hero is available.
				DisabledHeroCardParams? disabledHeroCardParams = GetDisabledHeroCardParams();

				if (disabledHeroCardParams != null)
				{
					return disabledHeroCardParams.Value;
				}

				return DisabledHeroCardParams.Default;
			}
		}

		protected override bool GetIsAvailable()
		{
			return GetDisabledHeroCardParams() == null;
		}

		protected override void Subscribe()
		{
		}

		protected override void Subscribe(HeroModel heroModel)
		{
			heroModel.RentData.OnChanged += OnHeroAvailabilityChanged;
		}

		protected override void Unsubscribe()
		{
		}

		protected override void Unsubscribe(HeroModel heroModel)
		{
			heroModel.RentData.OnChanged -= OnHeroAvailabilityChanged;
		}

		/// <summary>
		/// Returns null, meaning available, for no hero, a hero that is not rentable, or a rentable
		/// hero with no remaining unlock time. Otherwise it returns a requirement card when rent is
		/// unavailable, or a countdown card with the localized remaining time.
		/// </summary>
		private DisabledHeroCardParams? GetDisabledHeroCardParams()
		{
			if (HeroModel == null)
			{
				return null;
			}

			if (!HeroModel.RentData.IsRentable)
			{
				return null;
			}

			if (!HeroModel.RentData.IsRentAvailable)
			{
				return DisabledHeroCardParams.CreateCommonParams(HeroModel.RentData.GetRequirementDescription());
			}

			if (HeroModel.RentData.RemainingUnlockTime == null)
			{
				return null;
			}

			return DisabledHeroCardParams.CreateCountdownParams(
				RentableHeroesLocales.LocalizeRemainingUnlockTime(
					HeroModel.RentData.RemainingUnlockTime.Value),
				Elravan.Locale.LocalizedStringExtensions.Localize("rentable_hero_will_be_unlocked_in"),
				HeroModel.RentData.RemainingUnlockTime.Value);
		}
	}
}
