using System;
using System.Collections;
using Elravan.Common;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The countdown on a dead hero's card: the time until the hero is back, and how much of the
    /// death cooldown has passed. It counts every second while shown; the card shows it only
    /// while the hero is dead.
    /// </summary>
    public class HeroCardDeathTimer : MonoBehaviour
    {
        [SerializeField] private Text _timeLeft;
        [SerializeField] private ProgressBar _progress;

        private TimeProvider _timeProvider;
        private HeroModel _hero;
        private IEnumerator _timer;

        public void Init(TimeProvider timeProvider, HeroModel hero)
        {
            _timeProvider = timeProvider;
            _hero = hero;

            this.StopBehaviourTimer(ref _timer);
            if (isActiveAndEnabled)
            {
                StartTimer();
            }
        }

        private void OnEnable()
        {
            if (_hero != null)
            {
                StartTimer();
            }
        }

        private void OnDisable()
        {
            this.StopBehaviourTimer(ref _timer);
        }

        private void StartTimer()
        {
            this.StopBehaviourTimer(ref _timer);
            _timer = this.StartBehaviourTimer(1, true, Refresh);
            Refresh();
        }

        private void Refresh()
        {
            var deathEndTime = _hero != null ? _hero.Data.deathEndTime : null;
            if (deathEndTime == null)
            {
                _timeLeft.text = string.Empty;
                return;
            }

            var left = Math.Max(0d, deathEndTime.Value - _timeProvider.GetTime());
            _timeLeft.text = left.MsToFormatedString();

            if (_progress != null)
            {
                var duration = (long)_hero.DeadDuration;
                _progress.SetCapacity(duration);
                _progress.SetValue(Math.Max(0L, duration - (long)left), true);
            }
        }
    }
}
