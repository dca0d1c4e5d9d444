/*
 * Plays a configured sound in a loop while something is selected, replaying it on a timer whose
 * length is the clip length of the linked Animation. Start stops any running loop first, so loops
 * never stack. The mute flag is stored so that the first play and every replay use the latest
 * value set through SetMuteLoopedSelectedSound. Stop destroys the timer and stops all sounds with
 * that name.
 */
using System;
using System.Collections.Generic;
using Elravan.Audio;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Battle.View
{
	[Serializable]
	public class BattleAudio : IDisposable
	{
		[SerializeField] private string _loopedSelectedSound;
		[SerializeField] private Animation _animationLoopedSelectedSound;
		
		private bool _isSoundLoopedPlaying;
		
		private bool _isSoundLoopedSelectedPlaying;
		private bool _isSoundLoopedSelectedMuted;
		private Timer _selectedSoundLoopTimer;

		public void StartLoopedSelectedSound(bool mute)
		{
			StopLoopedSelectedSound();
			// Nothing plays when the sound name is empty or no Animation is linked.
			if (!string.IsNullOrEmpty(_loopedSelectedSound) && _animationLoopedSelectedSound != null &&
			    !_isSoundLoopedSelectedPlaying) {
				_isSoundLoopedSelectedPlaying = true;
				_isSoundLoopedSelectedMuted = mute;
				AudioSystem.Instance.PlaySound(_loopedSelectedSound, AudioTags.Sound, false, _isSoundLoopedSelectedMuted);

				_selectedSoundLoopTimer = Timer.Create(_animationLoopedSelectedSound.clip.length, () =>
				{
					AudioSystem.Instance.PlaySound(_loopedSelectedSound, AudioTags.Sound, false,
						_isSoundLoopedSelectedMuted);
				}, true);
			}
		}

		public void StopLoopedSelectedSound()
		{
			if (!string.IsNullOrEmpty(_loopedSelectedSound) && _isSoundLoopedSelectedPlaying &&
			    AudioSystem.Instance != null) {
				Timer.DestroyTimer(ref _selectedSoundLoopTimer);
				AudioSystem.Instance.StopSoundsWithName(_loopedSelectedSound);
				_isSoundLoopedSelectedPlaying = false;
			}
		}

		public void SetMuteLoopedSelectedSound(bool mute)
		{
			if (!string.IsNullOrEmpty(_loopedSelectedSound) && _isSoundLoopedSelectedPlaying) {
				AudioSystem.Instance.MuteSound(_loopedSelectedSound, mute);
				// Stored so that later replays from the timer keep the new mute state.
				_isSoundLoopedSelectedMuted = mute;
			}
		}

		public void Dispose()
		{
			// Skips cleanup when the audio system no longer exists.
			if (AudioSystem.Instance == null) {
				return;
			}

			StopLoopedSelectedSound();
		}

		/// <summary>
		/// Returns the single configured name, or an empty set when none is set.
		/// </summary>
		public HashSet<String> GetSoundsList() {
			var audioList = new HashSet<string>();
			if (!string.IsNullOrEmpty(_loopedSelectedSound)) {
				audioList.Add(_loopedSelectedSound);
			}

			return audioList;
		}
	}
}
