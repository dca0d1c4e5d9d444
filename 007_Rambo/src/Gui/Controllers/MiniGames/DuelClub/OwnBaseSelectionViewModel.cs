/*
 * Builds the own-base selection screen's candidate list from the Duel Club model. The list is
 * rebuilt whenever a DuelClubOwnCandidatesChanged event for this game arrives. Initialization
 * fills it once, and the event subscription is added when the container is set. Each rebuild
 * creates fresh candidate view models and replaces the bound list as a whole.
 */
using System.Collections.Generic;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class OwnBaseSelectionViewModel : DuelClubViewModel, IMiniGameContentViewModel
    {
        public OwnBaseSelectionViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public Elravan.Locale.LocalizedString Title { get { return Elravan.Locale.LocalizedStringExtensions.Localize("duel_club_base_selection_title"); } }

        public List<OwnBaseCandidateViewModel> CandidateViewModels { get; private set; }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            RefreshCandidates();
        }

        private void RefreshCandidates()
        {
            var candidateModels = PopulateCandidateModels();
            ChangeProperty(() => CandidateViewModels, candidateModels);
        }

        private void OnOwnCandidatesChanged(DuelClubOwnCandidatesChanged parameters)
        {
            RefreshCandidates();
        }

        /// <summary>
        /// Creates one view model per model candidate, keyed by its array position, then orders
        /// them by candidate level, lowest first. For example, levels [3, 1, 2] at indices 0, 1, 2
        /// give the order 1, 2, 0. List.Sort is not stable, so candidates with equal levels may
        /// come out in any order. A null candidate array yields an empty list.
        /// </summary>
        private List<OwnBaseCandidateViewModel> PopulateCandidateModels()
        {
            var candidateModels = new List<OwnBaseCandidateViewModel>();
            var ownCandidates = Model.OwnBaseCandidates;
            if(ownCandidates == null) return candidateModels;
            for (int i = 0; i < ownCandidates.Length; i++)
            {
                var model = CreateMiniGameViewModel<OwnBaseCandidateViewModel>();
                model.SetCandidateIndex(i);
                candidateModels.Add(model);
            }
            candidateModels.Sort((a, b) =>
            {
                int levelA = Model.GetOwnBaseCandidate(a.CandidateIndex).level;
                int levelB = Model.GetOwnBaseCandidate(b.CandidateIndex).level;
                return levelA.CompareTo(levelB);
            });
            return candidateModels;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Subscribe<DuelClubOwnCandidatesChanged>(OnOwnCandidatesChanged);
        }
    }
}
