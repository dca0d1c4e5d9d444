/*
 * Weight values for indicator types, all distinct from each other. Under IIndicatorViewComparer a
 * higher weight sorts earlier, so STARTER_PACK at 160 precedes INBOX_GIFT at 30.
 */
namespace Rambo.Gui.Controllers.Indicators
{
    public class WeightConstants
    {
        public const int STARTER_PACK = 160;
        public const int CLAN_WAR = 150;
        public const int GEM_SALE = 140;
        public const int GLOBAL_PACK = 130;
        public const int HEAD_HUNTING = 120;
        /// <summary>
        /// At 119 and 118, these two fall between HEAD_HUNTING and LOCAL_PACK.
        /// </summary>
        public const int COMPETITION = 119;
        public const int PIGGY_BANK = 118;
        public const int LOCAL_PACK = 110;
        public const int RERANDOM_SALE = 100;
        public const int NPC_CHAIN = 90;
        public const int RESOURCE_SALE = 80;
        public const int BUILDING_SALE = 70;
        public const int INFORMERS = 60;
        public const int TRAINING_SALE = 50;
        public const int CRAFT_SALE = 40;
        public const int INBOX_GIFT = 30;
    }
}
