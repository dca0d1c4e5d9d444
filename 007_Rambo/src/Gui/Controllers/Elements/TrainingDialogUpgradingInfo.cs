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
    /// The training dialog's panel for a ground being upgraded (no squad can be trained then): the
    /// time left of the upgrade and its progress, refreshed every second while shown.
    /// </summary>
    public class TrainingDialogUpgradingInfo : MonoBehaviour
    {
        [SerializeField] private Text _timeLeft;
        [SerializeField] private ProgressBar _progress;

        private TrainingGroundModel _model;
        private TimeProvider _timeProvider;
        private IEnumerator _timer;

        public void Init(TrainingGroundModel model, TimeProvider timeProvider)
        {
            _model = model;
            _timeProvider = timeProvider;

            this.StopBehaviourTimer(ref _timer);
            _timer = this.StartBehaviourTimer(1, true, Refresh);
            Refresh();
        }

        private void Refresh()
        {
            if (_model == null || _model.State == null)
                return;

            var duration = (long)(_model.State.endTime - _model.State.startTime);
            var left = Math.Max(0L, (long)_model.State.endTime - _timeProvider.GetTime());

            _timeLeft.text = left.MsToFormatedString();
            if (_progress != null)
            {
                _progress.SetCapacity(duration);
                _progress.SetValue(duration - left, true);
            }
        }

        private void OnDisable()
        {
            this.StopBehaviourTimer(ref _timer);
        }
    }
}
