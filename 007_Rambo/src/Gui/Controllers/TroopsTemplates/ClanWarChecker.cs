/*
 * Marks a hero unavailable while the heroes model reports it locked by a clan war, and shows a
 * clan-war card text. It listens to the clan manager's war stage changes while the base class is
 * watching; its per-hero hooks are empty.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public class ClanWarChecker : HeroAvailabilityChecker
	{
		public override DisabledHeroCardParams DisabledHeroCardParams
		{
			get
			{
				LocalizedString description = "hero_used_in_clan_war".Localize();
				return DisabledHeroCardParams.CreateCommonParams(description);
			}
		}

		private ClanManager ClanManager => DataCenter.ClanManager;

		/// <summary>
		/// A stage change is announced only for a set hero that is on a carrier.
		/// </summary>
		private void OnWarStageChanged(ClanWarStage stage)
		{
			if (HeroId == null)
			{
				return;
			}

			if (HeroesModel.IsOnCarrier(HeroModel))
			{
				OnHeroAvailabilityChanged();
			}
		}

		protected override bool GetIsAvailable()
		{
			return !HeroesModel.IsLockedByClanWar(HeroId);
		}

		protected override void Subscribe()
		{
			ClanManager.WarStageChanged += OnWarStageChanged;
		}

		protected override void Unsubscribe()
		{
			ClanManager.WarStageChanged -= OnWarStageChanged;
		}

		protected override void Unsubscribe(HeroModel heroModel)
		{
		}

		protected override void Subscribe(HeroModel heroModel)
		{
		}
	}
}
