/*
 * Marks a hero unavailable while it is dead and supplies the dead-hero card. It listens only to
 * the hero's own DeadChanged event, which the base class attaches and detaches. A missing hero
 * counts as available.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public class AliveChecker : HeroAvailabilityChecker
	{
		public override DisabledHeroCardParams DisabledHeroCardParams
		{
			get { return DisabledHeroCardParams.CreateDeadHeroParams(); }
		}

		protected override bool GetIsAvailable()
		{
			HeroModel heroModel = HeroModel;
			return heroModel == null || !heroModel.Dead;
		}

		protected override void Subscribe()
		{
		}

		protected override void Unsubscribe()
		{
		}

		protected override void Unsubscribe(HeroModel heroModel)
		{
			heroModel.DeadChanged -= OnDeadChanged;
		}

		protected override void Subscribe(HeroModel heroModel)
		{
			heroModel.DeadChanged += OnDeadChanged;
		}

		private void OnDeadChanged(bool isDead)
		{
			OnHeroAvailabilityChanged();
		}
	}
}
