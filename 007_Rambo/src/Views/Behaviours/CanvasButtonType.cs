/*
 * Lists canvas button kinds, such as info, upgrade, speed-up, collect and discount buttons. Values
 * are implicit from 0, so Info is 0 and is the default.
 */
namespace Rambo.Views.Behaviours
{
    public enum CanvasButtonType
    {
        Info,
        Upgrade,
        CollectBucks,
        BuyUnits,
        Abort,
        SpeedUp,
        Accept,
        Cancel,
        StartBattle,
        PreviewBase,
        GoHome,
        ChangeEnemy,
        CollectWood,
        CollectIron,
        CollectStone,
        Clear,
        Research,
        Repair,
        BoostHero,
        ChangeHero,
        BlackMarket,
        Clan,
        /// <summary>
        /// SpeedUpByTime and SpeedUpByTimeFree each come as three separately numbered members, not
        /// as one member with a count.
        /// </summary>
        SpeedUpByTime1,
        SpeedUpByTime2,
        SpeedUpByTime3,
        CollectProduct,
        Craft,
        SpeedUpByTimeFree1,
        SpeedUpByTimeFree2,
        SpeedUpByTimeFree3,
        AmmoFactorySpeedUp,
        MapLayouts,
        UpgradeDiscount,
        GuerillaMarket,
        RemoveTemporaryItem,
        ResearchDiscount,
        BoostHeroDiscount,
        RareHero,
        WheelLottery,
        Reset,
        SpeedUpAd,
        SpeedUpDiscount,
        CraftDiscount,
        TroopsManager,
        CraftSpecialDiscount,
        SpeedUpSpecialDiscount
    }
}
