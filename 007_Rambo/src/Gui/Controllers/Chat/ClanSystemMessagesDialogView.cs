/*
 * List dialog of clan system messages; each list item CreateItem returns is a chat message view
 * shown under the given parent.
 */
using Rambo.Chat;
using UnityEngine;

namespace Rambo.Gui.Controllers.Chat
{
    [Resource("Gui/Chat/ClanSystemMessagesDialogView")]
    public class ClanSystemMessagesDialogView : ListDialogView<ChatMessage, ClanSystemMessagesDialogViewModel>
    {
        protected override ICarouselItem<ChatMessage> CreateItem(RectTransform parent)
        {
            return GuiManager.ShowComponent<ChatMessageView>(parent);
        }
    }
}
