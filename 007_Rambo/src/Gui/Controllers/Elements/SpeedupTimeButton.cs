/*
 * Drives a battle speed button with a tap and a hold behaviour. A tap steps to the next speed
 * through the time manager. Holding for half a second climbs through each higher speed every 0.3
 * seconds, and releasing after a hold restores the speed saved on press. Pointer down saves the
 * speed and starts the hold coroutine; pointer up stops it and uses _speedupClickLocked to choose
 * between the two outcomes.
 */
using System.Collections;
using Rambo.Battle.Initialization;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

namespace Rambo.Gui.Controllers.Elements
{
    public class SpeedupTimeButton : MonoBehaviour
    {
        [SerializeField] private Text _speedButtonLabel;

        private BattleTimeManager _timeManager;

        private int _savedSpeed;
        private bool _speedupClickLocked;
        private IEnumerator _speedUpCoroutine;

        public void Init(BattleTimeManager timeManager)
        {
            _timeManager = timeManager;
            UpdateCurrentSpeed();
        }
        
        public void OnSpeedupPointerDown()
        {
            _savedSpeed = _timeManager.CurrentSpeedIndex;
            StartSpeedUpCoroutine();
        }
        
        public void OnSpeedupPointerUp()
        {
            StopSpeedUpCoroutine();

            // The flag is set only after the 0.5 second wait, so a release before then counts as a
            // tap.
            if (_speedupClickLocked)
            {
                _timeManager.CurrentSpeedIndex = _savedSpeed;
                UpdateCurrentSpeed();
                _speedupClickLocked = false;
            }
            else
            {
                _timeManager.ChangeSpeed();
                UpdateCurrentSpeed();
            }
        }

        private void StartSpeedUpCoroutine()
        {
            // Stopping first keeps at most one hold coroutine running if pointer down fires twice.
            StopSpeedUpCoroutine();
            _speedUpCoroutine = SpeedUpCoroutine();
            StartCoroutine(_speedUpCoroutine);
        }

        private void StopSpeedUpCoroutine()
        {
            if (_speedUpCoroutine != null)
            {
                StopCoroutine(_speedUpCoroutine);
                _speedUpCoroutine = null;
            }
        }

        private IEnumerator SpeedUpCoroutine()
        {
            yield return new WaitForSeconds(0.5f);

            _speedupClickLocked = true;

            // With 4 speeds and current index 1, the hold sets index 2, then 3, then ends at the
            // top speed, which holds until release.
            for(int speed = _timeManager.CurrentSpeedIndex + 1; speed < _timeManager.SpeedsCount; speed++)
            {
                _timeManager.CurrentSpeedIndex = speed;
                UpdateCurrentSpeed();

                yield return new WaitForSeconds(0.3f);
            }

            // Clearing the reference here makes a later StopSpeedUpCoroutine a no-op.
            _speedUpCoroutine = null;
        }

        private void UpdateCurrentSpeed()
        {
            _speedButtonLabel.text = "x" + _timeManager.GetCurrentSpeed();
        }
    }
}
