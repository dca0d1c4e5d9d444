/*
 * Presents a player in competition rankings: the score text is the player's event score, the given
 * icon becomes the score icon, and the data and place go to the base.
 */
using Rambo.Social;
using lanvetor.rambo.gameData;

namespace Assets.Scripts.Rambo.Social
{
    public class CompetitionPlayerGameData : TopPlayerGameData
    {
        public override string ScoreText
        {
            get { return PlayerData.EventScore.ToString(); }
        }

        public CompetitionPlayerGameData(global::Rambo.Social.PlayerGameData data, string icon, int place) : base(data, place)
        {
            ScoreIcon = icon;
        }
    }
}
