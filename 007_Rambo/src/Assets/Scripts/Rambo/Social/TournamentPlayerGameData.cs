using Rambo.Social;

namespace Assets.Scripts.Rambo.Social
{
    /// <summary>
    /// Rows of a tournament that is not a rating tournament show the tournament score.
    /// </summary>
    public class TournamentPlayerGameData : TopPlayerGameData
    {
        public override string ScoreText
        {
            get { return PlayerData.TournamentScore.ToString(); }
        }

        public TournamentPlayerGameData(PlayerGameData data, int place) : base(data, place)
        {
        }
    }
}
