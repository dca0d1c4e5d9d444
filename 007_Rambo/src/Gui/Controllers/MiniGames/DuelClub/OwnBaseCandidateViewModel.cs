
/*
 * View model for one entry of the own-base list; it remembers a candidate index and acts on the
 * Duel Club model through that index.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class OwnBaseCandidateViewModel : DuelClubViewModel
    {
        private int _index;

        public OwnBaseCandidateViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public int CandidateIndex
        {
            get
            {
                return _index;
            }
        }

        public BaseViewModel BaseViewModel { get; private set; }

        /// <summary>
        /// The old nested base view model is disposed and a new one is created with this game's id.
        /// That new one gets the def data for the candidate's mapId, and the change is then
        /// announced so the bound view rebuilds.
        /// </summary>
        public void SetCandidateIndex(int index)
        {
            _index = index;
            var ownCandidate = Model.GetOwnBaseCandidate(_index);
            if (BaseViewModel != null)
            {
                BaseViewModel.Dispose();
            }
            BaseViewModel = CreateMiniGameViewModel<BaseViewModel>();
            BaseViewModel.SetDefData(Model.GetBaseDefByMapId(ownCandidate.mapId));
            PropertyChanged(() => BaseViewModel);
        }

        public void SelectBase()
        {
            Model.SelectOwnBase(_index);
        }

        public void ScoutBase()
        {
            Model.ScoutCandidate(_index);
        }
    }
}
