/*
 * An event with time data, restrictions, score, place, a result-calculated flag, a matchmaking
 * flag and opponent data. It also has calls to refresh opponents and to try calculating the
 * result.
 */
using System.Collections.Generic;
using Rambo.Social;
using lanvetor.rambo.defData;

namespace Rambo.Models {
    public interface IEventModel : IEventTimeProvider {
        string Id { get; }
        RestrictionsDef Restrictions { get; }
        bool IsRestricted { get; }
        int Score { get; }
        int Place { get; }
        bool IsResultCalculated { get; }
        bool IsMatchmaking { get; }
        IEnumerable<PlayerGameData> OpponentsData { get; }

        void RefreshOpponents();
        void TryCalculateResult();
    }
}
