/*
 * One row in the blocked-users list. The carousel hands it a ChatUser, which it passes to the view
 * model; the name and tooltip state then update through bindings. When the tooltip is created, it
 * is filled with action buttons: visit, only if the user can be visited, then unblock.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Gui.Data;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    [Resource("Gui/Chat/ChatBlockedUserView")]
    public class ChatBlockedUserView : GuiView<ChatBlockedUserViewModel>, ICarouselItem<ChatUser>
    {
        [SerializeField] private Text _name;
        [SerializeField] private ButtonHelpTooltip _tooltip;

        ChatUser ICarouselItem<ChatUser>.Data { get { return ViewModel.Data; } }
        RectTransform ICarouselItem<ChatUser>.Rect { get { return transform as RectTransform; } }

        /// <summary>
        /// Setting Data on the view model makes it raise UserName and IsTooltipEnabled, which
        /// refreshes the bound fields.
        /// </summary>
        void ICarouselItem<ChatUser>.Init(ChatUser data)
        {
            ViewModel.Data = data;
        }

        /// <summary>
        /// The row holds no extra state, so there is nothing to clear.
        /// </summary>
        void ICarouselItem<ChatUser>.Clear()
        {
        }

        private string UserName { get { return default(string); } set { _name.text = value; } }

        public bool IsTooltipEnabled { get { return default(bool); } set { _tooltip.enabled = value; } }

        private void OnUnblock()
        {
            ViewModel.UnblockUser();
        }

        /// <summary>
        /// The tooltip is closed first, and then the channel selector window is closed if it is
        /// open, so the visit preview is left in view.
        /// </summary>
        private void OnVisit()
        {
            ViewModel.VisitUser();
            _tooltip.Close();
            Use<IGuiManager>().TryGet<ChatChannelSelectorView>(window =>
            {
                window.Close();
            });
        }

        /// <summary>
        /// CanVisit is read each time the tooltip is created, so it reflects the user's current
        /// MapId. A user with an empty MapId gets only the unblock entry.
        /// </summary>
        private List<ButtonCallbackEntry> CreateTooltipEntries()
        {
            var result = new List<ButtonCallbackEntry>();

            if (ViewModel.CanVisit)
            {
                result.Add(new ButtonCallbackEntry("chat_button_visit".Localize(), OnVisit));
            }

            result.Add(new ButtonCallbackEntry("chat_button_unblock".Localize(), OnUnblock));

            return result;
        }

        /// <summary>
        /// The handler is attached on each call, and each created tooltip is filled with fresh
        /// entries.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            _tooltip.OnTooltipCreated += tooltip =>
            {
                var button = tooltip as HelpTooltipButton;
                button.Init(CreateTooltipEntries());
            };
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => UserName, vm => vm.UserName);
            Bind(() => IsTooltipEnabled, vm => vm.IsTooltipEnabled);
        }

        void ICarouselItem<ChatUser>.Close()
        {
            this.Close();
        }
    }
}
