/*
 * Shows the current win streak and a countdown to its expiry for the last opened NPC chain event.
 * Init looks that event up in the data center, subscribes to its streak count and expiry change
 * events, and applies the current values. A global tick scheduled at the expiry time calls
 * Dispose, and so does an expiry that is already past. Dispose hides the object, drops the tick
 * and unsubscribes; OnDestroy calls it too.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.NpcChain
{
    public class ScreenNpcChainStreakTimer : MonoBehaviour
    {
        [SerializeField]
        private Text _headerValue;
        [SerializeField]
        private TimeProgressBar _timeProgressBar;

        private ITickEvent _tick;
        private ISharedLogic _logic;
        private IDataCenter _dataCenter;


        private ChainEvent _chainEvent;
        /// <summary>
        /// Prevents adding the handlers twice and prevents removing handlers that were never added.
        /// </summary>
        private bool _subscribed;

        private void UpdateStreakCount(int streakCount)
        {
            // Ignores notifications that arrive after Dispose has cleared the event.
            if (_chainEvent == null)
                return;

            _headerValue.text = "npcchain_streak_item_wins_count".THashAutoLocalize(streakCount);
        }

        private void Dispose()
        {
            DisposeTick();

            gameObject.SetActive(false);
            Unsubscribe();

            _chainEvent = null;
        }

        private void DisposeTick()
        {
            if (_tick != null)
                _tick.Dispose();

            _tick = null;
        }

        private void UpdateTimer(double time)
        {
            if (_chainEvent == null)
                return;

            if (time <= _logic.TimeProvider.GetTime())
            {
                Dispose();
                return;
            }

            // The bar is given the remaining time. Example: expiry 1000 with current time 940
            // starts it at 60.
            _timeProgressBar.StartTick((long)(time - _logic.TimeProvider.GetTime()), 0);
            // Any earlier tick is disposed before the new one is scheduled, so only the latest
            // expiry hides the view.
            DisposeTick();

            _tick = _logic.GlobalTicks.AddAt(time, Dispose);
        }

        private void Subscribe()
        {
            if (_subscribed || _chainEvent == null)
                return;

            _chainEvent.streakExpiresChanged += UpdateTimer;
            _chainEvent.streakCountChanged += UpdateStreakCount;
            _subscribed = true;
        }

        private void Unsubscribe()
        {
            if (!_subscribed || _chainEvent == null)
                return;
            _chainEvent.streakExpiresChanged -= UpdateTimer;
            _chainEvent.streakCountChanged -= UpdateStreakCount;
            _subscribed = false;
        }

        public void Init(IDataCenter dataCenter, ISharedLogic logic)
        {
            // The object is activated before the checks. If there is no data for the last opened
            // event, it stays visible but the header and timer are not set.
            gameObject.SetActive(true);
            _dataCenter = dataCenter;
            _logic = logic;

            if (_dataCenter == null || _dataCenter.NpcChainsModel == null || _dataCenter.NpcChainsModel.ChainData == null || !_dataCenter.NpcChainsModel.ChainData.ContainsKey(_dataCenter.NpcChainsModel.LastOpenedNpcChainEventId))
                return;

            var eventId = _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            // Unsubscribes first, so calling Init again does not double the handlers. It detaches
            // them from the event stored before, which the new one may replace.
            Unsubscribe();
            _chainEvent = _dataCenter.NpcChainsModel.ChainData[eventId];

            Subscribe();
            UpdateStreakCount(_chainEvent.streakCount);
            UpdateTimer(_chainEvent.streakExpires);
        }
        private void OnDestroy()
        {
            Dispose();
        }
    }
}
