/*
 * Exposes the player's informers event state to views and reports every relevant change through
 * the single InformersChanged event. InitWithData hooks the player's informers-replaced event and
 * the game data's self-replaced event. Whenever informers data is present, it attaches handlers
 * for base cell, reward and end time, and schedules a global tick at the end time. Statistic
 * events mark the mission as started, base opened and finished. Counts and health values are read
 * from the shared logic data on each call rather than cached.
 */
using System;
using JetBrains.Annotations;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class InformersModel : ModelBase
    {
        /// <summary>
        /// The single pending end-time tick; InitTimer disposes it before replacing it, so at most
        /// one is scheduled.
        /// </summary>
        private Elravan.Common.ITickEvent _endTickEvent;

        /// <summary>
        /// Starts as an empty delegate so Invoke works with no subscribers.
        /// </summary>
        public event Action InformersChanged = () => { };

        [UsedImplicitly]
        public InformersModel() { }

        private InformersData InformersData => Logic.Data.self.informers;

        /// <summary>
        /// Indexes options by the saved starting headquarters level, then by the saved option id.
        /// </summary>
        private lanvetor.rambo.defData.InformersOptionDef SelectedOption => Logic.Defs.informersEvent.headquarterDependent[InformersData.startHeadQuarterLevel].options[InformersData.optionId];

        public bool IsBaseOpened => Logic.Data.self.informers.baseCellId != null;

        /// <summary>
        /// Once the base is opened this reports the required count, not the held one.
        /// </summary>
        public int InformersCount
        {
            get
            {
                if (IsBaseOpened)
                {
                    return InformersNeeded;
                }

                // The held count is the informers consumable's entry in hero boost consumables; a
                // missing dictionary or missing entry falls back to 1.
                var informersDataHeroBoostConsumables = Use<ISharedLogic>().Data.self.heroBoostConsumables;
                if (informersDataHeroBoostConsumables == null)
                {
                    return 1;
                }

                var consumableID = Logic.Defs.informersEvent.informersConsumableId;

                if (!informersDataHeroBoostConsumables.TryGetValue(consumableID, out var informersCount))
                {
                    return 1;
                }

                return informersCount;
            }
        }

        public int InformersNeeded => SelectedOption.informersCount;

        /// <summary>
        /// Damage data stores health scaled by 10000, so 7500 becomes 0.75; missing data or a
        /// missing item means full health, 1.
        /// </summary>
        public float GetMapItemHealthPercent(int itemId)
        {
            var informers = Logic.Data.self.informers;
            if (informers?.savedDamage?.mapItemDamage == null)
            {
                return 1f;
            }

            return informers.savedDamage.mapItemDamage.ContainsKey(itemId) ? informers.savedDamage.mapItemDamage[itemId] / 10000f : 1f;
        }

        /// <summary>
        /// Same scaling as map items, but keyed by hero id string.
        /// </summary>
        public float GetHeroHealthPercent(string heroId)
        {
            var informers = Logic.Data.self.informers;
            if (informers?.savedDamage?.heroDamage == null)
            {
                return 1f;
            }

            return informers.savedDamage.heroDamage.ContainsKey(heroId) ? informers.savedDamage.heroDamage[heroId] / 10000f : 1f;
        }


        [UsedImplicitly]
        public void InitWithData(GameData gameData)
        {
            Logic.Data.self.informersChanged += SelfOnInformersChanged;
            var informers = Logic.Data.self.informers;
            if (informers != null)
            {
                // Attaching to existing informers also schedules the end-time tick.
                SunscribeEvents(informers);
            }

            // The player's data comes anew (self) with each switch back to his own map: the
            // informers are taken again from it.
            gameData.selfChanged -= OnSelfChanged;
            gameData.selfChanged += OnSelfChanged;
        }

        /// <summary>
        /// The new self carries its own informers, so the init runs again against it before
        /// listeners are notified.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            InitWithData(Logic.Data);
            InformersChanged.Invoke();
        }

        private void SelfOnInformersChanged(InformersData informersData)
        {
            // A null replacement still notifies listeners but sends no Started statistic.
            if (informersData != null)
            {
                SunscribeEvents(informersData);
            
                if (StatisticSystem.TryCreateEvent<InformerMissionEvent>(out var informerMissionEvent))
                {
                    informerMissionEvent.Stage = InformerEventStage.Started;
                    StatisticSystem.SendEvent(informerMissionEvent);
                }
            }
            InformersChanged.Invoke();
        }

        /// <summary>
        /// Detaching before attaching keeps repeated calls on the same data object to one
        /// subscription per handler.
        /// </summary>
        private void SunscribeEvents(InformersData informersData)
        {
            informersData.baseCellIdChanged -= InformersDataOnBaseCellIdChanged;
            informersData.gotRewardChanged -= InformersDataOnGotRewardChanged;
            informersData.endTimeChanged -= InformersDataOnEndTimeChanged;
            
            informersData.baseCellIdChanged += InformersDataOnBaseCellIdChanged;
            informersData.gotRewardChanged += InformersDataOnGotRewardChanged;
            informersData.endTimeChanged += InformersDataOnEndTimeChanged;
            
            // Each subscription also restarts the timer, so the tick follows the latest end time.
            InitTimer(informersData.endTime);
        }

        /// <summary>
        /// Listeners are notified first, then the tick is moved to the new end time.
        /// </summary>
        private void InformersDataOnEndTimeChanged(double endTime)
        {
            InformersChanged.Invoke();
            InitTimer(endTime);
        }

        private void InitTimer(double endTime)
        {
            _endTickEvent?.Dispose();
            // OnEventEnds fires at endTime only to refresh listeners; no data changes here.
            _endTickEvent = Use<ITickingService>().Global.AddAt(endTime, OnEventEnds);
        }

        private void OnEventEnds()
        {
            InformersChanged.Invoke();
        }

        private void InformersDataOnGotRewardChanged(bool gotReward)
        {
            // Only a change to true counts as the mission finishing.
            if (!gotReward)
            {
                return;
            }

            if (StatisticSystem.TryCreateEvent<InformerMissionEvent>(out var informerMissionEvent))
            {
                informerMissionEvent.Stage = InformerEventStage.Finished;
                StatisticSystem.SendEvent(informerMissionEvent);
            }
        }

        /// <summary>
        /// BaseOpened is sent on any base cell change; the new value is not checked.
        /// </summary>
        private void InformersDataOnBaseCellIdChanged(string baseCellId)
        {
            if (StatisticSystem.TryCreateEvent<InformerMissionEvent>(out var informerMissionEvent))
            {
                informerMissionEvent.Stage = InformerEventStage.BaseOpened;
                StatisticSystem.SendEvent(informerMissionEvent);
            }
        }

        protected override void OnDispose()
        {
            // The tick is disposed before the Logic checks, so it is cancelled even when no logic
            // remains.
            _endTickEvent?.Dispose();
            var logic = Logic;
            if (logic == null)
            {
                return;
            }

            if (logic.Data != null && logic.Data.self != null)
            {
                logic.Data.self.informersChanged -= SelfOnInformersChanged;
                // Handlers are removed only from the current self's informers object.
                if (logic.Data.self.informers != null)
                {
                    logic.Data.self.informers.baseCellIdChanged -= InformersDataOnBaseCellIdChanged;
                    logic.Data.self.informers.gotRewardChanged -= InformersDataOnGotRewardChanged;
                    logic.Data.self.informers.endTimeChanged -= InformersDataOnEndTimeChanged;
                }
            }
        }
    }
}
