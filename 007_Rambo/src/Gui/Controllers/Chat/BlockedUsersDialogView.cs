/*
 * List dialog of blocked chat users. The GUI manager shows each carousel row as a
 * ChatBlockedUserView under the given parent.
 */
using Rambo.Chat;
using UnityEngine;

namespace Rambo.Gui.Controllers.Chat
{
    [Resource("Gui/Chat/BlockedUsersDialogView")]
    public class BlockedUsersDialogView : ListDialogView<ChatUser, BlockedUsersDialogViewModel>
    {
        protected override ICarouselItem<ChatUser> CreateItem(RectTransform parent)
        {
            return GuiManager.ShowComponent<ChatBlockedUserView>(parent);
        }
    }
}
