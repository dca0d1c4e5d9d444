/*
 * Registers the game's services by pairing each interface with the concrete class the container
 * should supply for it. Registrations fall into groups: core game and GUI services, ad and
 * offerwall providers, error handling, payments and reloading, then platform-bound services. Ad
 * providers, including test offerwall and video ad managers, are all registered together, so
 * choosing between them is left to the code that resolves them. The platform-specific entries near
 * the end are fixed to Android implementations, with no condition on the running platform.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Native.DeviceInfo;
using Elravan.Payments;
using Elravan.Payments.Android;
using Rambo;
using Rambo.Ads;
using Rambo.Ads.Fyber;
using Rambo.Ads.IronSource;
using Rambo.Ads.TapResearch;
using Rambo.Ads.Test;
using Rambo.Gui;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Models.ErrorHandlers;
using Rambo.Scenarios;
using Rambo.Server;
using Rambo.Services;
using Rambo.Services.DialogRecovery;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.PendingManager;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Statistic;
using Rambo.Statistic.FacebookAdCampaigns;
using Rambo.Tutorial;
using Rambo.Views.Common;


public static class InitContainer
{
    /// <summary>
    /// Extension method on IServiceContainer, so startup code calls it as container.Init(). It only
    /// adds registrations and returns nothing.
    /// </summary>
    public static void Init(this IServiceContainer container)
    {
        // Core services for pause handling, shared logic, ticking and GUI management, followed by
        // game-domain services for maps, chests, players, view creation, events, scenarios,
        // rewards and dialogs.
        container.RegisterType<IApplicationPauseProvider, ApplicationPauseProvider>();
        container.RegisterType<ISharedLogic, NativeSharedLogic>();
        container.RegisterType<ITickingService, TickingService>();
        container.RegisterType<IGuiManager, GuiManager>();


        container.RegisterType<ITransitionService, TransitionService>();
        container.RegisterType<IBuyToolService, BuyToolService>();
        container.RegisterType<IDataCenter, DataCenter>();
        container.RegisterType<IMapView, MapView>();
        container.RegisterType<IInformersWatcher, InformersWatcher>();
        container.RegisterType<IOpenChestSequence, OpenChestQueue>();
        container.RegisterType<IPlayerInfoManager, PlayerInfoManager>();
        container.RegisterType<IPlayersTopService, PlayersTopService>();
        container.RegisterType<IViewModelFactory, ViewModelFactory>();
        container.RegisterType<IViewFactory, ViewFactory>();
        container.RegisterType<IEventDispatcher, EventDispatcher>();
        container.RegisterType<IScenarioService, ScenarioService>();
        container.RegisterType<IRewardsService, RewardsService>();
        container.RegisterType<IPendingManager, PendingManager>();
        container.RegisterType<IDialogRecoveryService, DialogRecoveryService>();
        container.RegisterType<IClanInvitingService, ClanInvitingService>();
        container.RegisterType<ISubscriptionPromotionService, SubscriptionPromotionService>();

        // Ad and offerwall services for each provider namespace in use. The test managers sit
        // alongside the real ones.
        container.RegisterType<IAdsManager, AdsManager>();
        container.RegisterType<IIronSourceVideoAdService, IronSourceVideoAdService>();
        container.RegisterType<IIronSourceOfferwallService, IronSourceOfferwallService>();
        container.RegisterType<IFyberOfferwallManager, FyberOfferwallManager>();
        container.RegisterType<ITRManager, TRManager>();
        container.RegisterType<ITestOfferwallManager, TestOfferwallManager>();
        container.RegisterType<ITestVideoAdManager, TestVideoAdManager>();
        // Separate handlers for errors from single server commands and from batches of them.
        container.RegisterType<IServerCommandErrorHandlingService, ServerCommandErrorHandlingService>();
        container.RegisterType<IBatchErrorHandlingService, BatchErrorHandlingService>();
        container.RegisterType<IPaymentListener, PaymentListener>();
        container.RegisterType<IReloader, Reloader>();
        container.RegisterType<ITapProvider, TapProvider>();
        container.RegisterType<IIdleReLoader, IdleReLoader>();
        container.RegisterType<ITroopBufferProvider, TroopBufferProvider>();
        container.RegisterType<IFacebookAdCampaignsManager, FacebookAdCampaignsManager>();
        
        // Platform interfaces for ad provider checks, payments and device info are bound to their
        // Android classes here. A different platform would need these three lines changed.
        container.RegisterType<IAdsProviderChecker, AndroidAdsProviderChecker>();
        container.RegisterType<IPaymentManager, AndroidPaymentManager>();
        container.RegisterType<IDeviceInfoProvider, AndroidDeviceInfoProvider>();
        container.RegisterType<IAuthManager, AuthManager>();
    }
}
