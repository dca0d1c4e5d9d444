/*
 * Scene-wide registry that keeps one GameCamera per CameraType and forwards look-point, drag, zoom
 * and fog requests to the active one. Awake builds the lookup table from the inspector list and
 * publishes the static instance, which CameraSettings components then use to push colliders,
 * bounds and start points by camera type. Drag, zoom and look-point calls do nothing until
 * SetActiveCamera succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Elravan.Log;

namespace Rambo.Common
{
	public class CameraManager : MonoBehaviour
	{
		[SerializeField]
		private Camera _uiCamera;
		[SerializeField]
		private Camera _uiEffectCamera;
		[SerializeField]
		private Camera _previewCamera;

		[System.Serializable]
		private class CameraPair
		{
			public GameCamera GameCamera;
			public CameraType CameraType = CameraType.LocalIsland;
		}

		[SerializeField]
		private List<CameraPair> _cameraList = new List<CameraPair>();


		private GameCamera _activeCamera;

		private Dictionary<CameraType, GameCamera> _gameCameras = new Dictionary<CameraType, GameCamera>();

		/// <summary>
		/// Set in Awake, so the last CameraManager to wake replaces any earlier one.
		/// </summary>
		private static CameraManager _cameraInstance = null;
		private Assets.Scripts.Rambo.Common.FogData _fogData;

		private bool _lockCameraMovement = false;

		/// <summary>
		/// True only while movement is unlocked and a camera is active. It gates DragStart,
		/// DragEnd, DragMove and Zoom, but not SetZoom or MoveCameraAnimated.
		/// </summary>
		private bool PossibleToMoveCamera
		{
			get { return (!_lockCameraMovement && (_activeCamera != null)); }
		}

		public Camera UiCamera
		{
			get { return _uiCamera; }
		}

		public Camera PreviewCamera
		{
			get { return _previewCamera; }
		}

		public GameCamera ActiveGameCamera
		{
			get { return _activeCamera; }
		}

		public Camera ActiveCamera
		{
			get { return _activeCamera == null ? null : _activeCamera.GetComponent<Camera>(); }
		}

		public Camera UiEffectCamera
		{
			get { return _uiEffectCamera; }
		}

		public static CameraManager Instance
		{
			get { return CameraManager._cameraInstance; }
		}
		#region UNITY

		private void Awake()
		{
			CameraManager._cameraInstance = this;
			// When two list entries share a CameraType, the first is kept. The later one is
			// neither registered nor subscribed to fog updates.
			foreach (var scenePair in _cameraList)
			{
				if (!_gameCameras.ContainsKey(scenePair.CameraType))
				{
					_gameCameras.Add(scenePair.CameraType, scenePair.GameCamera);
					scenePair.GameCamera.ZoomChanged += UpdateFog;
				}
			}
			_cameraList.Clear();
		}
		#endregion
		public GameObject GetCameraGameObject(CameraType cameraType)
		{
			return _gameCameras.ContainsKey(cameraType) ? _gameCameras[cameraType].gameObject : null;
		}
		public GameCamera GetCamera(CameraType cameraType)
		{
			return _gameCameras.ContainsKey(cameraType) ? _gameCameras[cameraType] : null;
		}
		public void SetCollider(CameraType cameraType, Collider cameraCollider)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}

			_gameCameras[cameraType].SetCollider(cameraCollider);
		}
		public void SetDragBounds(CameraType cameraType, Rect boundsRect)
		{
			if(!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}

			_gameCameras[cameraType].SetDragBounds(boundsRect);
		}
		public void SetLookPoint(Vector3 lookpoint)
		{
			if (_activeCamera != null)
				_activeCamera.SetCurLookPoint(lookpoint);
		}		
		public void SetStartLookPoint(CameraType cameraType, Vector3 lookpoint)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}

			if (_gameCameras[cameraType] != null)
			{
				_gameCameras[cameraType].SetStartLookPoint(lookpoint);
				_gameCameras[cameraType].LookAtStartPoint();
			}
		}
		/// <summary>
		/// Fog always reads the active camera's distance, even when the zoom event came from
		/// another registered camera.
		/// </summary>
		private void UpdateFog()
		{
			if (_fogData == null || _activeCamera == null)
				return;
			
			_fogData.SetFogLinearByZoom(_activeCamera.GetFogSettings());
		}
		public void SetFogData(Assets.Scripts.Rambo.Common.FogData fogData)
		{
			_fogData = fogData;
			UpdateFog();
		}
		public void SetActiveCamera(CameraType cameraType)
		{
			if (!_gameCameras.ContainsKey(cameraType))
			{
				return;
			}

			// Only the chosen camera's GameObject stays enabled; every other registered camera is
			// deactivated.
			foreach (var pair in _gameCameras)
			{
				pair.Value.gameObject.SetActive(pair.Key == cameraType);
			}
			_activeCamera = _gameCameras[cameraType];

			// force update PhysicsRaycaster event mask
			var physicsRaycaster = _activeCamera.gameObject.GetComponent<PhysicsRaycaster>();
			if(physicsRaycaster != null)
			{
				// Replaces whatever mask the raycaster had with these three layers on every
				// switch.
				physicsRaycaster.eventMask = LayerMask.GetMask("Active", "Ground", "Interactive");
			}

			// Refreshes the shadow projector and fog for the newly active camera's distance and
			// look point.
			_activeCamera.SetShadowProjector();
			UpdateFog();
		}

		public Vector2 GetCanvasPosition(Camera cam, Vector3 worldPosition)
		{
			return (Vector2)cam.WorldToScreenPoint(worldPosition);
		}
		public Vector3? GetGroundCollision(Vector2 position)
		{
			return _activeCamera.GetGroundCollision(position);
		}
		/// <summary>
		/// Each GameCamera needs Initialize to fetch its Camera component and set its distance
		/// before it can raycast or position itself.
		/// </summary>
		public void Initialize()
		{
			foreach (var item in _gameCameras.Values)
			{
				item.Initialize();
			}
		}
		public void Clear()
		{
			foreach (var item in _gameCameras.Values)
			{
				item.Clear();
			}
		}
		public void DragStart()
		{
			if (!PossibleToMoveCamera)
				return;

			_activeCamera.DragStart();
		}
		public void DragEnd()
		{
			if (!PossibleToMoveCamera)
				return;

			_activeCamera.DragEnd();
		}
		public void DragMove(Vector3 curMousePos, Vector3 mouseDelta)
		{
			if (!PossibleToMoveCamera)
				return;

			_activeCamera.DragMove(curMousePos, mouseDelta);
		}
		public void Zoom(float value, Vector3 zoomPos, Vector3 posDelta)
		{
			if (!PossibleToMoveCamera)
				return;

			// Pans by posDelta around zoomPos first, so the ground under zoomPos moves before the
			// distance changes.
			_activeCamera.DragMove(zoomPos, posDelta);
			_activeCamera.Zoom(value);
		}
		public void SetZoom(float value)
		{
			_activeCamera.Zoom(value);
		}
		public void ResetCamera()
		{
			_activeCamera.LookAtStartPoint();
			// float.MaxValue overflows the target inside Zoom and is then clamped to the maximum
			// distance, so this fully zooms out.
			if (_activeCamera != null)
				_activeCamera.Zoom(float.MaxValue);
		}
		public MovementAnimation MoveCameraAnimated(Vector3 to, float time, bool withAcceleration = false)
		{
			if (_activeCamera != null)
			{
				// A positive time starts an animation and returns it. Zero or negative time jumps
				// straight to the target and returns null, as does having no active camera.
				if (time > 0f)
				{
					return _activeCamera.StartMoveAnimated(to, time, withAcceleration);
				}
				else
				{
					_activeCamera.SetCurLookPoint(to);
				}
			}
			return null;
		}

		public bool LockCameraMovement
		{
			get
			{
				return _lockCameraMovement;
			}
			set
			{
				_lockCameraMovement = value;
			}
		}		
	}
}
