using Rambo.Social;

namespace Assets.Scripts.Rambo.Social
{
    /// <summary>
    /// A row of a players top: the player, its place, and the score shown beside it (the rating by
    /// default).
    /// </summary>
    public class TopPlayerGameData
    {
        public TopPlayerGameData(PlayerGameData data, int place)
        {
            PlayerData = data;
            Place = place;
        }

        public PlayerGameData PlayerData { get; private set; }

        public int Place { get; private set; }

        public virtual string ScoreText
        {
            get { return PlayerData.Rating.ToString(); }
        }

        /// <summary>
        /// The icon beside the score; null keeps the frame's own.
        /// </summary>
        public string ScoreIcon { get; protected set; }
    }
}
