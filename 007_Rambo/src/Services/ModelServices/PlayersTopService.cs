/*
 * Hands out leaderboards: one tournament top created on first request, and one event top per event
 * id. Each is reused on later calls, so its cache and request timing carry over. The service
 * passes itself in as the container source.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Models;
using Rambo.SharedLogic;

namespace Rambo.Services.ModelServices
{
    public class PlayersTopService : ServiceBase, IPlayersTopService
    {
        private TournamentPlayersTop _tournamentTop;
        private readonly IDictionary<string, EventPlayersTop> _eventsTop = new Dictionary<string, EventPlayersTop>();

        /// <summary>
        /// An event id gets its own top on its first request. Entries are never removed, so each id
        /// keeps its instance for the life of the service.
        /// </summary>
        public EventPlayersTop GetEventTop(string eventId)
        {
            if (!_eventsTop.ContainsKey(eventId))
                _eventsTop[eventId] = new EventPlayersTop(this, eventId);

            return _eventsTop[eventId];
        }

        public TournamentPlayersTop GetTournamentTop()
        {
            return _tournamentTop ?? (_tournamentTop = new TournamentPlayersTop(this));
        }
    }
}
