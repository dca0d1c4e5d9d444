/*
 * Creates the view for a mini game's main view model under a parent view. Sharing the parent's
 * container in the constructor lets Create get IGuiManager. Each call builds a fresh
 * ComponentCreator, in which DuelClubGameView is the only registered view type.
 */
using Rambo.Common;
using Rambo.Gui.Tabs;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.MiniGames
{
    public class MiniGameViewFactory : ContainerDependent
    {
        private readonly IView _parentView;

        public MiniGameViewFactory(IView parentView)
        {
            _parentView = parentView;
            parentView.ShareContainer(this);
        }

        private static void RegisterViews(ComponentCreator creator)
        {
            creator.RegisterView<DuelClub.DuelClubGameView>();
        }

        public IView Create(IMiniGameMainViewModel viewModel)
        {
            var creator = new ComponentCreator();
            RegisterViews(creator);
            var parentTransform = _parentView.Component.transform;
            var guiManager = Container.Use<IGuiManager>();
            return creator.Create(parentTransform, guiManager, viewModel);
        }
    }
}
