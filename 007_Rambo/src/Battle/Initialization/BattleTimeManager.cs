/*
 * Steps Unity's global time scale through the speed multipliers passed to the constructor.
 * ChangeSpeed moves to the next speed, and Uninit goes back to the first one.
 */
using UnityEngine;

namespace Rambo.Battle.Initialization
{
	public class BattleTimeManager
	{
		private int _currentSpeedIndx;
		private readonly float[] _speeds = { 1f };

		public BattleTimeManager(params float[] speeds)
		{
			_speeds = speeds;
		}

		public int CurrentSpeedIndex
		{
			get { return _currentSpeedIndx; }
			set
			{
				// The index wraps around: with three speeds, setting 3 selects index 0.
				_currentSpeedIndx = value % _speeds.Length;
				Time.timeScale = _speeds[_currentSpeedIndx];
			}
		}

		public int SpeedsCount
		{
			get { return _speeds.Length; }
		}

		public void ChangeSpeed()
		{
			CurrentSpeedIndex += 1;
		}

		public float GetCurrentSpeed()
		{
			return _speeds[CurrentSpeedIndex];
		}

		public void Uninit()
		{
			CurrentSpeedIndex = 0;
		}
	}
}
