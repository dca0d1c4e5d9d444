/*
 * Pickup for daily gifts: clicking starts the collect scenario instead of collecting directly, and
 * once the pickup is collected its chest effect is removed.
 */
using UnityEngine;
using Rambo.Gui.Controllers;
using Rambo.Services.ViewServices;
using Rambo.Scenarios;
using Rambo.Fx;

namespace Rambo.Views.Transport
{
	public class DailyPickupView : BaseTransportView<DailyPickupViewModel>
	{
		public DailyPickupView()
		{
		}

		public override bool Collected
		{
			get
			{
				return base.Collected;
			}
			set
			{
				base.Collected = value;
				if (!value)
				{
					return;
				}

				DestroyEffect(EffectType.Chest, ViewModel.EffectId);
			}
		}

		protected override void Collect()
		{
			Use<IScenarioService>().StartScenario<CollectDailyGiftsScenario>();
		}
	}
}
