/*
 * Gives player top lists for an event by id and for the tournament.
 */
using Elravan.Common;
namespace Rambo.Services.ModelServices {
    public interface IPlayersTopService : IModelService {
        EventPlayersTop GetEventTop(string eventId);
        TournamentPlayersTop GetTournamentTop();
    }
}
