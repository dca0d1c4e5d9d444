/*
 * Exposes the player's dock resources as boat cargo. Collect sorts pending resources by storage
 * room, snapshots the player's totals and calls CollectClanWarReward. It then reports per-resource
 * gains, overfill alerts and the collected change. Collected is true once no positive amount
 * remains pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Fx;
using Rambo.Models;

namespace Rambo.Views.Transport
{
	class BoatViewModel : BaseTransportViewModel
	{
		public override bool Collected
		{
			get
			{
				var pendingResources = PendingResources;
				return pendingResources == null ||
					pendingResources.Count == 0 ||
					!pendingResources.Any(r => r.Value > 0);
			}
		}

		public override Dictionary<EffectType, List<string>> ActiveEffects
		{
			get { return new Dictionary<EffectType, List<string>> {{ EffectType.Resource, PendingResources.Keys.ToList() }}; }
		}

		Dictionary<string, int> PendingResources
		{
			get { return DataCenter.PlayerModel.DockResources; }
		}

		public BoatViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public event Action<string, int> ResourceCollected;
		public override event Action<BaseTransportViewModel> CollectedChanged;

		public override event Action<LocalizedString> Overfilled;

		public override void Collect()
		{
			var resourcesWithPosFreeSpace = new List<string>();
			var resourcesFull = new List<string>();
			var pendingResources = PendingResources;
			if (pendingResources != null)
			{
				foreach(var kvp in pendingResources)
				{
					// A resource can land in both lists: one whose full amount won't fit but one
					// unit will is reported as overfilled and is still measured as collected.
					if(DataCenter.GlobalMapModel.IsStorageFilledForTribute(kvp.Key, kvp.Value))
					{
						resourcesFull.Add(kvp.Key);
					}
					if(!DataCenter.GlobalMapModel.IsStorageFilledForTribute(kvp.Key, 1))
					{
						resourcesWithPosFreeSpace.Add(kvp.Key);
					}
				}
			}

			// Gains are measured as after minus before, so each ResourceCollected amount is what
			// the collection actually added; for example, 20 before and 60 after reports 40.
			// Resources with no room at all are not measured.
			var prevValues = resourcesWithPosFreeSpace.ToDictionary(resType => resType, resType => DataCenter.PlayerModel.GetResource(resType));

			DataCenter.PlayerModel.CollectClanWarReward();

			var collectedDiff = resourcesWithPosFreeSpace.ToDictionary(resType => resType, resType => DataCenter.PlayerModel.GetResource(resType) - prevValues[resType]);
			if (null != ResourceCollected)
			{
				foreach (var kvp in collectedDiff)
				{
					ResourceCollected(kvp.Key, kvp.Value);
				}
			}

			if (Overfilled != null)
			{
				foreach (var resource in resourcesFull)
				{
					Overfilled(GetOverfilledMessage(resource));
				}
			}

			if (null != CollectedChanged)
			{
				CollectedChanged(this);
			}

			// Notifies the binding so that the view's Collected setter hides the cargo.
			PropertyChanged(() => Collected);
		}

		public override bool ContainsResource(string resource)
		{
			return (PendingResources != null && PendingResources.ContainsKey(resource));
		}
	}
}
