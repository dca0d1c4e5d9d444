/*
 * On Start, pushes this object's ground collider, world-space drag bounds and optional start look
 * point into the CameraManager entry for its camera type. It logs an error and stops if the
 * manager instance is not yet set.
 */
using UnityEngine;
using Elravan.Log;

namespace Rambo.Common
{
	public class CameraSettings : MonoBehaviour
	{
		[SerializeField]
		private CameraType _cameraType;
		[SerializeField]
		private Collider _collider;
		[SerializeField]
		private Rect _boundsRect;
		[SerializeField]
		private Vector3 _startLookPoint;
		[SerializeField]
		private bool _useStartLookPoint = true;


		public void Start()
		{
			if (CameraManager.Instance == null)
			{
				Tracer.LogError("Cant setup ground layer for " + _cameraType + " camera manager is null", TagType.Critical);
				return;
			}

			CameraManager.Instance.SetCollider(_cameraType, _collider);
			CameraManager.Instance.SetDragBounds(_cameraType, GetAbsoluteRect());
			if (_useStartLookPoint)
			{
				CameraManager.Instance.SetStartLookPoint(_cameraType, _startLookPoint);
			}
		}

		private Rect GetAbsoluteRect()
		{
			var result = new Rect(_boundsRect);
			// The rect lies on the ground plane: x is offset by world x and y by world z. For
			// example, (0,0) on an object at (5,0,3) becomes (5,3).
			result.x += gameObject.transform.position.x;
			result.y += gameObject.transform.position.z;
			return result;
		}
	}
}
