/*
 * Shows the own-base candidate list by creating one OwnBaseCandidateView per bound candidate view
 * model under _selectorsParent, in list order.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/OwnBaseSelectionView")]
    public class OwnBaseSelectionView : GuiView<OwnBaseSelectionViewModel>
    {
        [SerializeField] private Transform _selectorsParent;
        private List<OwnBaseCandidateView> candidateViews = new List<OwnBaseCandidateView>();

        /// <summary>
        /// This property is only a binding target, and reading it throws. A null list is ignored
        /// and keeps the current views. Any other list, even an empty one, first closes every
        /// existing candidate view, so an empty list leaves nothing shown.
        /// </summary>
        private List<OwnBaseCandidateViewModel> CandidateViewModels
        {
            get { throw new NotSupportedException(); }
            set
            {
                if (value == null) return;
                foreach (var candidateView in candidateViews)
                {
                    candidateView.Close();
                }
                candidateViews.Clear();
                foreach (var candidateViewModel in value)
                {
                    var candidateView = GuiManager.ShowComponent<OwnBaseCandidateView>(_selectorsParent, candidateViewModel);
                    candidateViews.Add(candidateView);
                }
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => CandidateViewModels, vm => vm.CandidateViewModels);
        }
    }
}
