/*
 * Spins a lottery wheel of reward slots so that it lands on a chosen sector. Awake creates one
 * slot item under each slot point; Init stores the shared logic, sets the start angle and fills
 * the slots from reward categories. StartRotate sets the state to "play", and Update then drives
 * the wheel's z rotation along an animation curve until _maxRotatingTime passes. OnRotationStoped
 * then shows the selector glow and calls the stored callback. Slot buttons are disabled while the
 * wheel spins and while the sectors are refilled.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Rambo.Gui.Controllers.Lottery
{
    public class LotteryWheelController : MonoBehaviour
    {
        private const string _stateStop = "stop";
        private const string _statePlay = "play";
        private const float _fullCircle = 360;

        [SerializeField]
        private Transform[] _slotPoints;
        [SerializeField]
        private Transform _wheel;
        [SerializeField]
        private GameObject _scelectorGlow;
        [SerializeField]
        private GameObject _wheelItemPrefab;
        [SerializeField]
        private float _maxRotatingTime = 10;
        /// <summary>
        /// Number of full turns the curve adds before the final sector angle.
        /// </summary>
        [SerializeField]
        private int _curveTurns = 9;
        [SerializeField]
        private AnimationCurve _curve;

        private Rambo.SharedLogic.ISharedLogic _logic;
        private WheelSlotController[] _slotItems;
        private float _currentAngle;
        /// <summary>
        /// State is the string "stop" or "play"; Update does nothing while it is "stop".
        /// </summary>
        private string _currentState = _stateStop;

        private Action _calbackFunction;
        /// <summary>
        /// Seconds since the current spin began; reset by StartRotate.
        /// </summary>
        private float _curveTimer;

        private void Awake ()
        {
            _scelectorGlow.SetActive (false);
            // One slot item per slot point, in the same order, so sector indexes match _slotPoints
            // indexes.
            _slotItems = new WheelSlotController[_slotPoints.Length];
            for (int i = 0; i < _slotPoints.Length; i++)
            {
                var item = Instantiate (_wheelItemPrefab, _slotPoints[i], false);
                _slotItems[i] = item.GetComponent<WheelSlotController>();
                _slotItems[i].Init ();
            }
        }

        public void Init (Rambo.SharedLogic.ISharedLogic logic, lanvetor.rambo.defData.ChestRewardCategory[] rewardCategorys, float currentAngle = 0)
        {
            _logic = logic;
            ResetWheel (rewardCategorys, currentAngle);
        }

        private void ResetWheel (lanvetor.rambo.defData.ChestRewardCategory[] rewardCategorys, float currentAngle = 0)
        {
            SetWheelAngle (currentAngle);
            // With needToWait false the coroutine never yields, so every slot is filled before
            // StartCoroutine returns.
            StartCoroutine (ResetWheelSectorsCoroutine (rewardCategorys, null, false));
        }

        public void StartRotate (int sectorId, Action calback)
        {
            SetItemsEnable(false);
            _curveTimer = 0;
            // Final angle counts back from a full circle: with 8 slots and sectorId 2 it is 360 -
            // 45 * 2 = 270 degrees, and sectorId 0 gives 360.
            _currentAngle = _fullCircle - _fullCircle / _slotItems.Length * sectorId;
            _currentState = _statePlay;
            _scelectorGlow.SetActive (false);
            // The callback is kept until the spin ends and is replaced by each new StartRotate.
            _calbackFunction = calback;
        }

        private void SetItemsEnable(bool enable)
        {
            for (int i = 0; i < _slotItems.Length; i++)
            {
                // Each slot item must carry a SpecialButton component.
                _slotItems[i].GetComponent<Rambo.Tutorial.SpecialButton>().enabled = enable;
            }
        }

        private void OnRotationStoped ()
        {
            _currentState = _stateStop;
            _scelectorGlow.SetActive (true);
            if (_calbackFunction != null)
            {
                _calbackFunction ();
            }

            // Buttons are turned on again only after the callback has run.
            SetItemsEnable(true);
        }

        private void SetWheelAngle (float angle)
        {
            _wheel.eulerAngles = new Vector3 (_wheel.eulerAngles.x, _wheel.eulerAngles.y, angle);
        }

        public void ResetWheelSectors (lanvetor.rambo.defData.ChestRewardCategory[] rewardCategorys, Action calback)
        {
            StartCoroutine (ResetWheelSectorsCoroutine (rewardCategorys, calback, true));
        }

        private IEnumerator ResetWheelSectorsCoroutine (lanvetor.rambo.defData.ChestRewardCategory[] rewardCategorys, Action calback, bool needToWait)
        {
            SetItemsEnable(false);
            _scelectorGlow.SetActive (false);
            for (int i = 0; i < _slotItems.Length; i++)
            {
                // rewardCategorys is read by slot index, so it needs at least as many entries as
                // there are slots.
                _slotItems[i].Reset (rewardCategorys[i].reward, _logic, needToWait);
                // When waiting, slots refresh 0.1 s apart, then there is a 0.5 s pause before the
                // callback; with 8 slots that is 1.3 s in all.
                if(needToWait)
                    yield return new WaitForSeconds (0.1f);
            }

            if(needToWait)
                yield return new WaitForSeconds(0.5f);
            
            if (calback != null)
            {
                calback ();
            }

            SetItemsEnable(true);
        }

        private void Update ()
        {
            if (_currentState == _stateStop)
                return;

            _curveTimer += Time.deltaTime;
            // Angle = curve(t / max) * (turns * 360 + target); with 9 turns and a 270 target, a
            // curve value of 1 gives 3510 degrees, which is nine turns plus 270.
            _wheel.eulerAngles = new Vector3 (_wheel.eulerAngles.x, _wheel.eulerAngles.y, _curve.Evaluate (_curveTimer / _maxRotatingTime) * (_curveTurns * _fullCircle + _currentAngle));
            // Stops on the first frame where elapsed time reaches _maxRotatingTime, so the last
            // frame can evaluate the curve slightly past 1.
            if (_curveTimer / _maxRotatingTime >= 1)
                OnRotationStoped ();
        }
    }
}
