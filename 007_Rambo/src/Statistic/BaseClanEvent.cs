using lanvetor.rambo.clanData;

namespace Rambo.Statistic
{
    /// <summary>
    /// Events about one clan. FillClanData sets the clan's id again from the clan given, so an
    /// event about a clan the player has just left still names that clan.
    /// </summary>
    public abstract class BaseClanEvent : TrackEventRequest
    {
        public string ClanName { get; set; }
        public int ClanRating { get; set; }
        public int MembersCount { get; set; }
        public int WarsCount { get; set; }
        public int WinsCount { get; set; }

        public void FillClanData(ClanData clan)
        {
            ClanId = clan.id;
            ClanName = clan.name;
            ClanRating = clan.rating;
            MembersCount = clan.members.Count;
            WarsCount = clan.warsTotal;
            WinsCount = clan.warsWon;
        }
    }
}
