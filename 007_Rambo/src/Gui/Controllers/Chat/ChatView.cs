/*
 * Displays one chat channel through bindings to its view model: each bound property is write-only
 * and turns a model value into view changes. Message views and the messages they show sit in two
 * lists kept in the same order, so index i of one matches index i of the other. A full list
 * replaces every view, while a single new last message first drops shown messages the model no
 * longer holds from the top. Writing is allowed only when the chat is both authorised and not
 * locked, and Start enters the channel once the listeners are in place.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Chat;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    /// <summary>
    /// One channel's chat: its messages, the field to write in and the send button, the note shown
    /// while the chat is not connected, and the buttons to the mentions above and below. Opening
    /// it enters the channel.
    /// </summary>
    [Resource("Gui/Chat/ChatView")]
    public class ChatView : GuiView<ChatViewModel>
    {
        [SerializeField] private Transform _messagesContainer;
        [SerializeField] private InputField _input;
        [SerializeField] private Button _sendButton;
        [SerializeField] private GameObject _notAuthorizedObject;
        [SerializeField] private Text _alertText;
        [SerializeField] private GameObject _mentionAboveButton;
        [SerializeField] private GameObject _mentionBelowButton;

        /// <summary>
        /// Same length and order as _messageViews; AddMessage and the trimming loop always change
        /// both together.
        /// </summary>
        private readonly List<ChatMessage> _shownMessages = new List<ChatMessage>();
        private readonly List<ChatMessageView> _messageViews = new List<ChatMessageView>();
        private bool _authorized;
        private bool _locked;

        private IList<ChatMessage> Messages
        {
            // Write-only: the binding sets it.
            get { throw new NotSupportedException(); }
            set
            {
                // The whole shown list is rebuilt from the new value, closing every old view
                // first.
                foreach (var view in _messageViews)
                    view.Close();
                _messageViews.Clear();
                _shownMessages.Clear();
                foreach (var message in value)
                    AddMessage(message);
            }
        }

        /// <summary>
        /// A new message comes in as the last one; the oldest may have gone from the list.
        /// </summary>
        private ChatMessage LastMessage
        {
            get { throw new NotSupportedException(); }
            set
            {
                // Ignores a null message and one already shown, so the same message never gets two
                // views.
                if (value == null || _shownMessages.Contains(value))
                    return;

                // Trims from the oldest shown message and stops at the first one the model still
                // holds. Example: shown A, B, C and model B, C, D with D incoming removes A, stops
                // at B, then adds D.
                while (_shownMessages.Count > 0 && !ViewModel.Messages.Contains(_shownMessages[0]))
                {
                    _messageViews[0].Close();
                    _messageViews.RemoveAt(0);
                    _shownMessages.RemoveAt(0);
                }

                AddMessage(value);
            }
        }

        private bool IsAuthorized
        {
            get { throw new NotSupportedException(); }
            set
            {
                // The flag is stored because UpdateInput also needs the lock state.
                _authorized = value;
                _notAuthorizedObject.SetActive(!value);
                UpdateInput();
            }
        }

        private LocalizedString AlertMessage
        {
            get { throw new NotSupportedException(); }
            set { _alertText.text = value; }
        }

        private ChatMessage FirstUnreadMessage
        {
            get { throw new NotSupportedException(); }
            // The button only shows whether an unread mention exists; the message itself is not
            // kept.
            set { _mentionAboveButton.SetActive(value != null); }
        }

        private ChatMessage LastUnreadMessage
        {
            get { throw new NotSupportedException(); }
            set { _mentionBelowButton.SetActive(value != null); }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // Messages is bound before LastMessage, so the full list is in place when the last
            // message is compared with it.
            Bind(() => Messages, vm => vm.Messages);
            Bind(() => LastMessage, vm => vm.LastMessage);
            Bind(() => IsAuthorized, vm => vm.IsAuthorized);
            Bind(() => AlertMessage, vm => vm.AlertMessage);
            Bind(() => FirstUnreadMessage, vm => vm.FirstUnreadMessage);
            Bind(() => LastUnreadMessage, vm => vm.LastUnreadMessage);
        }

        protected override void Start()
        {
            base.Start();
            _sendButton.onClick.AddListener(OnSendClicked);
            _input.onValueChanged.AddListener(OnInputChanged);
            // Runs after the listeners and bindings are set, so what the channel sends on entry
            // reaches the view.
            ViewModel.EnterChannel();
        }

        /// <summary>
        /// A locked chat (the clan chat of a player with no clan) takes no messages.
        /// </summary>
        public void Lock(bool locked)
        {
            _locked = locked;
            UpdateInput();
        }

        /// <summary>
        /// Authorisation and lock each set only their own flag, and both setters end here so either
        /// change re-evaluates writing.
        /// </summary>
        private void UpdateInput()
        {
            var canWrite = _authorized && !_locked;
            _input.interactable = canWrite;
            _sendButton.interactable = canWrite;
        }

        private void AddMessage(ChatMessage message)
        {
            var view = GuiManager.ShowComponent<ChatMessageView>(_messagesContainer);
            view.Init(message);
            _messageViews.Add(view);
            _shownMessages.Add(message);
            // Every message added to the view, in a full rebuild or one by one, is reported to the
            // model as read.
            ViewModel.OnMessageRead(message);
        }

        private void OnInputChanged(string text)
        {
            var processed = ViewModel.ProcessMessage(text);
            // The field is rewritten only when the model changed the text, so unchanged input is
            // left as typed.
            if (processed != text)
                _input.text = processed;
        }

        private void OnSendClicked()
        {
            ViewModel.SendMessage(_input.text);
            // The field is emptied right after handing the text to the model, whatever the model
            // does with it.
            _input.text = string.Empty;
        }
    }
}
