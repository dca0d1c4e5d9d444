/*
 * Base class for the duel club view models. It looks up the game model by id in the data center's
 * duel club collection and yields null when that id is absent.
 */
using Elravan.Common;
using evtedor.modules.duelClub;
using Rambo.Models.Competition.DuelClub;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class DuelClubViewModel : MiniGameViewModel<DuelClubGameModel>
    {
        protected DuelClubViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected override DuelClubGameModel GetModel(string gameId)
        {
            var duelClubGamesModel = DataCenter.DuelClubGamesModel;
            return duelClubGamesModel.Contains(gameId) ? duelClubGamesModel[gameId] : null;
        }
    }
}
