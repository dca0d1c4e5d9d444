/*
 * View models for pickup vehicles. PickupViewModel tracks one resource type and decides from the
 * current tribute whether anything is left to take. On Collect it asks the global map model to
 * collect that tribute, then reports the gained amount, any gem reward and the collected state
 * through events. TruckViewModel keeps the same events but takes resources from clan war rewards
 * through the clan manager.
 */
using System;
using System.Collections.Generic;
using Rambo.Fx;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Views.Transport
{
    public class PickupViewModel : BaseTransportViewModel
    {
        public PickupViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private bool _wasFullyCollected;

        /// <summary>
        /// A vehicle counts as collected once a collect left no overflow, or when there is neither
        /// tribute nor overflow now. This is what lets the controller send all vehicles off.
        /// </summary>
        public override bool Collected
        {
            get
            {
                bool overfilled = false;
                return _wasFullyCollected
                       || (!CanCollect(out overfilled)
                           && !overfilled);
            }
        }

        public event Action<IDataCenter> GemReceived;

        public string _resourceType { get; private set; }

        public void Init(string resourceType)
        {
            _resourceType = resourceType;
        }

        /// <summary>
        /// The view uses this to draw the resource marker. It is null until Init sets a resource
        /// type.
        /// </summary>
        public override Dictionary<EffectType, List<string>> ActiveEffects
        {
            get
            {
                return string.IsNullOrEmpty(_resourceType)
                    ? null
                    : new Dictionary<EffectType, List<string>>
                    {
                        {EffectType.Resource, new List<string> {_resourceType} }
                    };
            }
        }

        public override event Action<BaseTransportViewModel> CollectedChanged;
        public event Action<int> CollectedHandler;
        public override event Action<Elravan.Locale.LocalizedString> Overfilled;

        public override void Collect()
        {
            // Init must be called before Collect.
            if (string.IsNullOrEmpty(_resourceType))
                throw new InvalidOperationException("Resource not set to pickup");

            // The resource amount is read before collecting, so the callback can report only the
            // gain.
            int prevValue = DataCenter.PlayerModel.GetResource(_resourceType);

            bool overfilled;
            bool isCollectedBefore = CanCollect(out overfilled);
            // Both branches require no overflow, so the flag equals !overfilled whatever
            // CanCollect returned.
            _wasFullyCollected = (isCollectedBefore && !overfilled)
                                 || (!isCollectedBefore && !overfilled);

            // Gem, amount and state events fire only when the map model invokes this callback.
            DataCenter.GlobalMapModel.CollectTribute(_resourceType, gemReceived =>
            {
                if (gemReceived && GemReceived != null)
                {
                    GemReceived(DataCenter);
                }
            
                int after = DataCenter.PlayerModel.GetResource(_resourceType);
                // For example, 120 before and 150 after gives a delta of 30 for the collect burst.
                // A zero or negative change raises nothing.
                int delta = after - prevValue;

                if (delta > 0)
                {
                    CollectedHandler(delta);
                }

                if (CollectedChanged != null)
                {
                    CollectedChanged(this);
                }

                PropertyChanged(() => Collected);   
            });

            // The overflow message uses the state read before collecting and is raised without
            // waiting for the callback.
            if (overfilled)
            {
                OnOverfilled();
            }
        }

        protected void OnOverfilled()
        {
            if (Overfilled != null)
            {
                Overfilled(GetOverfilledMessage(_resourceType));
            }
        }

        /// <summary>
        /// Null-checked counterpart of the raise inside Collect, used by TruckViewModel.
        /// </summary>
        protected void OnCollected(int delta)
        {
            if (CollectedHandler != null)
            {
                CollectedHandler(delta);
            }

            if (CollectedChanged != null)
            {
                CollectedChanged(this);
            }
        }

        public override bool ContainsResource(string resource)
        {
            return _resourceType == resource;
        }

        /// <summary>
        /// Tribute waiting means collectable, and any overfill sets the out flag. The two are
        /// independent, so both can be true.
        /// </summary>
        public virtual bool CanCollect(out bool overfiled)
        {
            var time = Logic.TimeProvider.GetTime();
            TributeData tribSource = _resourceType == "bucks"
                ? Logic.Queries.GetZoneTribute(time)
                : Logic.Queries.GetMinesTribute(_resourceType, time);

            overfiled = tribSource.overfill > 0;
            return tribSource.tribute > 0;
        }
    }

    /// <summary>
    /// Truck vehicles reuse the generic transport view bound to TruckViewModel.
    /// </summary>
    internal class TruckView : BaseTransportView<TruckViewModel>
    {
    }

    public class TruckViewModel : PickupViewModel
    {
        public TruckViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public override void Collect()
        {
            // Amounts come from clan storage, not the player model, and the gain is measured
            // across the reward call.
            int prevValue = DataCenter.ClanManager.GetResource(_resourceType);
            DataCenter.ClanManager.UseClanWarRewards(_resourceType, () => OnCollected(DataCenter.ClanManager.GetResource(_resourceType) - prevValue));
            // The overflow check runs after the reward request, using whatever unused amount the
            // clan manager reports at that point.
            if (DataCenter.ClanManager.IsStorageFilledForTribute(_resourceType,
                DataCenter.ClanManager.GetClanWarUnusedResources()[_resourceType]))
            {
                OnOverfilled();
            }
        }

        public override bool CanCollect(out bool overfiled)
        {
            var unused = DataCenter.ClanManager.GetClanWarUnusedResources()[_resourceType];
            overfiled = DataCenter.ClanManager.IsStorageFilledForTribute(_resourceType, unused);
            // Collectible while rewards remain and storage still has room for at least one unit.
            return unused > 0 && !DataCenter.ClanManager.IsStorageFilledForTribute(_resourceType, 1);
        }
    }
}
