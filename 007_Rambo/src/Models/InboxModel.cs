/*
 * Builds the player's inbox from def news active now and the messages stored in the player's own
 * data, dropping those outside their time window, still lacking their text, or meant for another
 * platform or app version, and sorting the rest oldest first. Viewed flags go to one of two view
 * managers, picked by where a message came from. A global tick at each stored message's expiry
 * deletes expired messages, and changes are announced through OnMessagesChanged. Icons and locale
 * tables are downloaded from absolute or CDN-relative URLs. Init has to run before any change is
 * followed.
 */
using JsonFx.Json;
using Elravan.Network.WebRequestBridge;
using Elravan.Resources;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Network;
using Rambo.Configuration;
using lanvetor.rambo.gameData;
using UnityEngine;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class InboxMessageUtils
{
	/// <summary>
	/// True when a non-empty icon URL or an icon asset is set; the URL is checked first.
	/// </summary>
	public static bool HasImage(this InboxMessage message)
	{
		if (!string.IsNullOrEmpty(message.iconUrl))
			return true;

		if (message.iconAsset != null)
			return true;

		return false;
	}
}

namespace Rambo.Models
{
	public class InboxModel
	{
		private ISharedLogic _logic;
		private IGuiManager _guiManager;

		private InboxViewsManager _defNewsViewed;
		private InboxViewsManager _stateNewsViewed;

		/// <summary>
		/// Holds raw localeUrl values, not CDN-resolved ones, because IsLocaleReady looks them up
		/// as written in the message.
		/// </summary>
		private HashSet<string> _loadedLocales = new HashSet<string>();

		/// <summary>
		/// One scheduled expiry tick per stored message key, so a changed or removed message can
		/// cancel its old tick.
		/// </summary>
		private Dictionary<string, ITickEvent> _ticks = new Dictionary<string, ITickEvent>();
		public event Action OnMessagesChanged;

		public InboxModel(ISharedLogic logic, IGuiManager guiManager)
		{
			_logic = logic;
			_guiManager = guiManager;
			_defNewsViewed = new DefsInboxViewsManager(logic, "InboxViewsManager_key_defs");
			_stateNewsViewed = new StateInboxViewsManager(logic, "InboxViewsManager_key_state");
		}

		public void Init()
		{
			_defNewsViewed.Cleanup();
			_stateNewsViewed.Cleanup();
			_logic.Data.self.inboxMessages.ItemChanged += OnInboxMessageChanged;
			foreach (var inboxMessage in _logic.Data.self.inboxMessages)
				AddInboxTick(inboxMessage.Key, inboxMessage.Value);
			_logic.ServiceUsed += OnServiceUsed;
			LoadMessageData();

			UpdateMessages();
			// The player's data comes anew (self) with each switch back to his own map: its
			// messages are followed then.
			_logic.Data.selfChanged -= OnSelfChanged;
			_logic.Data.selfChanged += OnSelfChanged;
		}

		private void OnSelfChanged(PlayerData self)
		{
			self.inboxMessages.ItemChanged += OnInboxMessageChanged;
			foreach (var inboxMessage in self.inboxMessages)
				AddInboxTick(inboxMessage.Key, inboxMessage.Value);
			UpdateMessages();
		}

		private void OnServiceUsed(string type)
		{
			if (type != "inbox")
				return;

			LoadMessageData();
		}

		/// <summary>
		/// Any earlier tick for the id is disposed first, so a changed message is rescheduled to
		/// its new expiry; a null message only cancels.
		/// </summary>
		private void AddInboxTick(string id, InboxMessage msg)
		{
			if (_ticks.ContainsKey(id)) {
				_ticks[id].Dispose();
				_ticks.Remove(id);
			}
			if (msg == null)
				return;
			var tick = _logic.GlobalTicks.AddAt(GetMessageExpirationTime(msg), () => { OnInboxMessageTick(id); });
			_ticks[id] = tick;
		}

		private bool IsLocaleReady(InboxMessage message)
		{
			// Messages with their own locale file wait for its download; others need description
			// to already be a Locale key.
			if (message.localeUrl != null)
				return _loadedLocales.Contains(message.localeUrl);

			return Locale.ContainsKey(message.description);
		}

		/// <summary>
		/// Shown only when sending time ≤ now ≤ time + duration: time 1000 and duration 3600 expire
		/// at 4600, so at now 4700 the message is dropped.
		/// </summary>
		private bool IsMessageInvalid(InboxMessage message)
		{
			var time = _logic.TimeProvider.GetTime();
			return (GetMessageSendingTime(message) > time || GetMessageExpirationTime(message) < time
				|| !IsLocaleReady(message) || !IsMessageValidForPlatform(message) || !IsMessageValidForVersion(message));
		}

		public List<InboxMessage> GetItems()
		{
			List<InboxMessage> messages = GetItemsFromDefs();
			messages.AddRange(GetItemsFromState());
			// Sorting again after the merge gives one ascending sending-time order across both
			// sources; List.Sort isn't stable, so ties may swap.
			messages.Sort((a, b) => GetMessageSendingTime(a).CompareTo(GetMessageSendingTime(b)));
			return messages;
		}

		private List<InboxMessage> GetItemsFromDefs()
		{
			var result = new List<InboxMessage>();
			var inboxMessages = _logic.Queries.GetDefActiveNews(_logic.TimeProvider.GetTime());
			foreach (var message in inboxMessages)
			{
				if (IsMessageInvalid(message))
					continue;

				result.Add(message);
			}
			result.Sort((a, b) => GetMessageSendingTime(a).CompareTo(GetMessageSendingTime(b)));

			return result;
		}

		public List<InboxMessage> GetItemsFromState()
		{
			var result = new List<InboxMessage>();

			if (_logic.Data.self.inboxMessages != null)
			{
				foreach (var message in _logic.Data.self.inboxMessages.Values)
				{
					if (IsMessageInvalid(message))
						continue;

					result.Add(message);
				}
			}
			return result;
		}

		private bool IsMessageValidForPlatform(InboxMessage message)
		{
			var validPlatform = true;
			// An empty platform means any; otherwise it must equal the RuntimePlatform name, such
			// as Android.
			if (!String.IsNullOrEmpty(message.platform))
				validPlatform = message.platform == Application.platform.ToString();

			return validPlatform;
		}

		private bool IsMessageValidForVersion(InboxMessage message)
		{
			var validVersion = true;
			// versionStart is inclusive and versionEnd exclusive: with 1.2 and 1.5, app 1.4.3
			// passes but 1.5.0 compares equal to 1.5 and fails.
			if (!String.IsNullOrEmpty(message.versionStart))
				validVersion = CompareVersions(message.versionStart, Config.Instance.Version) <= 0;

			// invalidVersion stays true when versionEnd is empty or above the app version.
			var invalidVersion = true;
			if (!String.IsNullOrEmpty(message.versionEnd))
				invalidVersion = CompareVersions(message.versionEnd, Config.Instance.Version) > 0;

			return validVersion && invalidVersion;
		}

		public bool HasMessages()
		{
			return GetItems().Count > 0;
		}

		/// <summary>
		/// Does nothing outside a location, during the tutorial, or while an inbox window is open;
		/// otherwise opens the oldest unviewed forced message, at most one.
		/// </summary>
		public void TryShowForcedMessage()
		{
			if (!GameStateTools.IsLocation(GameStateManager.GameState))
				return;

			if(!string.IsNullOrEmpty(_logic.Data.self.tutorialStage))
				return;

			if(_guiManager.TryGet<Rambo.Gui.Controllers.Inbox.InboxWindow>() != null)
				return;

			foreach (var item in GetItems())
				if (item.showForced ?? false)
				{
					if (IsMessageViewed(item))
						continue;

					var window = _guiManager.ShowDialog<Rambo.Gui.Controllers.Inbox.InboxWindow>();
					window.Init(item.id);
					break;
				}
		}

		/// <summary>
		/// Each source's messages are checked against its own view manager.
		/// </summary>
		public int GetNewCount()
		{
			int count = 0;

			var stateMessages = GetItemsFromState();
			foreach(var item in stateMessages)
			{
				if(!_stateNewsViewed.IsMessageViewed(item))
					count++;
			}

			var defMessages = GetItemsFromDefs();
			foreach(var item in defMessages)
			{
				if(!_defNewsViewed.IsMessageViewed(item))
					count++;
			}

			return count;
		}

		public bool IsMessageViewed(InboxMessage item)
		{
			if (IsMessageFromDefs(item))
				return _defNewsViewed.IsMessageViewed(item);

			return _stateNewsViewed.IsMessageViewed(item);
		}

		private bool IsMessageFromDefs(InboxMessage item)
		{
			// Anything not among the stored message values counts as def news, including an object
			// from neither source.
			return !_logic.Data.self.inboxMessages.ContainsValue(item);
		}

		public void MarkInboxMessageAsViewed(InboxMessage item)
		{
			if (IsMessageFromDefs(item))
				_defNewsViewed.MarkMessageAsViewed(item);
			else
				_stateNewsViewed.MarkMessageAsViewed(item);
			UpdateMessages();
		}

		public void UpdateMessages()
		{
			if (OnMessagesChanged != null)
				OnMessagesChanged();
		}

		private void OnInboxMessageChanged(string key, InboxMessage message)
		{
			AddInboxTick(key, message);
			UpdateMessages();
		}

		private void OnInboxMessageTick(string msgId)
		{
			// The fired tick only leaves the map, without Dispose; the cleanup then deletes
			// whatever has expired.
			if (_ticks.ContainsKey(msgId))
				_ticks.Remove(msgId);
			TryCleanOldMessages();
			UpdateMessages();
		}

		#region Load

		/// <summary>
		/// Expired messages are deleted first, then icons and locale tables are requested for the
		/// remaining stored messages; icon requests carry no image or callback.
		/// </summary>
		public void LoadMessageData()
		{
			TryCleanOldMessages();

			foreach (var message in _logic.Data.self.inboxMessages.Values)
			{
				if (GetMessageExpirationTime(message) < _logic.TimeProvider.GetTime())
					continue;
				if (message.iconUrl != null)
					LoadImage(message.iconUrl);
				if (message.localeUrl != null)
					LoadLocale(message.localeUrl);
			}
		}

		private string CreateUrl(string url)
		{
			// Anything without a scheme is CDN-relative: inbox/a.png becomes ActiveCdnUrl +
			// /inbox/a.png.
			if (!url.Contains("://"))
				url = Config.Instance.ActiveCdnUrl + "/" + url;
			return url;
		}

		private void LoadImage(string url, Image image = null, Action callback = null)
		{
			if (string.IsNullOrEmpty(url))
				return;
			url = CreateUrl(url);

			var req = WebRequestFactory.Instance.CreateWebRequest(url);
			var loader = new RawLoader("inbox image", false);
			loader.Complete += requestLoader =>
			{
				if (image != null)
				{
					// The 2×2 texture is a placeholder that LoadImage resizes; the sprite pivot is
					// the bottom-left corner.
					var texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
					if (texture.LoadImage(requestLoader.Bytes))
					{
						image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
						image.gameObject.SetActive(true);
					}
					else
						Tracer.Log($"cant load image {url} with error: bad data", TagType.LOCALE);
				}

				// The callback runs after success, after undecodable data and on error, so it
				// fires however the request ends.
				if(callback != null)
					callback();
			};
			loader.Error += requestLoader =>
			{
				Tracer.Log($"cant load image {url} with error {requestLoader.ErrorCode} : {requestLoader.ErrorMessage}", TagType.LOCALE);
				if(callback != null)
					callback();
			};
			loader.Load(req);
		}

		public void TryLoadSpriteToImage(IInboxMessage message, Image image, Action callback = null)
		{
			// A URL takes priority over an asset; with neither, nothing loads and callback is
			// never called.
			if (!string.IsNullOrEmpty(message.IconUrl))
				LoadImage(message.IconUrl, image, callback);
			else if (message.IconAsset != null)
				ResourceStorage.Instance
					.Get<Sprite>(message.IconAsset)
					.GetAsset(s =>
					{
						// The image may be gone by the time the asset arrives; then callback is
						// skipped too.
						if (image == null)
							return;
						image.sprite = s;
						if (callback != null)
							callback();
					});
		}

		public void TryLoadSpriteToImage(InboxMessage message, Image image, Action callback = null)
		{
			TryLoadSpriteToImage(new InboxMessageDataProvider(message), image, callback);
		}

		private void LoadLocale(string url)
		{
			var resolvedUrl = CreateUrl(url);
			var req = WebRequestFactory.Instance.CreateWebRequest(resolvedUrl);
			// Expects JSON mapping a language shortcut to its key-to-string table; only the
			// current language's table is added.
			var loader = new JsonLoader<Dictionary<string, Dictionary<string, string>>>("inbox locale", false);
			loader.Complete += r =>
			{
				if (loader.Data.ContainsKey(Locale.Current.Shortcut))
				{
					var strings = loader.Data[Locale.Current.Shortcut];
					Locale.AddStrings(strings);
					// Recording the raw url lets waiting messages pass IsLocaleReady, so the
					// forced-message check and notification follow.
					_loadedLocales.Add(url);
					TryShowForcedMessage();
					UpdateMessages();
				}
				else
					Tracer.LogError($"cant find locale {Locale.Current.Shortcut} in {resolvedUrl}", TagType.LOCALE);
			};
			loader.Error += r =>
			{
				Tracer.Log($"cant load locale {resolvedUrl} with error {r.ErrorCode} : {r.ErrorMessage}", TagType.LOCALE);
			};
			loader.Load(req);
		}

		public void TryCleanOldMessages()
		{
			// Iterates a copy so deletions issued through the command can't disturb the
			// enumeration.
			var messages = new Dictionary<string, InboxMessage>(_logic.Data.self.inboxMessages);
			var hasExpiredMessage = false;
			foreach (var m in messages.Values)
			{
				if (GetMessageExpirationTime(m) < _logic.TimeProvider.GetTime())
				{
					hasExpiredMessage = true;
					if (!string.IsNullOrEmpty(m.iconUrl))
						WebRequestFactory.Instance.ClearCachedItem(m.iconUrl);
					if (!string.IsNullOrEmpty(m.localeUrl))
						WebRequestFactory.Instance.ClearCachedItem(m.localeUrl);
					_logic.Commands.DeleteInboxMessage(m.id, null);
				}
			}
			if (hasExpiredMessage)
				UpdateMessages();
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Compares dot-separated parts numerically, padding with zeros and reading unparsable
		/// parts as 0: 1.10 vs 1.9 gives 1, 2 vs 2.0.0 gives 0.
		/// </summary>
		private static int CompareVersions(string version1, string version2)
		{
			string[] ver1 = version1.Split('.');
			string[] ver2 = version2.Split('.');

			int length = ver1.Length;
			if (length < ver2.Length)
				length = ver2.Length;

			for (int i = 0; i < length; i++)
			{
				int v1 = 0, v2 = 0;

				if (i < ver1.Length)
					int.TryParse(ver1[i], out v1);
				if (i < ver2.Length)
					int.TryParse(ver2[i], out v2);

				if (v1 > v2)
					return 1;
				if (v1 < v2)
					return -1;
			}

			return 0;
		}

		public double GetMessageSendingTime(InboxMessage message)
		{
			return message.time;
		}

		public double GetMessageExpirationTime(InboxMessage message)
		{
			// Expiry is sending time plus duration, in the units TimeProvider.GetTime returns.
			return message.time + message.duration;
		}
		#endregion
	}
}
