/*
 * Describes a world-space tap circle and its callback for TapProvider. Dispose clears the
 * callback, which marks the handler disposed so TapProvider drops it on a later touch.
 */
using System;
using UnityEngine;

namespace Rambo.Tutorial
{
	/// <summary>
	/// Handler of tracking for touching to world position
	/// </summary>
	public class WorldTargetTapHandler: IDisposable
	{
		public WorldTargetTapHandler(Vector3 centerPoint, float radius, Action onClick)
		{
			CenterPoint = centerPoint;
			Radius = radius;
			OnClick = onClick;
		}

		public Vector3 CenterPoint { get; set; }
		public float Radius { get; set; }
		public Action OnClick { get; set; }

		public bool IsDisposed
		{
			get { return OnClick == null; }
		}

		public void Dispose()
		{
			OnClick = null;
		}
	}
}
