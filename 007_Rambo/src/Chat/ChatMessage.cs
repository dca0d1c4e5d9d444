/*
 * Represents one chat post as read from and written to JSON under the JsonName keys. args holds
 * format arguments for Text, which is treated as a localization key. An argument is either a plain
 * value or a dictionary with "type" and "value" keys. TryExtractArg converts the typed arguments,
 * and GetTextWithArgs and the Get*Data methods use it either on every argument or to find the
 * first of one type. Equality depends on Time, Text and UserId only.
 */
using System;
using System.Collections.Generic;

using Elravan.Locale;

namespace Rambo.Chat
{
	public class ChatMessage
	{
		// Properties
		[JsonFx.Json.JsonName("system")]
		public bool System { get; set; }
		[JsonFx.Json.JsonName("name")]
		public string Name { get; set; }
		[JsonFx.Json.JsonName("time")]
		public long Time { get; set; }
		[JsonFx.Json.JsonName("text")]
		public string Text { get; set; }
		[JsonFx.Json.JsonName("userId")]
		public string UserId { get; set; }
		[JsonFx.Json.JsonName("clanId")]
		public string ClanId { get; set; }
		[JsonFx.Json.JsonName("mapId")]
		public string MapId { get; set; }
		[JsonFx.Json.JsonName("args")]
		public object[] args { get; set; }
		[JsonFx.Json.JsonName("banned")]
		public bool IsShadow{ get; set; }

		[JsonFx.Json.JsonName("chatMentionedUser")]
		public ChatUser MentionedUser{ get; set; }

		[JsonFx.Json.JsonName("messageColorId")]
		public string MessageColorId{ get; set; }

		// Delegates
		public event Action OnMentionRead;

		// Internal fields
		private bool _isMentionRead;
		public bool isCurrUserMentioned;

		// Internal properties
		public bool isMentionRead
		{
			get { return _isMentionRead; }
			// OnMentionRead fires every time true is assigned, even if the value was already true.
			set
			{
				_isMentionRead = value;
				if (_isMentionRead && OnMentionRead != null)
					OnMentionRead();
			}
		}

		// Methods
		public override bool Equals(object obj)
		{
			// Name, ClanId, MapId and args are ignored, so two posts with the same time, text and
			// sender count as equal.
			ChatMessage message = obj as ChatMessage;

			bool result = message != null
				&& Time == message.Time
				&& Text == message.Text
				&& UserId == message.UserId;
			
			return result;
		}

		public override int GetHashCode()
		{
			// A null Text or UserId (a post of no user, such as a war invitation) hashes as Equals compares it.
			return this.Time.GetHashCode() ^ (this.Text?.GetHashCode() ?? 0) ^ (this.UserId?.GetHashCode() ?? 0);
		}

		/// <summary>
		/// args must not be null here. For example, {"type":"ltext","value":"k"} becomes the
		/// localized string for k, while a plain 5 stays 5, and the results then fill the
		/// placeholders of the localized Text.
		/// </summary>
		public string GetTextWithArgs()
		{
			var l_args = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				object arg = null;
				if (this.TryExtractArg(args[i], out arg))
				{
					l_args[i] = arg;
				}
				else
				{
					// A plain arg that is no typed dictionary: a string is localized, any other value
					// is used as it is.
					l_args[i] = args[i] is string ? (args[i] as string).Localize() : args[i];
				}
			}

			string result = (string)Text.Localize(l_args);
			return result;
		}

		public long GetWarInvitationExpireTime()
		{
			if (args != null)
			{
				foreach (var arg in args)
				{
					object value = null;
					if (this.TryExtractArg(arg, out value, "warinvitation"))
					{
						// -1 means no warinvitation argument was found.
						return (long)value;
					}
				}
			}
			return -1;
		}

		public ChatBattleReportData GetBattleReportData()
		{
			if (args != null)
			{
				foreach (var arg in args)
				{
					object value = null;
					if (this.TryExtractArg(arg, out value, "battleReport"))
						return ChatBattleReportData.Create(value as Dictionary<string, object>);
				}
			}
			return null;
		}

		public int? GetExtraStateVersion()
		{
			if (args != null)
			{
				foreach (var arg in args)
				{
					object value = null;
					if (this.TryExtractArg(arg, out value, "extraVersion"))
						return (int?)value;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false for arguments that are not dictionaries, for a type that fails the filter,
		/// and for unknown types, which are also logged. A dictionary without a "type" or "value"
		/// key throws KeyNotFoundException. The default "*" accepts any type.
		/// </summary>
		private bool TryExtractArg(object arg, out object value, string typeFilter = "*")
		{
			var argObj = arg as Dictionary<string, object>;
			if (argObj != null)
			{
				var type = argObj["type"] as string;
				var recievedValue = argObj["value"];
				if (typeFilter != null && typeFilter != "*" && type != typeFilter)
				{
					value = null;
					return false;
				}

				switch (type)
				{
					case "text":
						value = recievedValue;
						return true;
					case "ltext":
						value = recievedValue is string
							? (recievedValue as string).Localize()
							: recievedValue;
						return true;
					case "time":
						// Any non-int number goes through double, so 1500.0 becomes 1500 before
						// formatting.
						var time = recievedValue is int
							? (int)recievedValue
							: (long)Convert.ToDouble(recievedValue);
						value = Utils.Converter.MsToFormatedString(time);
						return true;
					case "warinvitation":
						long expireTantType = -1;
						// On failure, TryParse sets the value to 0, so an unparseable value
						// returns 0 rather than -1.
						long.TryParse(recievedValue.ToString(), out expireTantType);
						value = expireTantType;
						return true;
					case "battleReport":
						value = recievedValue;
						return true;
					case "extraVersion":
						value = recievedValue;
						return true;
					default:
						UnityEngine.Debug.LogError(string.Format("Unhandled message arg type {0}", type));
						break;
				}
			}
			value = null;
			return false;
		}
	}
}
