/*
 * Base for ad network providers: it keeps the ad placements registered by id, mutes game audio
 * around each showing, and raises availability, reward and close events. Show records the content
 * being shown, clears the watched flag and mutes only the sound and music tags that were not
 * already muted. OnReward marks the showing as watched and raises RewardEvent. OnClosed reports
 * the close with that flag, resets it and unmutes what Show muted. Subclasses supply availability
 * and the provider name and call these hooks; Init must run before AddContentOption, since it
 * creates the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using lanvetor.rambo.defData;

using Elravan.Audio;
using Elravan.Common;
using Elravan.Log;

using Assets.Scripts.Rambo.Audio;
using UnityEngine;

namespace Rambo.Ads
{
	public abstract class AdProvider : ServiceBase, IAdProvider
	{
		public Dictionary<String, AdContentOptionDef> ContentOptions { get; private set; }
		public IAdsManager Manager { get { return Use<IAdsManager>(); } }

		public event Action<List<AdContentOptionDef>, bool> AdAvailableEvent;
		public event Action<AdContentOptionDef> RewardEvent;
		public event Action<AdContentOptionDef, bool> AdClosedEvent;

		public virtual void AddContentOption(AdContentOptionDef placement)
		{
			// Placements are keyed by id, so adding one with an existing id replaces the earlier
			// one.
			ContentOptions[placement.id] = placement;
		}

		protected virtual void OnAdAvailable(List<AdContentOptionDef> availableAds, bool isAvailable)
		{
			if (AdAvailableEvent != null) AdAvailableEvent(availableAds, isAvailable);
		}

		/// <summary>
		/// With checkIsWatched true the reward fires at most once per showing, because _isWatched
		/// stays set until OnClosed; passing false raises it even if already rewarded.
		/// </summary>
		protected virtual void OnReward(bool checkIsWatched = true)
		{
			if (!checkIsWatched || !_isWatched)
			{
				_isWatched = true;

				if (RewardEvent != null)
					RewardEvent(ShowingContent);
			}
		}

		protected virtual void OnClosed()
		{
			if (AdClosedEvent != null)
				AdClosedEvent(ShowingContent, _isWatched);

			_isWatched = false;

			// Tags that were already muted before Show are left muted, keeping the player's own
			// mute in place.
			if (!_soundMuted) Mute(AudioTags.Sound, false, MuteStatus.DisablePlaying);
			if (!_musicMuted) Mute(AudioTags.Music, false, MuteStatus.DisablePlaying);
		}

		public virtual void Init()
		{
			ContentOptions = new Dictionary<string, AdContentOptionDef>();
		}

		public abstract bool IsAdAvailable(AdContentOptionDef adContent);

		public abstract string Provider { get; }

		public virtual void Show(AdContentOptionDef adContent)
		{
			ShowingContent = adContent;
			_isWatched = false;
			_soundMuted  = AudioSystem.Instance.IsMuteByTags(AudioTags.Sound);
			_musicMuted  = AudioSystem.Instance.IsMuteByTags(AudioTags.Music);

			if (!_soundMuted)  Mute(AudioTags.Sound, true, MuteStatus.DisablePlaying);
			if (!_musicMuted) Mute(AudioTags.Music, true, MuteStatus.None);
		}

		/// <summary>
		/// Adds the Mute flag to the given status when muting and sends the status alone when
		/// unmuting: Show gives DisablePlaying|Mute for sound and Mute for music, and OnClosed
		/// sends DisablePlaying.
		/// </summary>
		private void Mute(AudioTags tags, bool mute, MuteStatus defaultStatus)
		{
			var muteStatus = defaultStatus;

			if (mute)
			{
				muteStatus |= MuteStatus.Mute;
			}

			AudioSystem.Instance.MuteSoundByTags(tags, muteStatus);
		}

		public void Claim(AdContentOptionDef adContent)
		{
			Tracer.Log(String.Format("reward was claimed"), TagType.Ads);
		}

		protected void RequestAward()
		{
			// Delays the batch send by one second through the shared coroutine runner.
			StartCoroutine(RequestAwardPrivate());
		}

		IEnumerator RequestAwardPrivate()
		{
			yield return new WaitForSeconds(1);
			GameStateManager.SendBatch(true);
		}

		protected override void OnDispose()
		{
			AdAvailableEvent = null;
			RewardEvent = null;
			AdClosedEvent = null;

			base.OnDispose();
		}
		
		protected Coroutine StartCoroutine(IEnumerator routine)
		{
			return UpdateProvider.Instance.StartCoroutine(routine);
		}

		protected AdContentOptionDef ShowingContent;

		protected bool _isWatched;

		protected bool _soundMuted;
		protected bool _musicMuted;
	}
}
