using Rambo.Chat;
using Rambo.Services.ModelServices.Events;
using UnityEngine;

namespace Rambo.Gui.Controllers.Chat
{
    /// <summary>
    /// The chat window of item rows: the active channel's messages, or for the users channel the
    /// blocked users. The tabs' clicks call OnTabClicked; a message to the active channel, a
    /// change of the blocked users or a member removed from the clan refreshes it.
    /// </summary>
    [Resource("Gui/Chat/ChatWindow")]
    public class ChatWindow : GuiController, IEventSubscriber
    {
        [SerializeField] private Transform _content;
        [SerializeField] private ChatWindowMessage _messagePrefab;
        [SerializeField] private ChatWindowUser _userPrefab;

        private bool _subscribed;

        public ChatChannel ActiveChannel { get; private set; }

        private ChatRoom Chat
        {
            get { return _dataCenter.Chat; }
        }

        /// <summary>
        /// Opens on the chat's current channel.
        /// </summary>
        public void Init()
        {
            if (!_subscribed)
            {
                Chat.OnMessageRecieved += OnMessageReceived;
                Chat.OnBlockedUsersChanged += UpdateTab;
                _subscribed = true;
            }

            SelectChannel(Chat.CurrentChannel);
        }

        public void OnTabClicked(ChatTab tab)
        {
            SelectChannel(tab.Channel);
        }

        private void SelectChannel(ChatChannel channel)
        {
            ActiveChannel = channel;
            if (channel != ChatChannel.User)
                Chat.CurrentChannel = channel;
            UpdateTab();
        }

        /// <summary>
        /// Builds the rows of the active channel anew.
        /// </summary>
        public void UpdateTab()
        {
            _content.RemoveAllChildren(go => go != _messagePrefab.gameObject && go != _userPrefab.gameObject);

            if (ActiveChannel == ChatChannel.User)
            {
                foreach (var user in Chat.GetBlockedUsers())
                {
                    var row = _userPrefab.gameObject.InstantiateInParent<ChatWindowUser>(_content, false);
                    row.Init(this, user, _logic, _dataCenter, _guiManager);
                }
                return;
            }

            foreach (var message in Chat.GetFilteredMessages(ActiveChannel))
            {
                var row = _messagePrefab.gameObject.InstantiateInParent<ChatWindowMessage>(_content, false);
                row.Init(this, message, _logic, _dataCenter, _guiManager);
            }

            Chat.SetChannelViewed(ActiveChannel);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            this.Use<IEventDispatcher>().Subscribe<ClanMemberRemovalCompleted>(this, OnClanMemberRemovalCompleted);
        }

        private void OnClanMemberRemovalCompleted(ClanMemberRemovalCompleted parameters)
        {
            UpdateTab();
        }

        private void OnMessageReceived(ChatChannel channel, ChatMessage message)
        {
            if (channel == ActiveChannel)
                UpdateTab();
        }

        protected override void OnDispose()
        {
            this.Use<IEventDispatcher>().Release(this);
            if (_subscribed)
            {
                Chat.OnMessageRecieved -= OnMessageReceived;
                Chat.OnBlockedUsersChanged -= UpdateTab;
                _subscribed = false;
            }
            base.OnDispose();
        }
    }
}
