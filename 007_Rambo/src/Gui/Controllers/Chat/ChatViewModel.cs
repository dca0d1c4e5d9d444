/*
 * Keeps one chat channel's message list for the UI in step with the shared chat room model.
 * Initialize picks the channel, OnContainerSet hooks model, clan and dispatcher events, and
 * EnterChannel makes it the model's current channel and loads its filtered messages. Incoming
 * messages are appended one at a time, dropping the oldest when the cap is reached, while clan,
 * role, block-list and member-removal changes rebuild the whole list. Ban errors raise a localized
 * alert, authorization changes reach the UI at once or after a timer, and OnDispose removes the
 * model and clan handlers.
 */
#pragma warning disable 414 // value assigned is not used in any execution path

using System;
using System.Linq;
using Rambo.Chat;
using Elravan.Common;
using Elravan.Locale;
using System.Collections.Generic;
using Rambo.Services.ModelServices.Events;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers.Chat
{
    public class ChatViewModel : ViewModelBase
    {
        /// <summary>
        /// PlayerPrefs key holding the current ban end in Unix seconds, so the ban statistics event
        /// is sent only when the stored end has already passed.
        /// </summary>
        private const string BanUntilPrefsKey = "chat_ban_until";
        /// <summary>
        /// Pending delay before an unauthorized state is published; UpdateAuthorizedState keeps at
        /// most one at a time.
        /// </summary>
        private Timer _authorizedStateTimer;
        private readonly IList<ChatMessage> _messages = new List<ChatMessage>();
        private readonly IList<ChatMessage> _unreadMessages = new List<ChatMessage>();
        public override bool CanRefreshBindings => false;

        /// <summary>
        /// Stays None until Initialize is called, so Initialize must come before EnterChannel.
        /// </summary>
        private ChatChannel _chatChannel = ChatChannel.None;

        public ChatViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private ChatRoom Model => DataCenter.Chat;
        private ChatChannel ChatChannel { get { return _chatChannel; } }

        public bool IsAuthorized => Model.IsAuthorized;

        public IList<ChatMessage> Messages { get { return _messages; } }
        /// <summary>
        /// AddMessage sets this to whatever was last before each append. After a refill of two or
        /// more messages it is the second-to-last, and a refill with one message sets it to null.
        /// </summary>
        public ChatMessage SecondLastMessage { get; private set; }

        public ChatMessage LastMessage { get { return _messages.LastOrDefault(); } }

        /// <summary>
        /// The first and last unread mentions bound the unread range for the UI; each is null when
        /// no loaded message mentions the current user with an unread mention.
        /// </summary>
        public ChatMessage FirstUnreadMessage
        {
            get
            {
                return _messages.FirstOrDefault(message => message.isCurrUserMentioned && !message.isMentionRead);
            }
        }

        public ChatMessage LastUnreadMessage
        {
            get
            {
                return _messages.LastOrDefault(message => message.isCurrUserMentioned && !message.isMentionRead);
            }
        }

        public bool IsBanned => Model.IsBanned;

        /// <summary>
        /// A missing ban time reads as 0.
        /// </summary>
        public long BanTimeLeft => Model.BanTimeLeft.GetValueOrDefault();

        public LocalizedString AlertMessage { get; private set; }

        public event Action<string> OnMentioned;

        /// <summary>
        /// Clan-related changes rebuild the whole list from the model's filtered messages instead
        /// of patching it.
        /// </summary>
        private void OnClanMemberRemovalCompleted(ClanMemberRemovalCompleted parameters)
        {
            FillMessages(ChatChannel);
        }

        private void OnDisconnected()
        {
            UpdateAuthorizedState();
        }

        private void OnAuthComplete()
        {
            UpdateAuthorizedState();
        }

        private void OnBlockedUsersChanged()
        {
            FillMessages(ChatChannel);
        }

        private void OnUserMentioned(string name)
        {
            OnMentioned?.Invoke(name);
        }

        /// <summary>
        /// Applies, in order, a channel check, the model's block filter and a duplicate check
        /// before appending. The cap drops only the oldest message: with MaxMessagesCount 50 and 50
        /// held, the first is removed and the new one brings the count back to 50.
        /// </summary>
        private void OnMessageRecieved(ChatChannel chatChannel, ChatMessage chatMessage)
        {
            if (ChatChannel != chatChannel)
            {
                return;
            }

            if (Model.IsMessageBlocked(chatChannel, chatMessage))
            {
                return;
            }

            if (_messages.Contains(chatMessage))
            {
                return;
            }

            if (_messages.Count + 1 > Model.MaxMessagesCount)
            {
                RemoveFirstMessage();
            }

            AddMessage(chatMessage);
            PropertyChanged(() => LastMessage);
            // Only a mention moves the lower unread bound; the channel is marked viewed after
            // every accepted message.
            if (chatMessage.isCurrUserMentioned)
            {
                PropertyChanged(() => LastUnreadMessage);
            }

            SetChannelViewed(chatChannel);
        }

        /// <summary>
        /// Always sets the alert, using a formatted remaining time or, when timeLeft is null, the
        /// permanent-ban text.
        /// </summary>
        private void OnBannedError(long? timeLeft)
        {
            long time = timeLeft.GetValueOrDefault();
            if (timeLeft.HasValue)
            {
                string banTimeMsg = Converter.MsToFormatedString(time, false);
                SetAlertMessage("chat_message_on_user_complaint".Localize(banTimeMsg));
            }
            else
            {
                SetAlertMessage("chat_message_on_user_complaint_forever".Localize());
            }

            // The stored end is in Unix seconds. A ban end still in the future means this ban was
            // already reported, so the statistics event and the stored value are both skipped.
            int banTimestampSec = PlayerPrefs.GetInt(BanUntilPrefsKey, 0);
            DateTime banEnd = Converter.GetDateTimeFromUnixTime(banTimestampSec * 1000L);
            if (banEnd >= DateTime.Now.ToLocalTime())
            {
                return;
            }

            ChatBanEvent eventData;
            if (StatisticSystem.TryCreateEvent(out eventData, false))
            {
                eventData.UserId = Logic.Data.self.userId;
                // Integer division truncates to whole days: 90,000,000 ms becomes 90,000 s, 1,500
                // min, 25 h and 1 day. A null time gives 0.
                eventData.Duration = Mathf.RoundToInt(time / 1000 / 60 / 60 / 24);
                StatisticSystem.SendEvent(eventData, null);
            }

            // Stores the new ban end as Unix seconds cast to int, so the next error for the same
            // ban returns early above.
            banEnd = DateTime.Now.AddMilliseconds(time);
            PlayerPrefs.SetInt(BanUntilPrefsKey, (int) (Converter.GetUnixTimeFromDateTime(banEnd)/1000));
        }

        private void OnClanRoleChanged(string clanRole)
        {
            FillMessages(ChatChannel);
        }

        private void OnClanChanged(lanvetor.rambo.clanData.ClanData data)
        {
            FillMessages(ChatChannel);
        }

        /// <summary>
        /// Works with no timer pending; the field is cleared either way.
        /// </summary>
        private void DestroyAuthorizedStateChangedTimer()
        {
            if (_authorizedStateTimer != null)
            {
                Timer.DestroyTimer(ref _authorizedStateTimer);
            }

            _authorizedStateTimer = null;
        }

        /// <summary>
        /// Serves as the timer callback and is also called directly, so any pending timer is
        /// cleared before bindings re-read IsAuthorized.
        /// </summary>
        private void AuthorizedStateChanged()
        {
            DestroyAuthorizedStateChangedTimer();
            PropertyChanged(() => IsAuthorized);
        }

        /// <summary>
        /// An authorized state is published at once. An unauthorized state is published only when a
        /// timer created with 15 fires, and calls made while that timer is pending do nothing. An
        /// auth completion before the timer fires cancels it through AuthorizedStateChanged.
        /// </summary>
        private void UpdateAuthorizedState()
        {
            if (IsAuthorized)
            {
                AuthorizedStateChanged();
                return;
            }

            if (_authorizedStateTimer != null)
            {
                return;
            }

            _authorizedStateTimer = Timer.Create(15, AuthorizedStateChanged);
        }

        private void AddMessages(IEnumerable<ChatMessage> messages)
        {
            foreach (ChatMessage message in messages)
            {
                AddMessage(message);
            }
        }

        private void AddMessage(ChatMessage message)
        {
            SecondLastMessage = LastMessage;
            _messages.Add(message);
            
            if (message.isCurrUserMentioned)
            {
                _unreadMessages.Add(message);
            }
        }

        private void RemoveFirstMessage()
        {
            _messages.RemoveAt(0);
        }

        private void RemoveAllMessages()
        {
            _messages.Clear();
        }

        /// <summary>
        /// Clears the list and reloads it from the model's filtered messages for the channel, then
        /// notifies the whole list and the upper unread bound.
        /// </summary>
        private void FillMessages(ChatChannel channel)
        {
            RemoveAllMessages();
            AddMessages(Model.GetFilteredMessages(channel));
            PropertyChanged(() => Messages);
            PropertyChanged(() => FirstUnreadMessage);
        }

        private void SetChannelViewed(ChatChannel channel)
        {
            Model.SetChannelViewed(channel);
        }

        private void SetAlertMessage(LocalizedString message)
        {
            ChangeProperty(() => AlertMessage, message);
        }

        /// <summary>
        /// Unhooks the handlers OnContainerSet added to the model and clan data, and stops a
        /// pending authorization timer.
        /// </summary>
        protected override void OnDispose()
        {
            DestroyAuthorizedStateChangedTimer();
            Model.OnMessageRecieved -= OnMessageRecieved;
            Model.OnBannedError -= OnBannedError;
            Model.OnAuthComplete -= OnAuthComplete;
            Model.OnDisconnected -= OnDisconnected;
            Model.OnBlockedUsersChanged -= OnBlockedUsersChanged;
            Model.OnUserMentioned -= OnUserMentioned;
            Logic.Data.self.clanRoleChanged -= OnClanRoleChanged;
            Logic.ClanChanged -= OnClanChanged;
            base.OnDispose();
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            this.Use<IEventDispatcher>().Subscribe<ClanMemberRemovalCompleted>(this, OnClanMemberRemovalCompleted);
            Model.OnMessageRecieved += OnMessageRecieved;
            Model.OnBannedError += OnBannedError;
            Model.OnAuthComplete += OnAuthComplete;
            Model.OnDisconnected += OnDisconnected;
            Model.OnUserMentioned += OnUserMentioned;
            Model.OnBlockedUsersChanged += OnBlockedUsersChanged;
            Logic.Data.self.clanRoleChanged += OnClanRoleChanged;
            Logic.ClanChanged += OnClanChanged;
        }

        /// <summary>
        /// Only stores the channel; nothing is loaded until EnterChannel.
        /// </summary>
        public void Initialize(ChatChannel chatChannel)
        {
            _chatChannel = chatChannel;
        }

        /// <summary>
        /// Makes this channel the model's current one, reloads its messages and marks it viewed.
        /// </summary>
        public void EnterChannel()
        {
            PropertyChanged(() => IsAuthorized);
            Model.CurrentChannel = ChatChannel;
            FillMessages(ChatChannel);
            SetChannelViewed(ChatChannel);
        }

        /// <summary>
        /// Leading whitespace is trimmed before cutting to the configured maximum, so those spaces
        /// do not count toward the limit. The message must not be null.
        /// </summary>
        public string ProcessMessage(string message)
        {
            string processedMessage = message.TrimStart();
            int maxLenght = Logic.Defs.commonVariables.maxChatMessageLenght;
            if (processedMessage.Length > maxLenght)
            {
                processedMessage = processedMessage.Substring(0, maxLenght);
            }

            return processedMessage;
        }

        /// <summary>
        /// Also trims trailing whitespace, so "  hi  " becomes "hi". Empty or whitespace-only input
        /// is dropped, and a failed send republishes IsAuthorized at once instead of waiting for
        /// the timer.
        /// </summary>
        public void SendMessage(string message)
        {
            string processedMessage = ProcessMessage(message).TrimEnd();
            if (string.IsNullOrEmpty(processedMessage))
            {
                return;
            }

            bool sended = Model.Send(processedMessage);
            if (!sended)
            {
                AuthorizedStateChanged();
            }
        }

        /// <summary>
        /// Lets the model record the message as viewed, then re-raises both unread-mention bounds
        /// so the UI re-reads them.
        /// </summary>
        public void OnMessageRead(ChatMessage message)
        {
            Model.UpdateViewedMessages(_chatChannel, message);
            UpdateMentionBelow();
            UpdateMentionAbove();
        }

        public void UpdateMentionBelow()
        {
            PropertyChanged(() => LastUnreadMessage);
        }

        public void UpdateMentionAbove()
        {
            PropertyChanged(() => FirstUnreadMessage);
        }
    }
}
