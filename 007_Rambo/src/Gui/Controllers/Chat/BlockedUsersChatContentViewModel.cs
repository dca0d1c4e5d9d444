/*
 * Exposes the blocked users of the data center's chat to the view. The list is fetched anew on
 * each read, and Refresh only signals the binding to read it again.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Rambo.Chat;
using Rambo.Services.ModelServices;
using Elravan.SharedLogic;
using Rambo.SharedLogic;


// ReSharper disable once CheckNamespace

namespace Rambo.Gui.Controllers.Chat
{
  public class BlockedUsersChatContentViewModel : ViewModelBase
  {
    public BlockedUsersChatContentViewModel(IViewModelFactory factory)
      : base(factory)
    {
    }

    private ChatRoom Chat
    {
      get { return Use<IDataCenter>().Chat; }
    }

    public override bool CanRefreshBindings
    {
      get { return false; }
    }

    public List<ChatUser> BlockedUsers
    {
      get
      {
        return Chat.GetBlockedUsers();
      }
    }

    public void Refresh()
    {
      // Raising this change makes the bound view re-read BlockedUsers and rebuild its carousel.
      PropertyChanged(() => BlockedUsers);
    }
  }

}
