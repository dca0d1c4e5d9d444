/*
 * Builds outgoing ChatMessage objects stamped with the sender's name, id, clan and map, all fixed
 * at construction. Create handles typed text and an optional mention. CreateReplayMessage shares a
 * battle report as a localization key plus typed args, which GetBattleReportData and
 * GetExtraStateVersion later read back.
 */
using System.Collections.Generic;

using lanvetor.rambo.battleReport;

namespace Rambo.Chat
{
	internal class ChatMessageCreator
	{
		// Fields
		string _userId;
		string _userName;
		string _primaryMapId;
		string _clanId;

		// Constructors
		public ChatMessageCreator(string userName, string userId, string primaryMapId, string clanId)
		{
			_userName = userName;
			_userId = userId;
			_primaryMapId = primaryMapId;
			_clanId = clanId;
		}

		// Methods
		public ChatMessage Create(string text, string colorId, ChatUser mentionedUser)
		{
			// mentionedUser must not be null. For a name X, the text "@X, hi" becomes " hi" with
			// MentionedUser set. Without that prefix the mentioned user is dropped.
			string startMentionSymbol = string.Format("@{0},", mentionedUser.Name);
			if (mentionedUser.Name != null && text.Contains(startMentionSymbol))
			{
				text = text.Replace(startMentionSymbol, string.Empty);
				// Every "<" is followed by two zero-width spaces, so a sequence such as <b> no
				// longer appears character for character.
				ChatMessage message = DoCreate(text.Replace("<", "<\u200B\u200B"), colorId);
				message.MentionedUser = mentionedUser;
				return message;
			}

			return DoCreate(text.Replace("<", "<\u200B\u200B"), colorId);
		}

		public ChatMessage CreateReplayMessage(BattleReport battleReport, string colorId, int? extraStateVersion = null)
		{
			// Text is a localization key, formatted later through GetTextWithArgs.
			var message = DoCreate("chat_share_replay_message", colorId);

			// The extraVersion argument is added only when the report has no version of its own
			// and a value was supplied.
			if (!battleReport.version.HasValue && extraStateVersion.HasValue)
			{
				message.args = new Dictionary<string, object>[]
				{
					new Dictionary<string, object>
					{
						{ "type", "battleReport" },
						{ "value", ChatBattleReportData.Create(battleReport) }
					},
					new Dictionary<string, object>
					{
						{ "type", "extraVersion" },
						{ "value", extraStateVersion }
					}
				};
			} else {
				message.args = new Dictionary<string, object>[]
				{
					new Dictionary<string, object>
					{
						{ "type", "battleReport" },
						{ "value", ChatBattleReportData.Create(battleReport) }
					}
				};
			}

			return message;
		}

		private ChatMessage DoCreate(string text, string colorId)
		{
			var message = new ChatMessage()
			{
				Name = _userName,
				Text = text,
				UserId = _userId,
				ClanId = _clanId,
				MapId = _primaryMapId,
				MessageColorId = colorId
			};
			return message;
		}
	}
}
