/*
 * Main view model of a duel club game. It maps the model's state to one content view model and
 * rebuilds that content whenever a stage-change or own-base-change event arrives. After each
 * rebuild it tells the nearest parent listener that the mini game changed. The title falls back to
 * the localized game name while there is no content.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using evtedor.modules.duelClub;
using Rambo.Models.Competition.DuelClub;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class DuelClubGameViewModel : DuelClubViewModel, IMiniGameMainViewModel
    {
        private static LocalizedString GameName => "duel_club_mini_game_name".Localize();
        public LocalizedString Title => Content != null ? Content.Title : GameName;
        public IMiniGameContentViewModel Content { get; private set; }

        public bool IsOver => Model.IsOver;

        public DuelClubGameViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private void OnStageChanged(MiniGameStageChanged parameters)
        {
            RefreshContent();
            OnMiniGameChanged();
        }
        
        private void OnOwnBaseChanged(DuelClubOwnBaseChanged parameters)
        {
            RefreshContent();
            OnMiniGameChanged();
        }

        private void OnMiniGameChanged()
        {
            // This is a null-conditional call: when no listener exists among the parents, the
            // notification is dropped.
            FindParent<IMiniGameMainViewModelListener>()?.OnMiniGameChanged();
        }

        private void RefreshContent()
        {
            // A new instance is created on every refresh, even when the state has not changed.
            ChangeProperty(()=>Content, CreateContentViewModel());
        }

        private IMiniGameContentViewModel CreateContentViewModel()
        {
            switch (Model.State)
            {
                case DuelClubState.GameOver: return CreateMiniGameViewModel<GameOverViewModel>();
                case DuelClubState.BaseSelection: return CreateMiniGameViewModel<OwnBaseSelectionViewModel>();
                case DuelClubState.BaseModification: return CreateMiniGameViewModel<ModificationBaseStageViewModel>();
                case DuelClubState.Competition: return CreateMiniGameViewModel<CompetitionStageViewModel>();
                // Any state outside the four handled ones throws.
                default: throw new ArgumentOutOfRangeException();
            }
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            
            // After this first build, content is rebuilt only in response to these two events.
            Subscribe<MiniGameStageChanged>(OnStageChanged);
            Subscribe<DuelClubOwnBaseChanged>(OnOwnBaseChanged);

            RefreshContent();
        }
    }
}
