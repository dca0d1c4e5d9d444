/*
 * Hosts the stage view that matches the view model's current content. Each new content value
 * closes the previous stage view and builds a new one through a component creator. The creator can
 * only build the four stage view types registered in OnContainerSet.
 */
using System;
using System.Linq.Expressions;
using Elravan.Common;
using Rambo.Gui.Tabs;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/GameView")]
    public class DuelClubGameView : GuiView<DuelClubGameViewModel>
    {
        private IView _contentView;

        private readonly ComponentCreator _contentCreator = new ComponentCreator();

        private IViewModel Content
        {
            get { throw new NotSupportedException(); }
            set
            {
                // The old view is closed even when the new value is null, so a null content leaves
                // the host empty.
                DestroyContent();
                
                if (value == null)
                    return;

                _contentView = CreateStage(value);
            }
        }

        private IView CreateStage(IViewModel stageViewModel)
        {
            return _contentCreator.Create(transform, GuiManager, stageViewModel);
        }

        private void DestroyContent()
        {
            // This guard lets the first assignment pass, when no view exists yet.
            if (_contentView == null)
                return;
            
            _contentView.Close();
            _contentView = null;
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => Content,vm=>vm.Content);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            
            _contentCreator.RegisterView<GameOverView>();
            _contentCreator.RegisterView<OwnBaseSelectionView>();
            _contentCreator.RegisterView<ModificationBaseStageView>();
            _contentCreator.RegisterView<CompetitionStageView>();
        }
    }
}
