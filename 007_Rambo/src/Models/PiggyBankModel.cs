/*
 * Model of the player's piggy bank; most properties forward to shared logic queries stamped with
 * the current time, and the rest read the bank data when it exists. After the data is initialised,
 * it subscribes to the bank's resources and last reset time, re-subscribing when piggyBankChanged
 * or selfChanged delivers new data. It turns those changes into PiggyBankResourceChanged and
 * PiggyBankReseted events. GetFromData supplies defaults when there is no data, and OnDispose
 * removes the subscriptions.
 */
using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using Rambo.Services.ModelServices.Events;
using System.Linq;
using Rambo.Services.ModelServices;
using evtedor;
using UnityEngine;
using Rambo.ServcieContainer;

namespace Rambo.Models
{
    public class PiggyBankModel : ModelBase
    {
        #region Data

        /// <summary>
        /// Null when the shared game data is missing, which makes GetFromData return its default.
        /// </summary>
        private PiggyBankData Data
        {
            get { return Logic.Data != null ? Logic.Data.self.piggyBank : null; }
        }

        public int TotalLocksCount
        {
            get { return Logic.Queries.GetPiggyBankTotalLocksCount(Logic.TimeProvider.GetTime()); }
        }

        public int OpenedLocksCount
        {
            get { return Logic.Queries.GetPiggyBankOpenedLocksCount(); }
        }

        public string SubscriptionId
        {
            get { return Logic.Queries.GetSubscriptionWithFeature(ReservedDefId.PiggyBankFeature); }
        }

        public bool IsAvailable
        {
            get { return Logic.Queries.CheckPiggyBankAvailable(Logic.TimeProvider.GetTime()); }
        }

        /// <summary>
        /// True when every resource amount is 0 or less, when there are no resource entries at all,
        /// and when there is no data.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return GetFromData(data => data.resources.Values.All(v => v <= 0), true);
            }
        }

        public bool WasOpened
        {
            // A missing wasOpened value and missing data both read as false.
            get { return GetFromData(data => data.wasOpened ?? false); }
        }

        public double ResetRemainingTime
        {
            get { return Logic.Queries.GetNextDayRemainingTimeCurrentOffset(Logic.TimeProvider.GetTime()); }
        }

        public bool CanOpenPiggyBank
        {
            get { return Logic.Queries.CanOpenPiggyBank(Logic.TimeProvider.GetTime()); }
        }

        public bool IsLocked
        {
            get { return Logic.Queries.IsPiggyBankLocked(Logic.TimeProvider.GetTime()); }
        }

        public bool IsLocksIgnored
        {
            get { return Logic.Queries.IsPiggyBankLocksIgnored(Logic.TimeProvider.GetTime()); }
        }

        /// <summary>
        /// The highest fill ratio among resources with a positive capacity, each clamped to 0..1.
        /// Example: gold 50 of 200 gives 0.25 and wood 300 of 200 gives 1, so the result is 1. With
        /// no such resource, or no data, the result is 0.
        /// </summary>
        public float Fullness
        {
            get
            {
                return GetFromData(data =>
                {
                    return data.resources.Where(r => GetResourceCapacity(r.Key) > 0)
                        .Select(r => Mathf.Clamp01((float)r.Value / GetResourceCapacity(r.Key)))
                        .DefaultIfEmpty(0f)
                        .Max();
                });
            }
        }

        #endregion
        

        #region Events

        private void OnResourceChanged(string resourceType, int? value)
        {
            Use<IEventDispatcher>().Dispatch(new PiggyBankResourceChanged(resourceType));
        }

        private void OnLastResetTimeChanged(double parameters)
        {
            Use<IEventDispatcher>().Dispatch(new PiggyBankReseted());
        }

        #endregion

        #region Utility

        /// <summary>
        /// Runs the selector on the current bank, or returns defaultValue when there is no bank.
        /// </summary>
        private T GetFromData<T>(Func<PiggyBankData, T> selector, T defaultValue = default(T))
        {
            return Data != null ? selector(Data) : defaultValue;
        }
        #endregion


        #region Overrides

        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);
            // The handler is attached to the self that exists now; OnSelfChanged attaches it again
            // on each new self.
            Logic.Data.self.piggyBankChanged += Subscribe;
            Subscribe(Data);
            // The player's data comes anew (self) with each switch back to his own map: its bank
            // is followed then.
            Logic.Data.selfChanged += OnSelfChanged;
        }

        /// <summary>
        /// A new self brings a new bank, so both its change event and its bank are hooked.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            self.piggyBankChanged += Subscribe;
            Subscribe(self.piggyBank);
        }

        /// <summary>
        /// A null bank is ignored; otherwise the resource and reset events of this bank instance
        /// are hooked.
        /// </summary>
        private void Subscribe(PiggyBankData data)
        {
            if(data == null)
                return;

            data.resources.ItemChanged += OnResourceChanged;
            data.lastResetTimeChanged += OnLastResetTimeChanged;
        }

        private void Unscribe(PiggyBankData data)
        {
            if(data == null)
                return;

            data.resources.ItemChanged -= OnResourceChanged;
            data.lastResetTimeChanged -= OnLastResetTimeChanged;
        }

        /// <summary>
        /// Only the current bank is unsubscribed, and the self handlers are removed only while the
        /// shared data still exists.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            Unscribe(Data);
            if (Logic.Data != null)
            {
                Logic.Data.self.piggyBankChanged -= Subscribe;
                Logic.Data.selfChanged -= OnSelfChanged;
            }
        }
        #endregion


        #region Public

        public Dictionary<string,int> GetResourcesCapacity()
        {
            return DataCenter.Queries.GetPiggyBankResourcesCapacity(Logic.TimeProvider.GetTime());
        }

        /// <summary>
        /// Unknown resource types have a capacity of 0; each call fetches the whole capacity
        /// dictionary again.
        /// </summary>
        public int GetResourceCapacity(string resourceType)
        {
            var capacity = GetResourcesCapacity();
			return capacity.ContainsKey(resourceType) ? capacity[resourceType] : 0;
        }

        /// <summary>
        /// A missing resource, or a missing bank, reads as 0.
        /// </summary>
        public int GetResourceValue(string resourceType)
        {
            return GetFromData(data =>
            {
                return data.resources.ContainsKey(resourceType) ? data.resources[resourceType] : 0;
            });
        }

        /// <summary>
        /// True when at least one resource with a positive amount still has unfilled player
        /// storage; with no data, the result is false.
        /// </summary>
        public bool CheckStorageFullness()
        {
            return GetFromData<bool>(data =>
                data.resources.Where(r => r.Value > 0).Any(r => !DataCenter.PlayerModel.IsStorageFilled(r.Key)));
        }
        
        /// <summary>
        /// True when GetResourcesOverhead reports any entry for the bank's resources.
        /// </summary>
        public bool CheckStorageOverhead()
        {
            // With no data, the result is false.
            return GetFromData(data => DataCenter.PlayerModel.GetResourcesOverhead(data.resources)
                .Any());
        }

        /// <summary>
        /// Opening goes through a shared logic command, and PiggyBankOpened is dispatched from its
        /// completion callback.
        /// </summary>
        public void OpenPiggyBank()
        {
            Logic.Commands.OpenPiggyBank(SendPiggyBankOpenedEvent);
        }

        private void SendPiggyBankOpenedEvent()
        {
            Dispatcher.Dispatch(new PiggyBankOpened());    
        }
        #endregion
    }
}
