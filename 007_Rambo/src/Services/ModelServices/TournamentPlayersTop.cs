/*
 * Ranks tournament opponents for a leaderboard, reading the current tournament from the data
 * center each time it is needed. The score used depends on the tournament kind: rating in a rating
 * tournament and tournament score otherwise. That same flag, as text, serves as the identifier.
 */
using Elravan.Common;
using Rambo.Models;
using Rambo.Social;

namespace Rambo.Services.ModelServices
{
  public class TournamentPlayersTop : PlayersTop<PlayerGameData>
  {
    public TournamentPlayersTop(IContainerDependent containerDependent) : base(containerDependent)
    {
    }

    private TournamentModel Tournament
    {
      get {
        return Container.Use<IDataCenter>().Tournament;
      }
    }

    protected override string[] Opponents
    {
      get
      {
        return Tournament.Opponents;
      }
    }

    protected override string Identifier
    {
      get
      {
        return Tournament.IsRatingTournament.ToString();
      }
    }

    protected override PlayersDataLoader<PlayerGameData> CreatePlayersDataLoader(string[] players)
    {
      return new PlayersInfoLoader(players);
    }

    protected override bool TryCreateOurPlayerData(out PlayerGameData ourData)
    {
      // Always succeeds, with an empty data object.
      ourData = new PlayerGameData();
      return true;
    }

    protected override int GetScore(PlayerGameData data)
    {
      return Tournament.IsRatingTournament ? data.Rating : data.TournamentScore;
    }
  }
}
