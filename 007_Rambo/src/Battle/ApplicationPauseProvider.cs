/*
 * Reports app pause and resume to subscribers, with the scaled pause length on resume.
 */
using System;
using UnityEngine;

namespace Rambo.Battle
{
	public class ApplicationPauseProvider : MonoBehaviour
	{
		public event Action<bool, int> Paused;

		int _startPauseTick;

		void OnApplicationPause(bool pause)
		{
            int len = 0;
            if (pause)
            {
			    _startPauseTick = Environment.TickCount;
            }
            else
            {
                // Milliseconds since pausing, times the time scale: 3000 ms at scale 0.5 gives
                // 1500.
                len = (int)((Environment.TickCount - _startPauseTick) * Time.timeScale);
            }
            if (Paused != null)
			{
				Paused(pause, len);
			}
		}

		void OnDestroy()
		{
			Paused = null;
		}
	}

}
