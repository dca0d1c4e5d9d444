/*
 * Counts down the time until the clan donation limit resets and reports when the limit begins or
 * ends. Init stops any earlier timer, stores the logic and callback, starts a repeating one-second
 * timer and updates at once. Each update derives the remaining time from the last donation time,
 * the cooldown and the current time, and shows the text only while time remains. Dispose stops the
 * timer and drops the callback.
 */
using System;
using System.Collections;
using Elravan.Locale;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    /// <summary>
    /// The time left until the clan donation limit resets, counted every second from the last
    /// donation and the cooldown; the owner hears when the limit starts and stops holding.
    /// </summary>
    public class ClanBankResetTimer : MonoBehaviour, IDisposable
    {
        [SerializeField] private Text _text;

        private ISharedLogic _logic;
        private Action<bool> _limitChanged;
        private IEnumerator _timer;
        /// <summary>
        /// Null until the first update, so the first result is always reported.
        /// </summary>
        private bool? _limited;

        public void Init(ISharedLogic logic, Action<bool> limitChanged)
        {
            // Stopping the previous timer first means re-initialising never leaves two timers
            // running.
            Dispose();
            _logic = logic;
            _limitChanged = limitChanged;
            _limited = null;

            _timer = this.StartBehaviourTimer(1f, true, UpdateTime);
            // Called directly so the text is right at once instead of one second later.
            UpdateTime();
        }

        private void UpdateTime()
        {
            // A missing donation time counts as 0. Example: donated at 1000, cooldown 5000 and now
            // 4000 gives 2000 left, so the limit holds.
            var timeToReset = (long)((_logic.Data.self.clanDonateTime ?? 0) + _logic.Defs.clan.clanDonateCooldown
                - _logic.TimeProvider.GetTime());

            var limited = timeToReset > 0;
            _text.gameObject.SetActive(limited);
            if (limited)
            {
                _text.text = "clan_donate_window_timer".Localize(Converter.MsToFormatedString(timeToReset, false, false));
            }

            // Reports only changes, so the owner is not called on every tick.
            if (_limited != limited)
            {
                _limited = limited;
                if (_limitChanged != null)
                {
                    _limitChanged(limited);
                }
            }
        }

        public void Dispose()
        {
            this.StopBehaviourTimer(ref _timer);
            _limitChanged = null;
        }
    }
}
