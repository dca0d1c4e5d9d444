namespace Rambo
{
    /// <summary>
    /// Groups of game states the callers ask about: where the player is and what the screen shows.
    /// </summary>
    public static class GameStateTools
    {
        /// <summary>
        /// The home base, including its loading.
        /// </summary>
        public static bool IsOurLocation(this GameState state)
        {
            return state == GameState.Location || state == GameState.LocationLoading;
        }

        /// <summary>
        /// A location with map items of the player: the home base or the own mine.
        /// </summary>
        public static bool IsLocation(this GameState state)
        {
            return state == GameState.Location || state == GameState.OurMine;
        }

        public static bool IsOurMine(this GameState state)
        {
            return state == GameState.OurMine;
        }

        public static bool IsFight(this GameState state)
        {
            return state == GameState.Fight;
        }

        public static bool IsGlobalMap(this GameState state)
        {
            return state == GameState.GlobalMap;
        }

        public static bool IsClanGlobalMap(this GameState state)
        {
            return state == GameState.ClanGlobalMap;
        }

        public static bool IsNpcChainGlobalMap(this GameState state)
        {
            return state == GameState.NpcChainGlobalMap;
        }

        /// <summary>
        /// A foreign map shown for viewing: a cell, a report, a carrier or a clan war base.
        /// </summary>
        public static bool IsPreview(this GameState state)
        {
            return state == GameState.MapPreview
                || state == GameState.PeaceCarrierPreview
                || state == GameState.ClanWarCarrierPreview
                || state == GameState.ClanWarPlayerBasePreview;
        }

        /// <summary>
        /// A carrier (the clan's base), the own one or a previewed one.
        /// </summary>
        public static bool IsCarrier(this GameState state)
        {
            return state == GameState.OurCarrier
                || state == GameState.PeaceCarrierPreview
                || state == GameState.ClanWarCarrierPreview;
        }

        public static bool IsOurCarrier(this GameState state)
        {
            return state == GameState.OurCarrier;
        }

        /// <summary>
        /// A clan location: a carrier or a clan war player base.
        /// </summary>
        public static bool IsClan(this GameState state)
        {
            return IsCarrier(state) || state == GameState.ClanWarPlayerBasePreview;
        }

        /// <summary>
        /// Where the map items use the clan's skills rather than the player's defense skills.
        /// </summary>
        public static bool IsClanSkillLocation(this GameState state)
        {
            return IsCarrier(state);
        }

        public static bool IsLoading(this GameState state)
        {
            return state == GameState.None
                || state == GameState.LocationLoading
                || state == GameState.PreviewLoading
                || state == GameState.OurMineLoading;
        }

        /// <summary>
        /// Pending messages wait while a battle or a loading runs.
        /// </summary>
        public static bool CanShowPendingMessages(this GameState state)
        {
            return !IsFight(state) && !IsLoading(state);
        }
    }
}
