/*
 * Shows the chat's blocked users in a carousel whose content is driven by a binding to the view
 * model's list. The carousel is built in OnCreate before the first refresh, because every refresh
 * pushes the list through the BlockedUsers setter, and that setter rebuilds the carousel.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Rambo.Chat;
using Rambo.Gui.Carousel;
using Rambo.Services.ModelServices;
using UnityEngine;
using Rambo.Services.ViewServices;
using Elravan.Utils;


using Elements = Rambo.Gui.Controllers.Elements;


// ReSharper disable once CheckNamespace

namespace Rambo.Gui.Controllers.Chat
{
  using Carousel = Rambo.Gui.Carousel.Carousel<Rambo.Chat.ChatUser>;

  public class BlockedUsersChatContentView : GuiView<BlockedUsersChatContentViewModel>
  {
    private Carousel _carousel;

    [SerializeField]
    private CarouselScroller _scrollRect;

    private List<ChatUser> BlockedUsers
    {
      get
      {
        return null;
      }

      set
      {
        // Each pushed list replaces all carousel items instead of being merged with them.
        _carousel.ClearItems();
				_carousel.Init(value);
      }
    }

    private void OnEnable()
    {
      // OnEnable can run before a view model is attached; in that case nothing is refreshed.
      if (!ContainsViewModel) return;

      ViewModel.Refresh();
    }

    protected override void PrepareBindings()
    {
      base.PrepareBindings();
      Bind(() => BlockedUsers, vm => vm.BlockedUsers);
    }

    protected override void OnDispose()
    {
      base.OnDispose();

      _carousel.Clear();
      _carousel = null;
    }

    public override void OnCreate()
    {
      base.OnCreate();

			var factory = new CarouselViewFactory<ChatUser, ChatBlockedUserView>(Use<IGuiManager>(), ViewModel);
			_carousel = new Carousel(_scrollRect, factory);

      ViewModel.Refresh();
    }

    public void Refresh()
    {
      ViewModel.Refresh();
    }
  }

}
