/*
 * Declares the statistics event kinds plus two small service contracts. One is a payment listener
 * that is set up with Init and can be reset. The other is a handler for offer events about chests,
 * heroes, consumables and unavailable purchases.
 */
using Rambo.Services.ModelServices;
using Rambo.Statistic.Events;

using Elravan.Common;

using Statistic;


namespace Rambo.Statistic
{
    /// <summary>
    /// Members take implicit values counting up from 0 in declaration order, so SessionFirstInit is
    /// 0. Adding a member anywhere but the end shifts the number of every member after it, which
    /// matters wherever these values are stored or compared as ints.
    /// </summary>
    public enum StatisticsEventType
    {
        SessionFirstInit,
        SessionFirstStart,
        SessionInit,
        SessionStart,
        SessionEnd,
        SessionError,
        VideoOffersSpawn,
        VideoOfferWatchBegin,
        VideoOfferWatchCancel,
        VideoOfferWatchEnd,
        HeroUpgrade,
        UserLevelup,
        HeroSpent,
        BuildingPurchase,
        BuildingSpeedUp,
        BuildingAbort,
        BuildingUpgrade,
        UpgradeSpeedUp,
        UpgradeAbort,
        GlobalMapOpened,
        BattleStart,
        BattleWon,
        BattleLose,
        HeroMineExposed,
        TutorialStageStart,
        TutorialStageDone,
        ExplicitShared,
        FacebookMerge,
        TaskCompleted,
        TaskSkipped,
        ChestGained,
        TaskQuestCompleted,
        TaskStarted,
        ClanDonateLevelReached,
        ClanCreated,
        ClanJoin,
        ClanLeft,
        ChatBan,
        // misc //
        OpenWindow,
        ButtonClick,
        GetDeepLinkCampaign,
        // inbox //
        ClaimInboxMessageRewards,
        AdjustAttributionFB,
        // resource //
        EmeraldGain,
        // npc chain
        NpcChainSpawn,
        NpcChainStarted,
        NpcChainFinished,
        // offers observer
        OfferGenerated,
        // registration
        UserRegistered,
        GameReload,
        // informant
        InformantMission,
        // proxy
        ProxyChannel,
        // support
        TapSupportButton,
        SendSupportRequest,
        // the other events' kinds
        AchievementUnlocked,
        AppsFlyerAttributionFB,
        ChatComplaint,
        ChatHide,
        ChatMessaging,
        ClanLeaderChange,
        ClanLocationView,
        ClanWarSearchAbort,
        ClanWarSearchStart,
        ExplicitShown,
        GlobalMapBaseSpawn,
        GlobalMapCellLost,
        GlobalMapCellOccupied,
        HeroKilled,
        HeroPartReveal,
        HeroReveal,
        HeroStatus,
        LeagueRewardGained,
        LoadingProgress,
        LocationChange,
        MapItemRemoved,
        MedalReveal,
        NameChanged,
        OpponentChanged,
        PurchaseBucksExit,
        PurchaseBucksShown,
        PurchaseDone,
        Rate,
        RequestTaken,
        SectorOpen,
        TutorialClanFinished,
        TutorialClanStarted,
        UiLocked,
        /// <summary>
        /// The trailing comma after the last member is allowed and lets new members be appended
        /// without touching this line.
        /// </summary>
        VideoOfferAvailible,
    }

    public interface IPaymentListener : IModelService, IResettable
    {
        void Init();
    }

    /// <summary>
    /// Unlike IPaymentListener, this contract extends no other interface.
    /// </summary>
    public interface IOfferEventHandler
    {
        /// <summary>
        /// Chest offers pass a chest id and a count, and hero offers pass only an int hero id; the
        /// consumable and unavailable cases carry no data.
        /// </summary>
        void OnOfferChestsAdded(string chestId, int count);
        void OnOfferHeroAdded(int heroId);
        void OnOfferConsumablesAdded();
        void OnOfferPurchaseUnavailable();
        void StartQueue();
    }
}
