/*
 * Plain data for one carousel card: the reward id, the fusion count or resource amount, the
 * ability card level, the lock flag and the localized reason shown when locked.
 */
namespace Rambo.Gui.Controllers.ChestInfo
{
    public class ChestItemData
    {
        public string DefId;
        public int FuseCount;
        public int HeroLevel;
        public bool IsLocked;
        public string ItemRestrictionMessage;

        public override string ToString()
        {
            return string.Format("DefId={0}, FuseCount={1}, HeroLevel={2}, IsLocked={3}, RestrictionMessage={4}", 
            DefId, FuseCount, HeroLevel, IsLocked, ItemRestrictionMessage);
        }
    }
}
