/*
 * Creates and initializes the main view model for a mini game id. It first checks that the shared
 * game data holds a mini game with that id. It then picks the view model type from which part of
 * the data is filled in and creates it as a child of the parent view model. Only after that does
 * it call Initialize with the id.
 */
using System;
using Elravan.Common;
using Rambo.Common;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.MiniGames
{
    public class MiniGameViewModelFactory : ContainerDependent
    {
        private readonly IViewModel _parentViewModel;

        public MiniGameViewModelFactory(IViewModel parentViewModel)
        {
            _parentViewModel = parentViewModel;
            parentViewModel.ShareContainer(this);
        }

        /// <summary>
        /// Only Duel Club data is recognised; data without a duelClub part throws an
        /// ArgumentException.
        /// </summary>
        private static Type DefineViewModelType(MiniGameData gameData)
        {
            if (gameData.duelClub != null) return typeof(DuelClubGameViewModel);
            throw new ArgumentException("Can't define ViewModel type!");
        }

        private IMiniGameMainViewModel Create(MiniGameData gameData)
        {
            var viewModelType = DefineViewModelType(gameData);
            // The type is chosen at runtime, so the cast is checked, and a type that does not
            // implement IMiniGameMainViewModel raises an exception.
            var viewModel = _parentViewModel.CreateChildViewModel(viewModelType) as IMiniGameMainViewModel;
            if (viewModel == null)
            {
                var message = string.Format("Invalid mini game ViewModel type! {0} must implements {1}!",
                    viewModelType.Name,
                    typeof(IMiniGameMainViewModel).Name);
                throw new Exception(message);
            }
            return viewModel;
        }

        public IMiniGameMainViewModel Create(string gameId)
        {
            var miniGamesData = Container.Use<ISharedLogic>().Data.self.miniGames;
            if (miniGamesData == null)
            {
                throw new InvalidOperationException("MiniGames data not exist!");
            }
            if (!miniGamesData.ContainsKey(gameId))
            {
                var message = string.Format("MiniGameData with id {0} not exist!", gameId); 
                throw new InvalidOperationException(message);
            }

            var viewModel = Create(miniGamesData[gameId]);
            viewModel.Initialize(gameId);
            return viewModel;
        }
    }
}
