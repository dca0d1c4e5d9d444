using System;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    /// <summary>
    /// The tab of a chat channel: the channel's icon and a badge with its unread count, hidden at
    /// zero.
    /// </summary>
    [Resource("Gui/Chat/ChatTabView")]
    public class ChatTabView : Tab<ChatTabViewModel>
    {
        [SerializeField] private Image _icon;
        [SerializeField] private SpritesMap _spritesMap;
        [SerializeField] private GameObject _badge;
        [SerializeField] private Text _badgeText;

        public override bool IsReselectable
        {
            get { return false; }
        }

        private string SpriteName
        {
            // Write-only: the binding sets it.
            get { throw new NotSupportedException(); }
            set { _icon.sprite = _spritesMap.GetSprite(value); }
        }

        private int NewMessagesCount
        {
            get { throw new NotSupportedException(); }
            set
            {
                _badge.SetActive(value > 0);
                _badgeText.text = value.ToString();
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => SpriteName, vm => vm.SpriteName);
            Bind(() => NewMessagesCount, vm => vm.NewMessagesCount);
        }
    }
}
