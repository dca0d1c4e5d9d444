/*
 * Provides the competition stage title and participant list. Once the container is set, it
 * subscribes to MiniGameOpponentsRefreshed to tell the view when the participants change.
 */
using Elravan.Common;
using System.Collections.Generic;
using System.Linq;
using Rambo.Models;
using Rambo.Social;
using Elravan.Locale;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class CompetitionStageViewModel : DuelClubViewModel, IMiniGameContentViewModel
    {
        #region Constructor

        public CompetitionStageViewModel(IViewModelFactory factory)
            : base(factory)
        { }

        #endregion

        #region Own properties

        public LocalizedString Title { get { return "duel_club_competition_title".Localize(); } }

        /// <summary>
        /// Built anew on each read: a copy of the opponents with the player's own data inserted
        /// first, so opponents A and B give self, A, B.
        /// </summary>
        public IList<DuelClubPlayerGameData> Participants { get { var participants = Model.OpponentsData.ToList();
                                                                  participants.Insert(0, Model.SelfParticipantData);
                                                                  return participants; } }
       
        #endregion
        
        #region Private members

        void OnMiniGameOpponentsRefreshed(MiniGameOpponentsRefreshed parameters)
        {
            // Only raises the change notification; the list is rebuilt when the binding reads it.
            PropertyChanged(() => Participants);
        }

        #endregion

        #region ViewModelBase methods

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Subscribe<MiniGameOpponentsRefreshed>(OnMiniGameOpponentsRefreshed);
        }
        #endregion
    }
}
