/*
 * Exposes preview values set in the inspector through read-only properties; by default the preview
 * has scale 1, a zero offset and no rotation restriction.
 */
using UnityEngine;

namespace Rambo.Common
{
	/// <summary>
	/// Preview data. Size in cells, rotation and displace.
	/// </summary>
	public class PreviewData : MonoBehaviour
	{
		#region public members

		public int Size
		{
			get { return _size; }
		}

		public float PreviewScale
		{
			get { return _previewScale; }
		}

		public Vector3 Offset
		{
			get { return _offset; }
		}

		public bool IsRotationRestricted
		{
			get { return _restrictRotation; }
		}

		public float MaxAngle
		{
			get { return _maxAngle; }
		}

		public float MinAngle
		{
			get { return _minAngle; }
		}

		#endregion
    
		#region protected members

		[SerializeField]
		protected int _size;
		[SerializeField]
		private bool _restrictRotation;
		[SerializeField]
		protected float _previewScale = 1;
		[SerializeField]
		protected Vector3 _offset = Vector3.zero;
		/// <summary>
		/// The angle range defaults to -40 to 40 and is read through MinAngle and MaxAngle;
		/// IsRotationRestricted tells whether it applies.
		/// </summary>
		[SerializeField]
		protected float _minAngle = -40f;
		[SerializeField]
		protected float _maxAngle = 40f;

		#endregion protected members

	}
}
