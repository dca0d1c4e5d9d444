/*
 * Keeps one player's chat session. It connects to a host chosen from configuration, authenticates
 * with the session id, and subscribes to the user, country and clan channels. It stores incoming
 * messages per channel and saves viewed times, viewed-message hashes and blocked users in
 * PlayerPrefs. Init must run first: it loads the saved state and, once the player has a non-empty
 * name, creates a ChatConnecter component for this room and starts following clan changes. Update
 * calls the connection's RecieveMessages, and server messages reach OnMessageReceived through the
 * connection's MessageReceived event. Per-channel ban states stop sending, and a post that could
 * not be sent is kept and resent after authComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using JsonFx.Json;
using Elravan.Social;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.clanData;
using Rambo.Clan;
using Rambo.Configuration;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;
using Logger = Elravan.Log.Tracer;

namespace Rambo.Chat
{
    public class ChatRoom
    {
        /// <summary>
        /// Clan and ClanNotify are handled as a pair: they are subscribed, unsubscribed and cleared
        /// together, hidden when there is no clan, and never filtered by user blocking.
        /// </summary>
        private static readonly HashSet<ChatChannel> ClanChannels = new HashSet<ChatChannel>()
        {
            ChatChannel.Clan,
            ChatChannel.ClanNotify
        };

        private ChatConnection _connection;
        private string _userId;
        private string _sessionId;
        private string _region;
        private string _clanId;
        /// <summary>
        /// Refreshed from the shared data's clan role; here it only decides whether war invitations
        /// are shown.
        /// </summary>
        private ClanMemberRole _clanRole;

        private ISharedLogic _sharedLogic;
        private IDataCenter _dataCenter;

        private int _numConnectionAttempts;
        /// <summary>
        /// Holds at most one post that could not be sent; a later failed post replaces it, and
        /// after authComplete it is sent once and cleared.
        /// </summary>
        private ServerMessage _delayedSendMessage;
        private ChatMessageCreator _messageCreator;

        /// <summary>
        /// Entries are created on first lookup by GetBanState and are never removed.
        /// </summary>
        private readonly Dictionary<ChatChannel, BanState> _banStates = new Dictionary<ChatChannel, BanState>();

        /// <summary>
        /// Messages per channel, trimmed to MaxMessagesCount on each add and emptied completely
        /// when a connected message arrives.
        /// </summary>
        private Dictionary<ChatChannel, List<ChatMessage>> _messages = new Dictionary<ChatChannel, List<ChatMessage>>();

        /// <summary>
        /// Per channel, the ChatMessage.GetHashCode values of messages the player has viewed; these
        /// are saved and used to mark mentions as read.
        /// </summary>
        private Dictionary<ChatChannel, List<int>> _viewedMessages = new Dictionary<ChatChannel, List<int>>();
        /// <summary>
        /// Time of the newest message seen in each channel; NewMessagesCount counts only messages
        /// newer than this.
        /// </summary>
        private Dictionary<ChatChannel, long> _channelViewedTime = new Dictionary<ChatChannel, long>();
        private List<ChatUser> _blockedUsers = new List<ChatUser>();
        /// <summary>
        /// One shared instance: MentionUser overwrites its name and id, and every later Send
        /// attaches it. Nothing in this class resets it.
        /// </summary>
        private ChatUser _mentionedUser = new ChatUser();

        public event Action<ChatChannel, ChatMessage> OnMessageRecieved;
        public event Action OnSystemMessageReceived;
        public event Action OnNewMessagesCountChanged;
        public event Action OnAuthComplete;
        public event Action OnDisconnected;
        public event Action<long?> OnBannedError;
        public event Action OnBlockedUsersChanged;
        public event Action<string> OnUserMentioned;

        private bool HasClan => !string.IsNullOrEmpty(_clanId);

        public int MaxMessagesCount => _sharedLogic.Defs.commonVariables.maxChatMessagesCount;

        public ChatChannel CurrentChannel { get; set; }

        public bool IsAvailable { get; private set; }

        public bool IsAuthorized { get; private set; }

        /// <summary>
        /// A null array, for example when the server sends no bans, is ignored; each entry enables
        /// the ban of its own channel with its end time.
        /// </summary>
        private void UpdateBanStates(params BanData[] data)
        {
            if (data == null)
            {
                return;
            }
            foreach (var banData in data)
            {
                GetBanState(banData.Channel).Enable(banData.EndTime);
            }
        }

        private BanState GetBanState(ChatChannel channel)
        {
            if (!_banStates.TryGetValue(channel, out var banState))
            {
                banState = new BanState(_sharedLogic.TimeProvider);
                _banStates.Add(channel, banState);
            }
                
            return banState;
        }

        /// <summary>
        /// IsBanned and BanTimeLeft follow CurrentChannel, so their values change when the channel
        /// is switched.
        /// </summary>
        private BanState CurrentBanState => GetBanState(CurrentChannel);

        public bool IsBanned => CurrentBanState.IsActive;

        public long? BanTimeLeft => CurrentBanState.TimeLeft;

        /// <summary>
        /// Stores the ids that auth and subscriptions use later, opens a new connection and builds
        /// the message creator from the player's identity. It does not close an existing
        /// connection; Reconnect calls Disconnect first.
        /// </summary>
        public void Connect(string url, int port, string userName, string sessionId, string region, string clanId,
            string userId, string primaryMapId)
        {
            _userId = userId;
            _sessionId = sessionId;
            _region = region;
            _clanId = clanId;

            CreateConnection(url, port);
            _messageCreator = new ChatMessageCreator(userName, userId, primaryMapId, clanId);
        }

        private void CreateConnection(string url, int port)
        {
            _connection = new ChatConnection();
            _connection.ConnectToChat(url, port);
            _connection.MessageReceived += OnMessageReceived;
        }

        /// <summary>
        /// An unchanged id does nothing. Otherwise clan messages are cleared, the old clan's
        /// channels are unsubscribed, and the new clan's channels are subscribed. For example,
        /// leaving a clan (null) unsubscribes the old clan and subscribes nothing.
        /// </summary>
        private void SetClanId(string clanId)
        {
            if (_clanId == clanId)
            {
                return;
            }
            ClearClanMessages();
            if (HasClan)
            {
                UnsubscribeFromClanChannels(_clanId);
            }
            _clanId = clanId;
            if (HasClan)
            {
                SubscribeToClanChannels(_clanId);
            }
        }

        private enum SubscriptionAction
        {
            Subscribe,
            Unsubscribe
        };

        private void SendSubscriptionMessage(SubscriptionAction action, ChatChannel channel, string id)
        {
            Tracer.Log("SendSubscriptionMessage " + action + " for channel " + channel + " with id " + id, TagType.Chat);
            ServerMessageType type = action == SubscriptionAction.Subscribe ? ServerMessageType.subscribe : ServerMessageType.unsubscribe;
            ServerMessage msg = new ServerMessage(type);
            msg.Init(channel, id);
            // With no connection, the request is dropped without notice.
            _connection?.Send(msg);
        }

        private void SendClanSubscriptionMessage(SubscriptionAction subscriptionAction, string clanId)
        {
            ClanChannels.ForEach(channel => SendSubscriptionMessage(subscriptionAction, channel, clanId));
        }

        private void SubscribeToClanChannels(string clanId)
        {
            SendClanSubscriptionMessage(SubscriptionAction.Subscribe, clanId);
        }

        private void UnsubscribeFromClanChannels(string clanId)
        {
            SendClanSubscriptionMessage(SubscriptionAction.Unsubscribe, clanId);
        }

        private void ClearClanMessages()
        {
            ClanChannels.ForEach(channel => GetMessages(channel).Clear());
        }

        /// <summary>
        /// Each type is checked in its own if, not in an else-if chain, and the checks run in the
        /// order below.
        /// </summary>
        private void OnMessageReceived(ServerMessage serverMessage)
        {
            if (serverMessage.Type == ServerMessageType.connected)
            {
                // A fresh connection drops the stored messages of every channel, then
                // authenticates with the stored session id.
                _messages.Clear();
                ServerMessage msg = new ServerMessage(ServerMessageType.auth);
                msg.SessionId = _sessionId;
                _connection.Send(msg);
            }

            if (serverMessage.Type == ServerMessageType.authComplete)
            {
                // The User channel is keyed by the user id, the Country channel by the region, and
                // the clan channels by the clan id.
                SendSubscriptionMessage(SubscriptionAction.Subscribe, ChatChannel.User, _userId);
                SendSubscriptionMessage(SubscriptionAction.Subscribe, ChatChannel.Country, _region);
                
                if (HasClan)
                {
                    SubscribeToClanChannels(_clanId);
                }

                ClearClanMessages();

                // The delayed post is sent straight through the connection, so it skips the ban
                // check. It is cleared whether or not that send succeeds.
                IsAuthorized = true;

                if (_delayedSendMessage != null)
                {
                    _connection.Send(_delayedSendMessage);
                    _delayedSendMessage = null;
                }
                
                // Bans that arrive with authComplete are applied before OnAuthComplete listeners
                // run, so they already see IsBanned.
                UpdateBanStates(serverMessage.Bans);

                OnAuthComplete?.Invoke();
            }

            if (serverMessage.Type == ServerMessageType.message)
            {
                ChatMessage message = serverMessage.Message;
                // System messages are not stored; the event carries no message.
                if (message.System)
                {
                    Logger.Log("System message recieved", TagType.Chat);
                    OnSystemMessageReceived?.Invoke();
                }
                else
                {
                    AddMessage(serverMessage.ChannelName, message);
                }
            }
            // Disconnect also triggers this branch locally.
            if (serverMessage.Type == ServerMessageType.disconnected)
            {
                IsAuthorized = false;
                OnDisconnected?.Invoke();
            }

            if (serverMessage.Type == ServerMessageType.error)
            {
                HandleError(serverMessage.ErrorCode, serverMessage.ErrorMessage);
            }
        }

        /// <summary>
        /// When the channel's ban is active, this returns true and raises OnBannedError with the
        /// time left, which is null for a permanent ban.
        /// </summary>
        private bool CheckBan(ChatChannel channel)
        {
            var banState = GetBanState(channel);
            if (!banState.IsActive)
            {
                return false;
            }
            DoBannedError(banState.TimeLeft);
            return true;
        }

        private void HandleError(string code, string data)
        {
            // Only the "banned" code is handled, and a payload that does not parse is ignored.
            // Otherwise the ban is recorded and OnBannedError is raised at once.
            if (code == "banned")
            {
                if (!BanData.TryParse(data, out var banned))
                {
                    return;
                }
                UpdateBanStates(banned);
                CheckBan(banned.Channel);
            }
        }

        private void DoBannedError(long? timeLeft)
        {
            OnBannedError?.Invoke(timeLeft);
        }

        private ChatChannel ParseChannel(string channel)
        {
            // The parse ignores case. An unknown channel name throws, and the exception escapes
            // from Load.
            return (ChatChannel) Enum.Parse(typeof(ChatChannel), channel, true);
        }

        private List<int> ParseMessageHash(int[] messageHash)
        {
            return new List<int>(messageHash);
        }

        private bool CanShowMessage(ChatMessage msg)
        {
            // Shadow messages are shown only to their own author.
            return !msg.IsShadow || msg.UserId == _userId;
        }

        private bool IsCurrentUserMentioned(ChatChannel chnl, ChatUser mentionedUser)
        {
            if (mentionedUser == null || mentionedUser.UserId == null)
            {
                return false;
            }
            // A mention counts when its id equals the player's id, or when the id is "0" and the
            // channel is Clan, which marks the message for every reader of the clan channel.
            return mentionedUser.UserId == _dataCenter.PlayerModel.PlayerId ||
                   (mentionedUser.UserId == "0" && chnl == ChatChannel.Clan) ;
        }

        private void AddMessage(ChatChannel chnl, ChatMessage msg)
        {
            if (!CanShowMessage(msg))
            {
                return;
            }

            // Both flags are set before the message is stored and events fire, so listeners see
            // the final mention state.
            msg.isCurrUserMentioned = IsCurrentUserMentioned(chnl, msg.MentionedUser);
            msg.isMentionRead = IsMentionRead(chnl, msg);

            var messages = GetMessages(chnl);
            messages.Add(msg);
            // Drops the oldest entries. With a maximum of 50, the 51st message removes index 0.
            if (messages.Count > MaxMessagesCount)
            {
                messages.RemoveRange(0, messages.Count - MaxMessagesCount);
            }

            OnMessageRecieved?.Invoke(chnl, msg);
            OnNewMessagesCountChanged?.Invoke();
        }
        
        /// <summary>
        /// Only mentions can be read. A mention is read if its hash is in this channel's viewed
        /// list, or, in the Clan channel, if the player's clan-member creationTime (looked up by
        /// _userId) is later than the message time.
        /// </summary>
        private bool IsMentionRead(ChatChannel chnl, ChatMessage msg)
        {
            return msg.isCurrUserMentioned
                   && ((_viewedMessages.ContainsKey(chnl) && _viewedMessages[chnl].Contains(msg.GetHashCode())) ||
                       chnl == ChatChannel.Clan && _sharedLogic.Clan.members[_userId].creationTime.Value > msg.Time);
        }

        private List<ChatMessage> GetMessages(ChatChannel chatChannel)
        {
            if (!_messages.ContainsKey(chatChannel))
            {
                _messages[chatChannel] = new List<ChatMessage>();
            }
            return _messages[chatChannel];
        }

        /// <summary>
        /// The handler is detached before disconnecting, so no further server messages arrive. A
        /// local disconnected message then resets IsAuthorized and raises OnDisconnected, even when
        /// there was no connection.
        /// </summary>
        public void Disconnect()
        {
            if (_connection != null)
            {
                _connection.MessageReceived -= OnMessageReceived;
                _connection.Disconnect();
            }
            _connection = null;
            OnMessageReceived(new ServerMessage(ServerMessageType.disconnected));
        }

        /// <summary>
        /// Clan posts carry the clan id and Country posts carry the region; other channels get no
        /// ChannelId.
        /// </summary>
        private ServerMessage CreateMessage(ServerMessageType type, ChatChannel channel)
        {
            ServerMessage msg = new ServerMessage(type);
            msg.ChannelName = channel;
            if (channel == ChatChannel.Clan)
            {
                msg.ChannelId = _clanId;
            }
            else if (channel == ChatChannel.Country)
            {
                msg.ChannelId = _region;
            }
            return msg;
        }

        /// <summary>
        /// Returns false when there is no connection or the channel is banned, and a ban also
        /// raises OnBannedError. If not yet authorized, nothing is sent: the post is stored as the
        /// delayed message and false is returned, although the post may still go out after
        /// authComplete.
        /// </summary>
        public bool Send(string textMsg, ChatChannel channel)
        {
            if (_connection == null)
            {
                return false;
            }
            if (CheckBan(channel))
            {
                return false;
            }
            ServerMessage msg = CreateMessage(ServerMessageType.post, channel);
            // The mention set by the last MentionUser call is attached.
            msg.Message = _messageCreator.Create(textMsg, _dataCenter.CustomColorsModel.ChatMessageColorId, _mentionedUser);
            bool sent = IsAuthorized && _connection.Send(msg);
            if (!sent)
            {
                _delayedSendMessage = msg;
            }
            return sent;
        }

        public bool Send(string textMsg)
        {
            return Send(textMsg, CurrentChannel);
        }

        public void Complain(ChatMessage message, ChatChannel channel)
        {
            if (_connection != null)
            {
                ServerMessage msg = CreateMessage(ServerMessageType.complaint, channel);
                msg.Message = message;
                _connection.Send(msg);
            }
        }

        /// <summary>
        /// Replays always go to the Clan channel, with no ban check and no delayed-send fallback.
        /// </summary>
        public void ShareReplay(BattleReport battleReport, int? extraStateVersion = null)
        {
            if (_connection != null)
            {
                ServerMessage msg = CreateMessage(ServerMessageType.post, ChatChannel.Clan);
                msg.Message = _messageCreator.CreateReplayMessage(battleReport, _dataCenter.CustomColorsModel.ChatMessageColorId, extraStateVersion);
                _connection.Send(msg);
            }
        }

        /// <summary>
        /// Incoming messages are handled only from here, so this must be called regularly.
        /// </summary>
        public void Update()
        {
            if (_connection != null)
            {
                _connection.RecieveMessages();
            }
        }

        /// <summary>
        /// Marks the channel as viewed up to its newest stored message. An empty channel, or one
        /// already viewed at or after that time, skips the save and the event.
        /// </summary>
        public void SetChannelViewed(ChatChannel chatChannel)
        {
            ChatMessage msg = GetMessages(chatChannel).LastOrDefault();
            if (msg == null)
            {
                return;
            }
            // A channel that was never viewed starts at 0.
            var viewedTime = _channelViewedTime.ContainsKey(chatChannel) ? _channelViewedTime[chatChannel] : 0;
            if (viewedTime >= msg.Time)
            {
                return;
            }

            _channelViewedTime[chatChannel] = msg.Time;
            Save();
            OnNewMessagesCountChanged?.Invoke();
        }

        /// <summary>
        /// Returns 0 for a channel never marked viewed, so counting starts only after the first
        /// SetChannelViewed, and for clan channels without a clan. It walks from the newest message
        /// back and stops at the first one not newer than the viewed time. For example, with viewed
        /// time 100 and times 90, 110 and 120, where 120 is the player's own, the result is 1.
        /// </summary>
        public int NewMessagesCount(ChatChannel chatChannel)
        {
            if (!_channelViewedTime.ContainsKey(chatChannel) || ClanChannels.Contains(chatChannel) && !HasClan)
            {
                return 0;
            }

            long viewedTime = _channelViewedTime[chatChannel];
            List<ChatMessage> messages = GetMessages(chatChannel);
            int result = 0;
            for (int i = messages.Count - 1; i >= 0; --i)
            {
                ChatMessage msg = messages[i];
                if (msg.Time <= viewedTime)
                {
                    break;
                }
                // The author is compared with the shared data's current user id, not with the
                // stored _userId.
                if (msg.UserId != _sharedLogic.Data.self.userId)
                {
                    ++result;
                }
            }
            return result;
        }

        /// <summary>
        /// No duplicate check is made; UnblockUser removes every entry with the same user id.
        /// </summary>
        public void BlockUser(ChatMessage message)
        {
            _blockedUsers.Add(ChatUser.CreateFromMessage(message));
            Save();
            OnBlockedUsersChanged?.Invoke();
        }

        /// <summary>
        /// The event is raised before the stored mention is updated.
        /// </summary>
        public void MentionUser(string name, string userId)
        {
            OnUserMentioned?.Invoke(name);
            _mentionedUser.Name = name;
            _mentionedUser.UserId = userId;
        }

        public void UnblockUser(ChatUser user)
        {
            _blockedUsers.RemoveAll(chatUser => chatUser.UserId == user.UserId);
            Save();
            OnBlockedUsersChanged?.Invoke();
            OnNewMessagesCountChanged?.Invoke();
        }

        /// <summary>
        /// Clan channels are never filtered by blocking.
        /// </summary>
        public bool IsMessageBlocked(ChatChannel chatChannel, ChatMessage message)
        {
            if (ClanChannels.Contains(chatChannel))
            {
                return false;
            }
            return _blockedUsers.Exists(user => user.UserId == message.UserId);
        }

        public List<ChatUser> GetBlockedUsers()
        {
            return _blockedUsers;
        }

        private void UpdateClanRole()
        {
            _clanRole = ClanMemberRole.Create(_sharedLogic.Data.self.clanRole);
        }

        /// <summary>
        /// A message is hidden in three cases: it is in a clan channel while the player has no
        /// clan; it is a war invitation (expire time not -1) and the role cannot manage war; or its
        /// author is blocked.
        /// </summary>
        private bool IsAvailableMessage(ChatChannel chatChannel, ChatMessage message)
        {
            if (ClanChannels.Contains(chatChannel) && !HasClan)
            {
                return false;
            }
            if (message.GetWarInvitationExpireTime() != -1 && !_clanRole.CanManageWar())
            {
                return false;
            }
            return !IsMessageBlocked(chatChannel, message);
        }

        /// <summary>
        /// Filters a copy, so the stored list is unchanged. It keeps the newest min(count,
        /// MaxMessagesCount) available messages; for example, 30 available with count 10 returns
        /// the last 10.
        /// </summary>
        public List<ChatMessage> GetFilteredMessages(ChatChannel chatChannel, int? count = null)
        {
            List<ChatMessage> messages = GetMessages(chatChannel);
            messages = new List<ChatMessage>(messages);
            messages.RemoveAll(m => !IsAvailableMessage(chatChannel, m));
            int maxSize = count.HasValue ? Math.Min(count.Value, MaxMessagesCount) : MaxMessagesCount;
            if (messages.Count > maxSize)
            {
                messages.RemoveRange(0, messages.Count - maxSize);
            }
            return messages;
        }

        /// <summary>
        /// Must run before Connect, because Connect reads _sharedLogic. Saved state loads first.
        /// The selfChanged handler is removed before it is added, so repeated Init calls keep one
        /// handler. With no name yet, the connecter is created later by PlayerOnNameChanged.
        /// </summary>
        public void Init(ISharedLogic sharedLogic, IDataCenter dataCenter, string sessionId)
        {
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _sessionId = sessionId;

            Load();
            // The player's data comes anew (self) with each switch back to his own map.
            _sharedLogic.Data.selfChanged -= OnSelfChanged;
            _sharedLogic.Data.selfChanged += OnSelfChanged;
            if (string.IsNullOrEmpty(_sharedLogic.Data.self.player.name))
            {
                _sharedLogic.Data.self.player.nameChanged += PlayerOnNameChanged;
            }
            else
            {
                UpdateClanRole();
                CreateConnecter();
            }
        }

        /// <summary>
        /// The new self's name is waited for while the chat is not up yet; else its clan role is followed.
        /// </summary>
        private void OnSelfChanged(lanvetor.rambo.gameData.PlayerData self)
        {
            // Once available, the clan and clan-role handlers are re-attached, with Data.self read
            // at call time, and the role is refreshed.
            if (IsAvailable)
            {
                Unscribe();
                Subscribe();
                UpdateClanRole();
                return;
            }
            // Removing before adding keeps a single handler, and the direct call covers a name
            // that is already set.
            self.player.nameChanged -= PlayerOnNameChanged;
            self.player.nameChanged += PlayerOnNameChanged;
            PlayerOnNameChanged(self.player.name);
        }

        private void Unscribe()
        {
            _sharedLogic.ClanChanged -= OnClanChanged;
            _sharedLogic.Data.self.clanRoleChanged -= OnClanRoleChanged;
        }

        private void Subscribe()
        {
            _sharedLogic.ClanChanged += OnClanChanged;
            _sharedLogic.Data.self.clanRoleChanged += OnClanRoleChanged;
        }

        private void OnClanRoleChanged(string clanRole)
        {
            UpdateClanRole();
        }

        /// <summary>
        /// Null clan data gives a null id, which SetClanId treats as having no clan.
        /// </summary>
        private void OnClanChanged(lanvetor.rambo.clanData.ClanData clanData)
        {
            SetClanId(clanData?.id);
        }

        /// <summary>
        /// The argument is ignored and the current name is checked. Once the name is non-empty, the
        /// handler detaches itself before creating the connecter.
        /// </summary>
        private void PlayerOnNameChanged(string s)
        {
            if (string.IsNullOrEmpty(_sharedLogic.Data.self.player.name))
            {
                return;
            }
            _sharedLogic.Data.self.player.nameChanged -= PlayerOnNameChanged;
            CreateConnecter();
        }

        /// <summary>
        /// Creates a GameObject named "Chat" with a ChatConnecter component initialised with this
        /// room. It then marks the chat available and binds the clan handlers, which OnSelfChanged
        /// relies on.
        /// </summary>
        private void CreateConnecter()
        {
            GameObject go = new GameObject("Chat");
            var connecter = go.AddComponent<ChatConnecter>();
            connecter.Init(this);
            IsAvailable = true;
            Unscribe();
            Subscribe();
        }

        public void Reconnect()
        {
            Disconnect();
            Connect();
        }

        /// <summary>
        /// Picks a host by taking a numeric id modulo the host count: the clan id if there is one,
        /// else the user id. An id that does not parse leaves hash at 0 and picks the first host.
        /// For example, id 1234567 with 3 hosts gives index 1.
        /// </summary>
        public void Connect()
        {
            if (Config.Instance.ChatHosts.Count == 0)
            {
                Logger.LogError("no hosts for chat", TagType.Chat);
                return;
            }
            long hash = 0;
            long.TryParse(
                    string.IsNullOrEmpty(_sharedLogic.Data.self.clanId)
                        ? _sharedLogic.Data.self.userId
                        : _sharedLogic.Data.self.clanId, out hash);
            int index = (int) (hash%Config.Instance.ChatHosts.Count);
            string url = Config.Instance.ChatHosts[index];
            Connect(url, Config.Instance.ChatPort,
                _sharedLogic.Data.self.player.name, _sessionId ,_sharedLogic.Data.self.player.region, _sharedLogic.Data.self.clanId,
                _sharedLogic.Data.self.userId, _sharedLogic.Data.self.primaryMap);
            // The starting channel is set only on the first attempt, so reconnects keep the
            // channel the player chose.
            if (_numConnectionAttempts == 0)
            {
                CurrentChannel =
                    !string.IsNullOrEmpty(_sharedLogic.Data.self.clanId) ? ChatChannel.Clan : ChatChannel.Country;
            }
            _numConnectionAttempts++;
        }
        
        /// <summary>
        /// Adds the message hash to the channel's viewed list without duplicates, recomputes the
        /// message's read flag, then notifies and saves.
        /// </summary>
        public void UpdateViewedMessages(ChatChannel chnl, ChatMessage msg)
        {
            int messageHash = msg.GetHashCode();
            if (_viewedMessages.ContainsKey(chnl))
            {
                if (!_viewedMessages[chnl].Contains(messageHash))
                {
                    _viewedMessages[chnl].Add(messageHash);
                }
            }
            else
            {
                _viewedMessages.Add(chnl, new List<int>{messageHash});
            }
            msg.isMentionRead = IsMentionRead(chnl, msg);
            OnNewMessagesCountChanged?.Invoke();
            Save();
        }

        /// <summary>
        /// Counts mentions of the player that are not yet read and not from blocked users.
        /// </summary>
        public int UnreadMessagesCount(ChatChannel chnl)
        {
            return GetMessages(chnl)
                .Where(x => x.isCurrUserMentioned && !x.isMentionRead && !IsMessageBlocked(chnl, x)).Count();
        }

        /// <summary>
        /// Writes three PlayerPrefs keys; viewed hashes are trimmed before they are serialized.
        /// </summary>
        private void Save()
        {
            string channelViewedTimeJson = JsonWriter.Serialize(_channelViewedTime);
            PlayerPrefs.SetString("chat_channelViewedTime", channelViewedTimeJson);
            string blockedUsersJson = JsonWriter.Serialize(_blockedUsers);
            PlayerPrefs.SetString("chat_blockedUsers", blockedUsersJson);
            CleanUpViewedMessages();
            string viewedMessagesJson = JsonWriter.Serialize(_viewedMessages);
            PlayerPrefs.SetString("viewed_Messages", viewedMessagesJson);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Keeps the last MaxMessagesCount hashes of each channel, dropping those added earliest.
        /// </summary>
        private void CleanUpViewedMessages()
        {
            foreach (var entry in _viewedMessages)
            {
                    var viewedMessageHashes = entry.Value;
                    if (viewedMessageHashes.Count > MaxMessagesCount)
                    {
                        viewedMessageHashes.RemoveRange(0, viewedMessageHashes.Count - MaxMessagesCount);
                    }
            }
        }

        /// <summary>
        /// Missing or empty keys leave the defaults in place; saved dictionary keys are turned back
        /// into ChatChannel values with ParseChannel.
        /// </summary>
        private void Load()
        {
            var channelViewedTimeJson = PlayerPrefs.GetString("chat_channelViewedTime");
            if (!string.IsNullOrEmpty(channelViewedTimeJson))
            {
                _channelViewedTime = JsonReader.Deserialize<Dictionary<string, long>>(channelViewedTimeJson)
                    .ToDictionary(entry => ParseChannel(entry.Key), entry => entry.Value);
            }
            var blockedUsersJson = PlayerPrefs.GetString("chat_blockedUsers");
            if (!string.IsNullOrEmpty(blockedUsersJson))
            {
                var users = JsonReader.Deserialize<ChatUser[]>(blockedUsersJson);
                _blockedUsers = new List<ChatUser>(users);
            }
            var viewedMessagesJson = PlayerPrefs.GetString("viewed_Messages");
            if (!string.IsNullOrEmpty(viewedMessagesJson))
            {
                _viewedMessages = JsonReader.Deserialize<Dictionary<string, int[]>>(viewedMessagesJson)
                .ToDictionary(entry => ParseChannel(entry.Key), entry => ParseMessageHash(entry.Value));
            }
        }

        /// <summary>
        /// A null _endTime means not banned, 0 or less means a permanent ban, and a positive value
        /// is the end time compared with TimeProvider.GetTime.
        /// </summary>
        private class BanState
        {
            private readonly TimeProvider _timeProvider;
            private long? _endTime;

            public BanState(TimeProvider timeProvider)
            {
                _timeProvider = timeProvider;
            }

            private long CurrentTime => _timeProvider.GetTime();

            private long EndTime => _endTime.GetValueOrDefault();

            private bool IsTemporary => EndTime > 0;

            public long? TimeLeft
            {
                get
                {
                    if (!IsTemporary)
                    {
                        return null;
                    }
                    // Clamps to 0 once the ban has expired. For example, with end 1000: at 400 the
                    // result is 600, and at 1200 it is 0.
                    return EndTime > CurrentTime ? EndTime - CurrentTime : 0;
                }
            }

            public bool IsActive
            {
                get
                {
                    if (!_endTime.HasValue)
                    {
                        return false;
                    }
                    // Permanent bans are always active; temporary ones stay active while the
                    // current time is before the end time.
                    return !IsTemporary || CurrentTime < EndTime;
                }
            }

            public void Enable(long? endTime = null)
            {
                // A null end time is stored as 0, which makes the ban permanent.
                _endTime = endTime.GetValueOrDefault();
            }
        }
    }
}
