/*
 * Counts down a text label from a given number of milliseconds, measured with Unity's scaled
 * Time.time and redrawn every frame. The subclass turns an absolute end time from a TimeProvider
 * into that countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Models;

namespace Rambo.Gui
{
	class CountdownLabel : MonoBehaviour
	{
		[SerializeField]
		protected Text _text;

		private float 	_startTime;
		private long	_millisecondsToCountdown;
		[SerializeField]
		private string 	_format = "{0}";

		public void SetFormat(string format)
		{
			_format = format;
		}

		public void SetCountdownTime(long ms)
		{
			_millisecondsToCountdown = ms;
			_startTime = UnityEngine.Time.time;
			Update();
		}

		private long PassedTime
		{
			get
			{
				return (long)((UnityEngine.Time.time - _startTime) * 1000);
			}
		}

		protected long RemainingTime
		{
			get
			{
				return _millisecondsToCountdown - PassedTime;
			}
		}

		/// <summary>
		/// Waits until the locale is ready, and clamps the remaining time to zero. SetCountdownTime
		/// calls it directly so the new value shows at once.
		/// </summary>
		protected void Update()
		{
			if (!Locale.IsInited) { return; }

			var remainingTime = RemainingTime;

			if (remainingTime < 0)
				remainingTime = 0;

			_text.text = string.Format(_format, remainingTime.MsToFormatedString(false, false, false));
		}
	}

	class CountdownTillEndTimeLabel : CountdownLabel
	{
		private TimeProvider _timeProvider;

		public void Init(TimeProvider timeProvider)
		{
			_timeProvider = timeProvider;
		}

		/// <summary>
		/// Init must run first. endTime uses the same units as TimeProvider.GetTime, and the
		/// difference is passed on as milliseconds.
		/// </summary>
		public void SetEndTime(long endTime)
		{
			var countdownTime = endTime - _timeProvider.GetTime();
			SetCountdownTime(countdownTime);	
		}

		public void SetEndTime(double endTime)
		{
			SetEndTime((long)endTime);
		}

		public void SetText(string text)
		{
			_text.text = text;
		}
	}

}
