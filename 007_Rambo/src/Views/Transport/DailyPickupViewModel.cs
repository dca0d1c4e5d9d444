/*
 * Marks the daily gift pickup as collected once every gift has been taken. The DailyGiftsCollected
 * subscription made in OnContainerSet calls Collect, which raises the property and
 * CollectedChanged notifications.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Services.ModelServices.Events;
using Rambo.Views.Common;

namespace Rambo.Views.Transport
{
	public class DailyPickupViewModel : BaseTransportViewModel
	{
		private bool wasCollected;

		public DailyPickupViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		private bool IsAllGiftsCollected
		{
			get { return DataCenter.DailyGiftModel.IsAllGiftsCollected; }
		}

		public override bool Collected
		{
			get { return wasCollected || IsAllGiftsCollected; }
		}

		public string EffectId
		{
			get { return "gifts"; }
		}
		
		public override Dictionary<EffectType, List<string>> ActiveEffects
		{
			get { return new Dictionary<EffectType, List<string>> { { EffectType.Chest, new List<string> { EffectId } } }; }
		}

		public override event Action<BaseTransportViewModel> CollectedChanged;

		public override event Action<LocalizedString> Overfilled;

		public override void Collect()
		{
			// Proceeds only after all gifts are taken; wasCollected stops later events from
			// notifying a second time.
			if (!IsAllGiftsCollected || wasCollected)
			{
				return;
			}
			wasCollected = true;
			AllPropertiesChanged();
            if(null != CollectedChanged)
            {
                CollectedChanged(this);
            }
		}

		public override bool ContainsResource(string resource)
		{
			// Carries no resources, so no cargo objects are shown and resource-based duplicate
			// checks never match it.
			return false;
		}

		void OnDailyGiftsCollected(DailyGiftsCollected parameters)
		{
			Collect();
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			Use<IEventDispatcher>().Subscribe<DailyGiftsCollected>(this, OnDailyGiftsCollected);
		}
	}
}
