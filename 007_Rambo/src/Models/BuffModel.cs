/*
 * Keeps one scheduled timer per active buff of the player's own data, so that each buff is
 * deactivated when its expiry time passes. Init builds the timers and subscribes to changes of the
 * whole buff dictionary, of single buff entries and of the player's data itself; each of these
 * rebuilds every timer by calling Clean and then StartTracking. A changed single entry also raises
 * OnBuffChanged with the buff id and the type from its definition. The list of timers is shared
 * state that GetTimerTimeLeftOfBuffType reads.
 */
using System;
using System.Collections.Generic;
using Elravan.SharedLogic;
using evtedor;
using Rambo.ServcieContainer;
using Rambo.SharedLogic;
using Elravan.Common;
using Elravan.Rambo.Resources;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class BuffModel : ModelBase
    {
        /// <summary>
        /// Raised after a single buff entry changes, with the buff id and that buff's definition
        /// type.
        /// </summary>
        public event Action<string, string> OnBuffChanged;

        public static class Type
        {
            public const string Shield = "shield";
        }

		private class TimerInfo
		{
			public ITickEvent tickEvent;
			public string buffId;
			public string buffType;
		}

		/// <summary>
		/// Filled by StartTracking and emptied by Clean; holds only buffs that had not expired when
		/// tracking last ran.
		/// </summary>
		private readonly List<TimerInfo> _timers = new List<TimerInfo>();

        public BuffModel()
        {
        }

        public void Init()
        {
            StartTracking();

            Logic.Data.self.buffsChanged += OnBuffsChanged;
            if (Logic.Data.self.buffs != null)
            {
                // Removing before adding keeps the handler subscribed once, even if it was already
                // attached.
                Logic.Data.self.buffs.ItemChanged -= BuffsOnItemChanged;
                Logic.Data.self.buffs.ItemChanged += BuffsOnItemChanged;
            }
            // The player's data comes anew (self) with each switch back to his own map: its buffs
            // are tracked then.
            Logic.Data.selfChanged += OnSelfChanged;
        }

        /// <summary>
        /// A new player-data object needs its own buffsChanged subscription, and its buffs are then
        /// rebuilt at once.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            self.buffsChanged += OnBuffsChanged;
            OnBuffsChanged(self.buffs);
        }

        private void OnBuffsChanged(DispatchingDictionary<string, double, double?> dispatchingDictionary)
        {
            if (Logic.Data.self.buffs != null)
            {
                Logic.Data.self.buffs.ItemChanged -= BuffsOnItemChanged;
                Logic.Data.self.buffs.ItemChanged += BuffsOnItemChanged;
            }

            Clean();
            StartTracking();
        }

        private void BuffsOnItemChanged(string s, double? d)
        {
            Clean();
            StartTracking();

            // Runs after the timers are rebuilt, so listeners that read the remaining time see the
            // new state.
            var buffDef = Logic.Defs.buffs[s];
            OnBuffChanged?.Invoke(s, buffDef.type);
        }

        private void StartTracking()
        {
            if (Logic.Data.self.buffs == null)
            {
                return;
            }

            // Unhooked during the loop so that an entry change made while expired buffs are ended
            // does not re-enter Clean and StartTracking; rehooked at the end.
            Logic.Data.self.buffs.ItemChanged -= BuffsOnItemChanged;
            // The keys are copied so the loop keeps working if the dictionary changes while it
            // runs.
            var buffIds = new List<string>(Logic.Data.self.buffs.Keys);
			foreach (var buffId in buffIds)
            {
                var def = Logic.Defs.buffs[buffId];
                var expiresAt = Logic.Data.self.buffs[buffId];

                // A buff already past its expiry is ended now; one expiring exactly at the current
                // time is scheduled instead.
                if (expiresAt < Logic.TimeProvider.GetTime())
                {
                    OnBuffTimeEnd(buffId, def.type);
                }
                else
                {
                    var tickEvent = Logic.GlobalTicks.AddAt(expiresAt, () => OnBuffTimeEnd(buffId, def.type));
                    _timers.Add(new TimerInfo
                    {
                        tickEvent = tickEvent,
                        buffId = buffId,
                        buffType = def.type
                    });
                }
            }

            Logic.Data.self.buffs.ItemChanged += BuffsOnItemChanged;
        }

		/// <summary>
		/// Disposes every scheduled tick event before clearing the list, so no old timer fires
		/// after a rebuild.
		/// </summary>
		private void Clean()
        {
            foreach (var timerInfo in _timers)
            {
                timerInfo.tickEvent.Dispose();
            }
			_timers.Clear();
		}

		private void OnBuffTimeEnd(string buffId, string buffType)
        {
			// Once the buff is deactivated, the callback starts the ShieldOff tutorial stage.
			Logic.Commands.DeactivateBuff(buffId, () =>
			{
				Logic.Commands.StartTutorialStage(ReservedTutorId.ShieldOff, false);
			});
        }

        /// <summary>
        /// Uses the first tracked timer of that type: for example, expiry 1000 and current time 940
        /// give 60. Returns 0 when no timer of that type is tracked.
        /// </summary>
        public double GetTimerTimeLeftOfBuffType(string buffType)
        {
			foreach (var timerInfo in _timers)
			{
				if (timerInfo.buffType == buffType)
				{
					return timerInfo.tickEvent.ExpiresAt - Logic.TimeProvider.GetTime();
				}
			}

			return 0;
        }

        public bool IsBuffOfTypeActive(string buffType)
        {
            // Asks the shared queries with the current time rather than reading the tracked
            // timers.
            return Logic.Queries.IsBuffOfTypeActive(buffType, Logic.TimeProvider.GetTime());
        }
    }
}
