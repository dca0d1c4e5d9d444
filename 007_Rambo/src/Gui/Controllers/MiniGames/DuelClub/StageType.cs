namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// What an attack of a duel club game targets at each stage (the game model's Stage, the same
    /// numbers as DuelClubStage): while the base is being modified the player attacks their own
    /// map; in the competition, an opponent picked from the leaderboard.
    /// </summary>
    public static class StageType
    {
        public const int OwnMap = DuelClubStage.BaseModification;
        public const int Leaderboard = DuelClubStage.Competition;
    }
}
