using Elravan.Common;
using Rambo.SharedLogic;
using Rambo.Social;

namespace Rambo.Services.ModelServices
{
    /// <summary>
    /// Leaderboard of an event's opponents, by the points they scored in the event's current run.
    /// </summary>
    public class EventPlayersTop : PlayersTop<PlayerGameData>
    {
        private readonly string _eventId;

        public EventPlayersTop(IContainerDependent containerDependent, string eventId) : base(containerDependent)
        {
            _eventId = eventId;
        }

        private ISharedLogic Logic
        {
            get { return Container.Use<ISharedLogic>(); }
        }

        protected override string[] Opponents
        {
            get { return Logic.Queries.GetEventOpponents(_eventId) ?? new string[0]; }
        }

        protected override string Identifier
        {
            get { return _eventId; }
        }

        /// <summary>
        /// Each run of the event starts at another time, so a new run gets a new top.
        /// </summary>
        protected override string State
        {
            get { return Logic.Queries.GetEventStartTime(_eventId).ToString(); }
        }

        /// <summary>
        /// The event's own timeout when its defs give one.
        /// </summary>
        protected override int RequestTimeout
        {
            get { return Container.Use<IDataCenter>().EventsModel[_eventId].OpponentsRequestTimeout ?? base.RequestTimeout; }
        }

        protected override PlayersDataLoader<PlayerGameData> CreatePlayersDataLoader(string[] players)
        {
            return new PlayersInfoLoader(players);
        }

        protected override bool TryCreateOurPlayerData(out PlayerGameData ourData)
        {
            ourData = new PlayerGameData();
            return true;
        }

        protected override void InitializePlayerData(PlayerGameData data)
        {
            data.SetEventParameters(_eventId, Logic.Queries.GetEventStartTime(_eventId));
        }

        protected override int GetScore(PlayerGameData data)
        {
            return data.EventScore;
        }
    }
}
