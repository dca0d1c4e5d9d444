/*
 * Controls a pickup vehicle that drives in along a transport path and parks in a queue slot. It
 * shows a resource effect until the player collects its cargo, then drives away and destroys
 * itself. Arrive builds the actual route and either snaps the pickup to its stop point or lets
 * Update steer it through each waypoint, braking over the last segments. OnClicked asks the
 * injected checker which resources fit in storage, then reports the fitting ones through Collect
 * and the overflowing ones through StorageFilled. Depart may arrive while the pickup is still
 * approaching, and Update then finishes the approach before leaving. SetData must run before
 * Arrive, because cargo visibility reads ResourceTypes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Views
{
    public class PickupView : MonoBehaviour
    {
        [SerializeField]
        private SkinMeshAnimator _animator;
        /// <summary>
        /// Cruising speed in units per second. It also sizes the braking run-in in Arrive and the
        /// waypoint-reached threshold in Update.
        /// </summary>
        [SerializeField]
        private float _speed;
        /// <summary>
        /// Delay per queue index before the arrival starts, so the pickup at index n waits n times
        /// this many seconds.
        /// </summary>
        [SerializeField]
        private float _arriveDelay = 1f;
        /// <summary>
        /// Spacing between parked pickups along the final path direction. Index 0 parks at the path
        /// end, and index 2 parks two spacings back.
        /// </summary>
        [SerializeField]
        private float _arrivalDist = 5f;
        /// <summary>
        /// Maximum turn rate while steering toward the next waypoint.
        /// </summary>
        [SerializeField]
        private float _degreesPerSec = 5f;
        /// <summary>
        /// Time to brake from _speed to zero. Arrive places the braking start at the distance this
        /// linear stop covers.
        /// </summary>
        [SerializeField]
        private float _slowDownTime;
        /// <summary>
        /// Delay per queue index before the departure sequence begins.
        /// </summary>
        [SerializeField]
        private float _departDelay = 1f;
        /// <summary>
        /// Seconds after departure begins before the Leaving animation plays.
        /// </summary>
        [SerializeField]
        private float _speedUpTime;
        /// <summary>
        /// Seconds after departure begins before the pickup is destroyed, whether or not it is
        /// still moving.
        /// </summary>
        [SerializeField]
        private float _departureTime = 5f;
        /// <summary>
        /// Cargo objects, each tied to a resource type. Only those for carried resources are shown.
        /// </summary>
        [SerializeField]
        private GameObjectData[] _cargo;

        /// <summary>
        /// Seconds before the resource effect reappears after a click that left cargo behind.
        /// </summary>
        private const float _minEffectDelay = 5;
        /// <summary>
        /// Floor on movement speed, so braking never stalls the pickup before it reaches the last
        /// waypoint.
        /// </summary>
        private const float _minSpeed = 0.1f;
        private bool _collected;
        private bool _departing;
        private bool _readyToDepart;
        /// <summary>
        /// When set together with a pending departure, the pickup still brakes and plays Stop at
        /// its stop point instead of driving through.
        /// </summary>
        private bool _needToStop;
        /// <summary>
        /// Index into _realPath of the waypoint currently being steered toward.
        /// </summary>
        private int _targetIndex;
        /// <summary>
        /// Queue position given to Arrive. It is reused when departure has to be started after
        /// braking.
        /// </summary>
        private int _index;
        private float _currentSpeed;
        private List<Vector3> _realPath;
        private Vector3 _departureDirection;
        private CanCollectTributeChecker _canCollectTributeChecker;
        /// <summary>
        /// Non-null while a delayed effect re-show is pending, which blocks a second one from
        /// starting.
        /// </summary>
        private Coroutine _effectDelayCoroutine;

        public ResourceEffectsController ResourceEffectsController { get; private set; }
        public IEnumerable<string> ResourceTypes { get; private set; }

        public bool Arriving { get; private set; }
        /// <summary>
        /// True while braking over the last path segments. Update sets it and clears it at the
        /// final waypoint.
        /// </summary>
        public bool Slowdown { get; private set; }

        [Serializable]
        private class GameObjectData
        {
            public string Resource;
            public GameObject GameObject;
        }

        /// <summary>
        /// Returns whether collection can proceed, and splits the offered resources into those that
        /// fit in storage and those that would overflow.
        /// </summary>
        public delegate bool CanCollectTributeChecker(IEnumerable<string> resources, out IEnumerable<string> collectableResources, out IEnumerable<string> overfilledResources);

        /// <summary>
        /// Raised with the resources that fit in storage.
        /// </summary>
        public event Action<PickupView, string[]> Collect;
        /// <summary>
        /// Raised at the end of each handled click with the overflowing resources.
        /// </summary>
        public event Action<IEnumerable<string>> StorageFilled;

        protected virtual void Awake()
        {
            ResourceEffectsController = GetComponent<ResourceEffectsController>();

            // Removed again in OnDestroy. It keeps the animator's sound muted outside the location
            // game state.
            GameStateManager.GameStateChanged += OnGameStateChanged;
        }

        /// <param name="resTypes">Тип ресурсов, лежащих в сумке</param>
        public void SetData(EffectsController fxController, CanCollectTributeChecker storageChecker, string[] resTypes)
        {
            // ResourceTypes drives both cargo visibility and resource effect creation.
            ResourceTypes = resTypes;
            _canCollectTributeChecker = storageChecker;
            ResourceEffectsController.SetFxController(fxController);
        }

        public void Arrive(TransportPath path, int index, bool instantly)
        {
            if (path == null)
            {
                throw new Exception("Path isn't defined");
            }

            // Resets collection so a reused pickup shows its cargo again.
            _collected = false;
            _index = index;
            _departureDirection = path.DepartureDirection;

            // The route is rebuilt from the path points plus three waypoints computed here.
            _realPath = new List<Vector3>();
            var origPath = path.GetPath();
            //Не берём последнюю точку, чтобы доп. участки очистить вручную.
            for (var i = 0; i < origPath.Length - 1; i++)
            {
                _realPath.Add(origPath[i]);
            }

            // Braking linearly from _speed to zero over _slowDownTime covers speed times time over
            // two. For example, speed 10 and time 2 give 10 units, so braking starts that far
            // before the stop point.
            var extraPathLength = _speed * _slowDownTime / 2;
            // Direction of the final path segment. This needs a path of at least two points.
            var lastDir = (origPath[origPath.Length - 1] - origPath[origPath.Length - 2]).normalized;
            // Pickups queue backward from the path end along that direction, each index one
            // _arrivalDist further back.
            var stopPoint = origPath[origPath.Length - 1] - lastDir * _arrivalDist * index;
            // Appends the braking start, a point at 30% of the braking distance before the stop,
            // and the stop point itself. Update starts braking on reaching the first of these and
            // plays Stop on reaching the second.
            _realPath.Add(stopPoint - lastDir * extraPathLength);
            _realPath.Add(stopPoint - lastDir * extraPathLength * 0.3f);
            _realPath.Add(stopPoint);
            SetCargoEnable(true);
            if (instantly)
            {
                // Instant arrival skips Update's steering: it places the pickup at the stop point
                // facing the last direction, with its effect and idle animation.
                transform.position = _realPath[_realPath.Count - 1];
                transform.rotation = Quaternion.LookRotation(lastDir);
                ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
                PlayAnimation(AnimationType.Idle, true);
            }
            else
            {
                // Steering starts toward waypoint 1 from the path start. Update leaves the pickup
                // still until the queued delay sets Arriving.
                _targetIndex = 1;
                transform.position = _realPath[0];
                transform.rotation = Quaternion.LookRotation(Vector3.left);
                StartCoroutine(OnArrivingStarted(index * _arriveDelay));
            }
        }

        private void SetCargoEnable(bool enable)
        {
            for (var i = 0; i < _cargo.Length; ++i)
            {
                // A cargo object is visible only when cargo is enabled and its resource is
                // carried.
                _cargo[i].GameObject.SetActive(enable && ResourceTypes.Contains(_cargo[i].Resource));
            }
        }

        public void Depart(int index, bool needToStop)
        {
            // The request is always remembered. While arriving, no coroutine starts here; Update
            // handles departure once the approach ends.
            _readyToDepart = true;
            _needToStop = needToStop;
            if (!Arriving)
            {
                StartCoroutine(OnDepartingStarted(index * _departDelay));
            }
        }

        /// <summary>
        /// Setting false shows the cargo and recreates the resource effect. Setting true only hides
        /// the cargo.
        /// </summary>
        public virtual bool Collected
        {
            get => _collected;
            set
            {
                _collected = value;
                SetCargoEnable(!_collected);

                if (!_collected)
                {
                    ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
                }
            }
        }

        private void PlayAnimation(AnimationType type, bool useRandomStart = false)
        {
            // Skips animations the animator lacks, and mutes their sound unless the game is in a
            // location state.
            if (_animator!=null && _animator.HasAnimation(type))
                _animator.PlayAnimation(type, null, useRandomStart, !GameStateTools.IsLocation(GameStateManager.GameState));
        }

        private IEnumerator OnArrivingStarted(float delay)
        {
            yield return new WaitForSeconds(delay);
            // Setting Arriving lets Update start moving the pickup along the route.
            Arriving = true;
            PlayAnimation(AnimationType.Arrival, false);
        }

        /// <summary>
        /// After the queued delay, Update moves the pickup along the departure direction. Two
        /// timers then play Leaving and later destroy the object.
        /// </summary>
        private IEnumerator OnDepartingStarted(float delay)
        {
            yield return new WaitForSeconds(delay);
            PlayAnimation(AnimationType.Departure);
            _departing = true;
            StartCoroutine(OnSpeedingUpEnded());
            StartCoroutine(OnMovedAway());
        }

        private IEnumerator OnSpeedingUpEnded()
        {
            yield return new WaitForSeconds(_speedUpTime);
            PlayAnimation(AnimationType.Leaving);
        }

        private IEnumerator OnMovedAway()
        {
            yield return new WaitForSeconds(_departureTime);
            DestroyPickup();
        }

        private void DestroyPickup()
        {
            _departing = false;
            Destroy(gameObject);
        }

        public virtual void OnClicked()
        {
            // Clicks are ignored while the UI is locked or after the cargo was taken.
            if (UiLockController.Locked)
                return;
            
            if (Collected)
                return;

            var canCollect = false;
            IEnumerable<string> collectableRes = null;
            IEnumerable<string> overfilledRes = null;
            // Without a checker nothing can be collected, and the effect just comes back after the
            // delay.
            if(_canCollectTributeChecker != null)
            {
                canCollect = _canCollectTributeChecker(ResourceTypes, out collectableRes, out overfilledRes);
            }

            // The effect is removed on every handled click. It stays hidden once collected, or
            // ShowEffectDelayed brings it back.
            ResourceEffectsController.DestroyEffect(EffectType.Resource, ResourceTypes);

            if (!canCollect)
            {
                ShowEffectDelayed();
            }
            else
            {
                // Nothing collectable and nothing overflowing counts as fully collected, and no
                // events are raised.
                if(collectableRes.Count() <= 0 && overfilledRes.Count() <= 0)
                {
                    Collected = true;
                    return;
                }
                // When everything fits, the pickup is marked collected. When some cargo overflows,
                // the cargo stays and the effect returns later, while the fitting part is still
                // reported through Collect.
                if(overfilledRes.Count() <= 0)
                {
                    Collected = true;
                }
                else
                {
                    ShowEffectDelayed();
                }
                Collect?.Invoke(this, collectableRes.ToArray());
            }

            // Raised on every click that reaches this point, including ones where nothing
            // overflowed.
            StorageFilled?.Invoke(overfilledRes);
        }

        private void ShowEffectDelayed()
        {
            // At most one delayed re-show runs at a time.
            if (_effectDelayCoroutine == null && ResourceTypes!=null)
            {
                _effectDelayCoroutine = StartCoroutine(OnEffectDelayOver());
            }
        }

        private IEnumerator OnEffectDelayOver()
        {
            yield return new WaitForSeconds(_minEffectDelay);
            _effectDelayCoroutine = null;
            // The effect is not recreated if the pickup was collected during the wait.
            if (!_collected && ResourceTypes!=null)
            {
                ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
            }
        }

        private void OnDestroy()
        {
            // Drops listeners and the checker, and detaches from the static game state event, so
            // the destroyed view is no longer referenced.
            StorageFilled = null;
            Collect = null;

            _canCollectTributeChecker = null;

            GameStateManager.GameStateChanged -= OnGameStateChanged;
        }

        private void Update()
        {
            // Squared distance travelled in one frame at cruising speed. A waypoint closer than
            // this counts as reached. For example, speed 10 at 0.02 s gives 0.2 units, or 0.04
            // squared.
            var minDistSqr = Time.deltaTime * Time.deltaTime * _speed * _speed;
            if (Arriving)
            {
                var toNextPoint = _realPath[_targetIndex] - transform.position;
                // While braking, speed falls by _speed/_slowDownTime each second and reaches zero
                // after _slowDownTime; otherwise it stays at _speed.
                if (toNextPoint.sqrMagnitude > minDistSqr)
                {
                    // У КОНЦА - ЗАМЕДЛЕНИЕ
                    _currentSpeed = Slowdown ? _currentSpeed - Time.deltaTime * _speed / _slowDownTime : _speed;

                    // Turning at most _degreesPerSec toward the waypoint and moving along the
                    // current heading makes the pickup curve through waypoints rather than hit
                    // them exactly.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation,
                        Quaternion.LookRotation(toNextPoint), _degreesPerSec * Time.deltaTime);

                    var forwardDirection = transform.rotation * Vector3.forward;
                    transform.position += forwardDirection.normalized
                                          * Mathf.Max(_currentSpeed, _minSpeed) * Time.deltaTime;
                }
                else if (_targetIndex < _realPath.Count - 1)
                {
                    // Braking and Stop are set up only when the pickup will actually halt: either
                    // no departure is pending, or the departure must still stop first.
                    if (!_readyToDepart || _needToStop)
                    {
                        // Braking begins once the braking start waypoint is reached, and Stop
                        // plays once the 30% point is reached.
                        Slowdown = _targetIndex >= _realPath.Count - 3;
                        if (_targetIndex >= _realPath.Count - 2)
                        {
                            PlayAnimation(AnimationType.Stop);
                        }
                    }
                    _targetIndex++;
                }
                else
                {
                    // The last waypoint has been reached.
                    Arriving = false;
                    _currentSpeed = 0;
                    // An uncollected pickup shows its effect and waits for a click. A collected
                    // pickup with a pending departure leaves, directly if it did not brake or
                    // through Depart's delayed sequence if it did.
                    if (!Collected)
                    {
                        ResourceEffectsController.CreateEffect(EffectType.Resource, ResourceTypes);
                    }
                    else if (_readyToDepart)
                    {
                        if (!Slowdown)
                        {
                            _departing = true;
                            Arriving = false;
                        }
                        else
                        {
                            Depart(_index, false);
                        }
                    }
                    Slowdown = false;
                }
            }

            if (_departing)
            {
                // Moves at full speed along the path's departure direction. A direction vector
                // shorter than one frame's step destroys the pickup at once.
                if (_departureDirection.sqrMagnitude > minDistSqr)
                {
                    transform.position += _departureDirection.normalized * _speed * Time.deltaTime;
                }

                else
                {
                    DestroyPickup();
                }
            }
        }

        private void OnGameStateChanged(GameState state)
        {
            // Sound is muted whenever the new state is not a location state.
            if(_animator!=null)
                _animator.SetMuteSound(!GameStateTools.IsLocation(state));
        }
    }
}
