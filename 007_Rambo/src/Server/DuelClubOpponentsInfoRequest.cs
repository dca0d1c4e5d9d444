/*
 * Requests duel club data for the given opponent ids using the game's duel club filter schema,
 * wrapping each user's payload in DuelClubMapData.
 */
using lanvetor.rambo.gameData;
using evtedor.server.publicDataFilter;

namespace Rambo.Server
{
	public class DuelClubOpponentsInfoRequest : FilteredPublicDataRequest<DuelClubMapData>
	{
		public DuelClubOpponentsInfoRequest(string[] opponents, string gameId) :
				base(opponents, FilterSchema.DuelClub(gameId))
		{
		}

		protected override DuelClubMapData ParseUserData(object haxeObject)
		{
			return new DuelClubMapData(haxeObject);
		}
	}
}
