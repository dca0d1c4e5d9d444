/*
 * Moves a transport object along a path to a parking spot, lets the player collect its cargo by
 * clicking, and then sends it away. Arrive builds _realPath and either places the object at once
 * or starts a delayed approach. Update then steers along the path, slowing over the last three
 * waypoints. A departure starts either from Depart or from Update when the path ends while
 * departure is pending. The object then moves along _departureDirection until OnMovedAway closes
 * the view. InitFx must run before any effect method, because it sets ResourceEffectsController.
 */
using UnityEngine;
using Rambo.Services.ViewServices;
using Elravan.Common;
using Elravan.Server;
using Rambo.Views.Common;
using Rambo.Views.Behaviours;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Rambo.Fx;
using Rambo.Common;
using Rambo.Battle.Visualization;

namespace Rambo.Views.Transport
{
	public class BaseTransportView<T> : View<T>, ITransportView where T : BaseTransportViewModel
	{
		/// <summary>
		/// Floor on the speed used for movement, so the object keeps creeping to the last waypoints
		/// after the slowdown has driven _currentSpeed to zero or below.
		/// </summary>
		const float _minSpeed = 0.1f;

		[SerializeField] float _arriveDelay = 1f;
		[SerializeField] float _arrivalDist = 5f;
		[SerializeField] float _degreesPerSec = 5f;
		[SerializeField] float _departDelay = 1f;
		[SerializeField] float _departureTime = 5f;

		[SerializeField]
		SkinMeshAnimator _animator = null;

		[SerializeField] GameObjectData[] _cargo = null;
		[SerializeField] float _speed = 0f;
		[SerializeField] float _slowDownTime;
		[SerializeField] float _speedUpTime;

		bool _departing;
		/// <summary>
		/// Depart sets these two flags and Update reads them as waypoints are reached, so a Depart
		/// call made during arrival waits until the path ends.
		/// </summary>
		bool _readyToDepart;
		bool _needToStop;
		/// <summary>
		/// _targetIndex is the waypoint in _realPath being steered toward; _index is the parking
		/// slot, which also scales the arrival and departure delays.
		/// </summary>
		int _targetIndex;
		int _index;
		float _currentSpeed;
		List<Vector3> _realPath;
		Vector3 _departureDirection;
		public IGuiManager GuiManager { get { return Use<IGuiManager>(); } }

        public ResourceEffectsController ResourceEffectsController { get; private set; }
        /// <summary>
        /// The getter reads the view model; the binding drives the setter, which only toggles cargo
        /// visibility and hides the cargo once it is collected.
        /// </summary>
        public virtual bool Collected 
        { 
            get { return ViewModel.Collected; }
            set { SetCargoEnable(!value); }
        }

		public Dictionary<EffectType, List<string>> ActiveEffects 
        { 
            get { return ViewModel.ActiveEffects; }
            set { }
        }

		public bool Arriving { get; private set; }
		public bool Slowdown { get; private set; }

		void PlayAnimation(AnimationType type, bool useRandomStart = false)
		{
			if (_animator != null && _animator.HasAnimation(type))
			{
				// The fourth argument is the same not-in-a-location flag that OnGameStateChanged
				// passes to SetMuteSound.
				_animator.PlayAnimation(type, null, useRandomStart, !GameStateTools.IsLocation (GameStateManager.GameState));
			}
		}

        IEnumerator OnArrivingStarted(float delay)
        {
            yield return new WaitForSeconds(delay);
            Arriving = true;
            PlayAnimation(AnimationType.Arrival);
        }

		IEnumerator OnDepartingStarted(float delay)
		{
			yield return new WaitForSeconds(delay);
			
			PlayAnimation(AnimationType.Departure);
			_departing = true;
			
			// Two independent timers run from here: the Leaving animation after _speedUpTime, and
			// Close after _departureTime.
			StartCoroutine(OnSpeedingUpEnded());
			StartCoroutine(OnMovedAway());
		}

		IEnumerator OnSpeedingUpEnded()
		{
			yield return new WaitForSeconds(_speedUpTime);

			PlayAnimation(AnimationType.Leaving);
		}

		IEnumerator OnMovedAway()
		{
			yield return new WaitForSeconds(_departureTime);
			
			DestroyPickup();
		}

		public void Awake()
		{
			// Subscribes to a static event; OnDispose removes the handler so a closed view is no
			// longer called.
			GameStateManager.GameStateChanged += OnGameStateChanged;
		}

		public void Arrive(TransportPath path, int index, bool instantly)
		{
			if (path == null)
			{
				throw new Exception("Path isn't defined");
			}
			_index = index;
			_departureDirection = path.DepartureDirection;

			// Rebuilds the path from every source point but the last, then adds three points
			// leading up to the parking spot.
			_realPath = new List<Vector3>();
			var pathArray = path.GetPath();
			for (int i = 0; i < pathArray.Length - 1; i++)
			{
				_realPath.Add(pathArray[i]);
			}
			// Distance covered when decelerating linearly from _speed to zero over _slowDownTime;
			// for example, speed 10 and slowDownTime 2 give 10 units.
			float stopDist = _speed * _slowDownTime / 2;
			// Needs at least two source points; the final segment's direction sets both the
			// approach line and the parked orientation.
			Vector3 pathDir = (pathArray[pathArray.Length - 1] - pathArray[pathArray.Length - 2]).normalized;
			// Slots queue back along the approach line; with _arrivalDist 5, slot 2 parks 10 units
			// short of the path end.
			Vector3 endPoint = pathArray[pathArray.Length - 1] - pathDir * _arrivalDist * index;

			// Slowdown starts at this point, and the Stop animation starts at the next one, which
			// lies 30% of stopDist before the spot.
			_realPath.Add(endPoint - pathDir * stopDist);
			_realPath.Add(endPoint - pathDir * stopDist * 0.3f);
			_realPath.Add(endPoint);

			SetCargoEnable(true);

			if (instantly)
			{
				transform.position = _realPath[_realPath.Count - 1];
				transform.rotation = Quaternion.LookRotation(pathDir);
				
				CreateEffects(ActiveEffects);
                PlayAnimation(AnimationType.Idle, true);
            }
			else
			{
				// Waypoint 0 is the spawn position, so steering begins toward waypoint 1; Arriving
				// stays false until the staggered delay passes.
				_targetIndex = 1;
				transform.position = _realPath[0];
				transform.rotation = Quaternion.LookRotation(Vector3.left);

				StartCoroutine(OnArrivingStarted(index * _arriveDelay));
			}
		}

		public void Depart(int index, bool needToStop)
		{
			_readyToDepart = true;
			_needToStop = needToStop;

			// While still arriving, only the flags are set, and Update starts the departure when
			// the last waypoint is reached.
			if (!Arriving)
			{
				StartCoroutine(OnDepartingStarted(index * _departDelay));
			}
		}

        public void InitFx(EffectsController controller)
        {
            ResourceEffectsController = GetComponent<ResourceEffectsController>();
            ResourceEffectsController.SetFxController(controller);
        }

        protected void ShowCollectEffect(Dictionary<string,int> resources)
        {
            ResourceEffectsController.CreateEffect(EffectType.GrabResource, resources.Keys.ToArray());
            ResourceEffectsController.CreateEffect(EffectType.GrabResourceGui, resources.Keys.ToArray(),
                (go) =>
                {
                    // The amount is looked up by whichever key ResourceEnumerator currently points
                    // at when the callback runs.
                    ResourceEffectsController.PlayGrabResourceGuiEffect(Use<IGuiManager>(), go, ResourceEffectsController.ResourceEnumerator.Current, resources[ResourceEffectsController.ResourceEnumerator.Current]);
                });
        }

		void Update()
		{
			// Squared length of one full-speed frame step; it is compared with sqrMagnitude to
			// decide that a waypoint is reached, without taking a square root.
			float minDist = Time.deltaTime * Time.deltaTime * _speed * _speed;
			if (Arriving)
			{
				Vector3 distance = _realPath[_targetIndex] - transform.position;
				if (distance.sqrMagnitude > minDist)
				{
					// While slowing, speed drops by _speed/_slowDownTime per second and so reaches
					// zero after _slowDownTime; otherwise the object runs at full speed.
					_currentSpeed = Slowdown ? _currentSpeed - Time.deltaTime * _speed / _slowDownTime : _speed;
					transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(distance), _degreesPerSec * Time.deltaTime);

					Vector3 forward = transform.rotation * Vector3.forward;
					// Moves along the current heading rather than straight at the waypoint, so
					// _degreesPerSec limits how tightly the path is followed.
					transform.position += forward.normalized * Mathf.Max(_currentSpeed, _minSpeed) * Time.deltaTime;
				}
				else if (_targetIndex < _realPath.Count - 1)
				{
					// An object already told to depart without stopping keeps full speed through
					// the last waypoints and gets no Stop animation.
					if (!_readyToDepart || _needToStop)
					{
						// With Count n, slowdown turns on after index n-3 is reached, and Stop
						// plays after index n-2 is reached.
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
					Arriving = false;
					_currentSpeed = 0;
					
					// Uncollected cargo shows its effects at the spot. Collected cargo with a
					// pending departure leaves: straight on if it never slowed, otherwise through
					// Depart with a slot-based delay.
					if (!Collected)
					{
						CreateEffects(ActiveEffects);
					}
					else if (_readyToDepart)
					{
						if (!Slowdown)
						{
							_departing = true;
							Arriving = false;
							StartCoroutine(OnMovedAway());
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
				// A zero or tiny departure direction closes the view at once instead of moving it.
				if (_departureDirection.sqrMagnitude > minDist)
				{
					transform.position += _departureDirection.normalized * _speed * Time.deltaTime;
				}
				else
				{
					DestroyPickup();
				}
			}
		}

		void DestroyPickup()
		{
			_departing = false;
			
			Close();
		}

		protected void DestroyEffect(EffectType type, string effectId)
		{
			ResourceEffectsController.DestroyEffect(type, new[] { effectId });
		}

		protected void CreateEffects(Dictionary<EffectType, List<string>> effects)
		{
			foreach (var kvp in effects)
			{
				ResourceEffectsController.CreateEffect(kvp.Key, kvp.Value);
			}
		}
		
		protected void SetCargoEnable(bool enable)
		{
			foreach (var c in _cargo)
			{
				// Each cargo object shows only when cargo is enabled and the view model still
				// holds that object's resource.
				c.GameObject.SetActive(enable && ViewModel.ContainsResource(c.Resource));
			}
		}

		public void OnClicked()
		{
			// Clicks do nothing while the UI is locked or after the cargo has been collected.
			if (UiLockController.Locked)
			{
				return;
			}
			if (Collected)
			{
				return;
			}

			Collect();
		}

		protected virtual void Collect()
		{
			ViewModel.Collect();
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			Bind(() => Collected, vm => vm.Collected);
			Bind(() => ActiveEffects, vm => vm.ActiveEffects);
		}

		public override void OnCreate()
		{
			base.OnCreate();
			// Overfilled alerts from the view model are shown through the GUI manager.
			ViewModel.Overfilled += ResourceOverfilled;
		}

		protected override void OnDispose()
		{
			GameStateManager.GameStateChanged -= OnGameStateChanged;
			base.OnDispose();
		}

		void ResourceOverfilled(Elravan.Locale.LocalizedString message)
		{
			GuiManager.ShowAlert(message);
		}

		private void OnGameStateChanged(GameState state)
		{
			if (_animator != null)
			{
				_animator.SetMuteSound(!GameStateTools.IsLocation(state));
			}
		}
	}
}
