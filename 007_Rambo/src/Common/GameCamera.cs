/*
 * Top-down camera that keeps a look point on the ground and places itself at a distance back along
 * a fixed look direction. Drag input moves the look point by the difference between ground raycast
 * hits, and FixedUpdate then continues the leftover velocity as decaying inertia. FixedUpdate also
 * eases the current distance toward a target set by Zoom. Every look-point change is clamped into
 * a 45-degree-rotated bounds rectangle that grows as the camera zooms in, and every distance step
 * updates field of view, LOD state, zoom listeners and the shadow projector.
 */
using UnityEngine;
using System;
using Elravan.Log;

namespace Rambo.Common
{
    public class GameCamera : MonoBehaviour
    {
        [SerializeField]
        private float _minDistance = 30f;
        [SerializeField]
        private float _maxDistance = 90f;
        [SerializeField]
        private float _minFov = 25f;
        [SerializeField]
        private float _maxFov = 25f;
        [SerializeField]
        private float _defaultDistance = 90f;
        [SerializeField]
        private float _minDistanceOffset = 10f;
		[SerializeField]
		private float _lodSwitchDistance;

		[SerializeField]
		private float _zoomSpeed = 120f;
		[SerializeField]
		private float _zoomLerpFactor = 0.1f;
		[SerializeField]
		private float _zoomOffsetLerpFactor = 0.01f;
		[SerializeField]
		private float _zoomPrecision = 1f;

		[SerializeField]
		private Vector3 _lookDirection = Vector3.down;

		[SerializeField]
		private float _boundScaleFactor = 1.35f;

		[SerializeField]
		[Range(0, 1)]
		private float _maxUIScaleRatioScale = 1f;
		[SerializeField]
		[Range(0, 1)]
		private float _minUIScaleRatioScale;
		[SerializeField]
		[Range(0, 1)]
		private float _uiScaleFactor = 0.25f;
		/// <summary>
		/// Identity until Initialize replaces it, so the ratio measurements taken inside Initialize
		/// are uncorrected.
		/// </summary>
		private Func<float, float> _scaleCorrector = (scale) => scale;

		private float _minUIScaleRatio;
		private float _maxUIScaleRatio;
		private float _uiScaleRange;

		private Camera _camera;		

		private Vector3 _curPosition;
		private Vector3 _velocity;
		private Vector3 _startLookPoint = Vector3.zero;
		/// <summary>
		/// Fraction of inertia velocity kept per fixed step. For example, a speed of 8 falls below
		/// 0.0002 after about 27 steps.
		/// </summary>
		private float _cameraSmoothFactor = 0.67f;
		private bool _underInertia;


		private float _curDistance;
		private float _targetDistance;
		/// <summary>
		/// Set when a zoom reaches the minimum distance, so UpdateZoom can later move the target
		/// back out by _minDistanceOffset.
		/// </summary>
		private bool _minZoomed;

		private Collider _groundCollider;

		private Vector3 _curLookPoint = Vector3.zero;

		private ShadowProjectorManager _shadowProjectorManager;

		private Rect _boundsRect;

		private MovementAnimation _movementAnimation;


        public event Action DragStarted;
		public event Action ZoomChanged;
		public event Action<bool> SwithToLow;

		public bool IsHiLod { get; private set; }

		public void SetCollider(Collider cameraCollider)
        {
            _groundCollider = cameraCollider;
        }
		public void SetDragBounds(Rect boundsRect)
		{
			_boundsRect = boundsRect;
		}
		public void SetStartLookPoint(Vector3 lookPoint)
		{
			_startLookPoint = lookPoint;
		}

        public void Initialize()
        {
			_movementAnimation = new MovementAnimation(this);
			_camera = GetComponent<Camera>();
			_shadowProjectorManager = GetComponent<ShadowProjectorManager>();
			if (_shadowProjectorManager == null)
			{
				Tracer.LogError("Camera GameObject doesn't contain ShadowProjectorManager Component", TagType.Critical);
			}
			transform.forward = _lookDirection;

            _minUIScaleRatio = 0;
            _maxUIScaleRatio = float.MaxValue / _maxUIScaleRatioScale;
			// Each call moves the camera to that distance and measures there. The ratio at the
			// nearest distance becomes the maximum and the one at the farthest becomes the
			// minimum.
			_maxUIScaleRatio = CalculateUIScaleRatio(_minDistance);
			_minUIScaleRatio = CalculateUIScaleRatio(_maxDistance);
			_uiScaleRange = _maxUIScaleRatio - _minUIScaleRatio;

			// The corrector maps raw ratios onto a sub-range and clamps to [min, max]. For
			// example, with min scale 0.2 and max scale 0.8, k is 0.6: a raw min maps to min +
			// 0.2·range and a raw max to min + 0.8·range.
			var k = _maxUIScaleRatioScale - _minUIScaleRatioScale;
			_scaleCorrector = (scale) => Mathf.Clamp(scale * k + _minUIScaleRatio * (1 - k) + _uiScaleRange * _minUIScaleRatioScale, _minUIScaleRatio, _maxUIScaleRatio);
			

			// Restores the default distance after the measurements moved the camera, then
			// recomputes FOV and position.
			_curDistance = _targetDistance = _defaultDistance;
			UpdateFov();
			LookAtStartPoint();
		}
		public void Clear()
		{
			SwithToLow = null;
		}

		private float CalculateUIScaleRatio(float distance)
		{
			_curDistance = _targetDistance = distance;
			LookAtStartPoint();

			return GetUIScaleRatio(_startLookPoint);
		}
		public void LookAtStartPoint()
		{
			SetCurLookPoint(_startLookPoint);
		}
		public float GetFogSettings()
		{
			// Normalized distance, 0 at the minimum and 1 at the maximum; unlike
			// GetDistanceNormalized, it is not clamped.
			return (_curDistance - _minDistance) / (_maxDistance - _minDistance);
		}
		public MovementAnimation StartMoveAnimated(Vector3 to, float time, bool withAcceleration = false)
		{
			if (_movementAnimation == null)
			{
				_movementAnimation = new MovementAnimation(this);
			}
			// Animates from the current look point, and each step goes through SetCurLookPoint, so
			// bounds still apply.
			_movementAnimation.MoveAnimated(_curLookPoint, to, time, (v) => SetCurLookPoint(v), withAcceleration);
			return _movementAnimation;
		}
        public float GetUIScaleRatio(Vector3 worldOrigin)
        {
            // Counts the vertical screen pixels between worldOrigin and one world unit below it,
            // then scales by _uiScaleFactor and applies the corrector.
            var p1 = _camera.WorldToScreenPoint(worldOrigin);
            var p2 = _camera.WorldToScreenPoint(worldOrigin + Vector3.down);
            var length = p1.y - p2.y;

			var result = _uiScaleFactor * length;

			result = _scaleCorrector(result);

			return result;
        }
		public void DragStart()
		{
			// A new drag stops any running animated move and any inertia left from the previous
			// drag.
			if (_movementAnimation != null && _movementAnimation.IsActive)
			{
				_movementAnimation.StopAnimation();
			}
			_underInertia = false;
			if (DragStarted != null)
			{
				DragStarted();
			}
		}
		public void DragEnd()
		{
			_underInertia = true;

			// Release speed is capped at 8 units per fixed step; below 1 the inertia is dropped
			// entirely.
			if(_velocity.magnitude > 8)
            {
                _velocity = _velocity.normalized * 8;
            }
            else if(_velocity.magnitude < 1)
            {
                _underInertia = false;
                _velocity = Vector3.zero;
            }
		}
		public void DragMove(Vector3 curMousePos, Vector3 mouseDelta)
		{
			// If either the previous or the current cursor position misses the ground collider,
			// this drag step is ignored.
			var prevMousePos = curMousePos - mouseDelta;
			var prevCameraCollisionNullable = GetGroundCollision(prevMousePos);
			var cameraCollisionNullable = GetGroundCollision(curMousePos);
			if (prevCameraCollisionNullable == null || cameraCollisionNullable == null)
			{
				return;
			}
			var prevCameraCollision = prevCameraCollisionNullable.Value;
            var cameraCollision = cameraCollisionNullable.Value;

            // Moving the look point by the previous hit minus the current hit keeps the grabbed
            // ground point under the cursor.
            _velocity = prevCameraCollision - cameraCollision;
            SetCurLookPoint(_curLookPoint + _velocity);

            // Converts the per-frame delta into a per-fixed-step velocity, since inertia is
            // applied in FixedUpdate.
            var koeff = Time.fixedDeltaTime / Time.smoothDeltaTime;
            _velocity *= koeff;
        }
        private Vector3 GetPointInBounds(Vector3 point)
        {
            float x = point.x;
            float z = point.z;

            var scaledBoundsRect = GetScaledBoundsRect();
            if (scaledBoundsRect.width > 0 && scaledBoundsRect.height > 0)
            {
                x = point.x - scaledBoundsRect.x;
                z = point.z - scaledBoundsRect.y;

                // Rotates into the rect frame (0.707 is 1/√2), clamps u and v, and rotates back.
                // With a rect of size 10 at the origin, point (10,y,10) gives u 14.14, clamped to
                // 10, and v 0, which returns (7.07,y,7.07).
                var u = (x + z) * 0.707106781f;
                var v = (z - x) * 0.707106781f;

                if (u > scaledBoundsRect.width)
                {
                    u = scaledBoundsRect.width;
                }
                else if(u < 0)
                {
                    u = 0;
                }

                if (v > scaledBoundsRect.height)
                {
                    v = scaledBoundsRect.height;
                }
                else if (v < 0)
                {
                    v = 0;
                }

                x = (u - v) * 0.707106781f + scaledBoundsRect.x;
                z = (u + v) * 0.707106781f + scaledBoundsRect.y;
            }

            return new Vector3(x, point.y, z);
        }

        /// <summary>
        /// Scale runs from 1 at the maximum distance to _boundScaleFactor at the minimum. At 1.35,
        /// a 100×100 rect becomes 135×135, with y shifted by -17.5 and x unchanged.
        /// </summary>
        private Rect GetScaledBoundsRect()
        {
            // Values below 1 are raised to 1 in the field itself, so the bounds never shrink.
            if(_boundScaleFactor < 1)
                _boundScaleFactor = 1;

            float factor = ((_maxDistance - _curDistance) / (_maxDistance - _minDistance)) * (_boundScaleFactor - 1) + 1;
            Vector2 scaleVector = new Vector2(factor, factor);
            
            Rect scaledRect = _boundsRect;
            Vector2 scaledSize = _boundsRect.size;
            scaledSize.Scale(scaleVector);
            Vector2 deltaSize = scaledSize - _boundsRect.size;
            scaledRect.size = scaledSize;

            Vector2 scaledPosition = _boundsRect.position + new Vector2(0, -deltaSize.y/2);
            scaledRect.position = scaledPosition;
            

            return scaledRect;
        }

		public void Zoom(float value)
		{
			if (_movementAnimation != null)
			{
				_movementAnimation.StopAnimation();
			}
			// Positive values zoom out. For example, value 0.1 at speed 120 moves the target 12
			// units, and the result is then clamped to [min, max].
			var delta = value * _zoomSpeed;
			_targetDistance += delta;
			if (_targetDistance <= _minDistance)
			{
				_targetDistance = _minDistance;
				_minZoomed = true;
			}
			else
			{
				_minZoomed = false;
			}

			_targetDistance = (_targetDistance <= _maxDistance) ? _targetDistance : _maxDistance;
		}		
		public void GodSetCameraDistance(float value)
		{
			if (_movementAnimation != null)
			{
				_movementAnimation.StopAnimation();
			}
			// Sets the target with no min/max clamp and no rebound flag.
			_targetDistance = value;
		}
		public float GetDistanceNormalized()
		{
			return Mathf.Clamp((_curDistance - _minDistance) / (_maxDistance - _minDistance), 0, 1);
		}

		public void FixedUpdate()
		{
			UpdateMove();
			UpdateZoom();
		}
		public Vector3? GetGroundCollision(Vector2 position)
		{
			if (_groundCollider == null)
			{
				return null;
			}

			var ray = _camera.ScreenPointToRay(position);
			RaycastHit hit;
			if (_groundCollider.Raycast(ray, out hit, float.PositiveInfinity))
			{
				return hit.point;
			}
			return null;
		}

		private void UpdateMove()
        {
			if (!_underInertia)
			{
				return;
			}

			if (_velocity.magnitude > 0.0002)
            {
                _curLookPoint += _velocity;
				SetCurLookPoint(_curLookPoint);
                _velocity *= _cameraSmoothFactor;
            }
            else
            {
                _underInertia = false;
            }
        }
		private void UpdateZoom()
		{
			// The distance only moves while it is more than _zoomPrecision from the target, which
			// also marks when easing ends.
			var distanceDelta = _curDistance - _targetDistance;
			if (Mathf.Abs(distanceDelta) > _zoomPrecision)
			{
				// Inside the offset, moving outward uses the slower factor. With min 30 and offset
				// 10, a zoom to 30 eases in; once it settles, the target becomes 40 and the
				// distance creeps back at 1% of the gap per step.
				if (_curDistance >= _minDistance + _minDistanceOffset)
				{
					_curDistance = Mathf.Lerp(_curDistance, _targetDistance, _zoomLerpFactor);
				}
				else if (distanceDelta < 0)
				{
					_curDistance = Mathf.Lerp(_curDistance, _targetDistance, _zoomOffsetLerpFactor);
				}
				else
				{
					_curDistance = Mathf.Lerp(_curDistance, _targetDistance, _zoomLerpFactor);
				}

				// High LOD applies below _lodSwitchDistance and low LOD above it. SwithToLow
				// receives true on the switch to low, and a distance exactly equal to the
				// threshold changes nothing.
				if (!IsHiLod && _curDistance < _lodSwitchDistance)
				{
					IsHiLod = true;
					if (this.SwithToLow != null)
					{
						SwithToLow(!IsHiLod);
					}
				}
				if (IsHiLod && _curDistance > _lodSwitchDistance)
				{
					IsHiLod = false;
					if (this.SwithToLow != null)
					{
						SwithToLow(!IsHiLod);
					}
				}

				UpdateFov();
				if (ZoomChanged != null)
				{
					ZoomChanged();
				}
				// Repositions the camera at the new distance and re-clamps the look point, since
				// the bounds depend on distance.
				SetCurLookPoint(_curLookPoint);
			}
			else if (_minZoomed)
			{
				// Runs once the distance has settled at the minimum; it starts the outward
				// rebound.
				_targetDistance = _minDistance + _minDistanceOffset;
				_minZoomed = false;
			}
		}
		private void UpdateFov()
		{
			var distanceFactor = (_curDistance - _minDistance) / (_maxDistance - _minDistance);
			// Mathf.Lerp clamps its factor, so distances outside [min, max] keep the end FOV; the
			// default 25 and 25 make FOV constant.
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(_minFov, _maxFov, distanceFactor);
		}

		public void SetCurLookPoint(Vector3 lookPoint)
		{
			_curLookPoint = GetPointInBounds(lookPoint);
			// The camera sits _curDistance back along the look direction, which with the default
			// downward direction is straight above the look point.
			transform.position = _curLookPoint + -_lookDirection * _curDistance;
			SetShadowProjector();
		}
		public Vector3 GetCurLookPoint()
		{
			var lookPoint = transform.position;
			lookPoint += _lookDirection * _curDistance;
			return lookPoint;
		}

		public void SetShadowProjector()
		{
			if (_shadowProjectorManager == null)
			{
				return;
			}

			_shadowProjectorManager.SetActive();
			_shadowProjectorManager.SetZoomFactor((_curDistance - _minDistance) / (_maxDistance - _minDistance));
			_shadowProjectorManager.SetLookPoint(_curLookPoint);
		}

		private void OnDestroy()
		{
			if (_movementAnimation != null)
			{
				_movementAnimation.Dispose();
			}
			_movementAnimation = null;
		}
	}
}
