/*
 * Builds every startup task as a loading node and runs them as an RSG promise graph. Parallel
 * branches join with All/ThenAll, and ordered steps are linked with Then. CreateNodes gives each
 * node the one shared NodeProgressProvider and the token of one CancellationTokenSource. Many
 * nodes also take earlier nodes as constructor arguments so they can read those nodes' results,
 * which is why the chain in RunNodes must keep producers ahead of consumers. Success raises Done.
 * Rejection ends in OnExceptionPromise, which logs the failure and, for node failures, raises
 * Error. StopQueue cancels the shared token, and Uninit tears down what initialization created.
 */
using System;
using System.Collections.Generic;
using Elravan.Audio;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Common.Cancellation;
using Rambo.Common;
using Rambo.Configuration;
using Elravan.Log;
using Elravan.Native.DeviceInfo;
using Elravan.Network;
using Elravan.Resources;
using Elravan.Rambo.Resources;
using Elravan.Social;
using Rambo.Battle;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Rambo.Initialization.Tasks;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Utils;
using Rambo.Views;
using RSG;
using UnityEngine;
using Elravan.Utils;
using Rambo.Services.ModelServices.AppLinks;

namespace Rambo.Initialization
{
    public class Initializer : ContainerDependent
    {
        private AuthTaskAsync _authTaskAsync;
        private LoadDefinitionsTaskAsync _loadDefinitionsTaskAsync;
        private InitGlobalMapViewTaskAsync _initGlobalMapViewTaskAsync;
        private GetWorldTaskAsync _getWorldTaskAsync;
        private GetStatusTaskAsync _getStatusTaskAsync;
        private LoadManifestTaskAsync _loadManifestTaskAsync;
        private CreateScreenLoadingTaskAsync _screenLoadingTaskAsync;
        private InitSocialTaskAsync _initSocialTaskAsync;
        private InitPermissionsTaskAsync _initPermissionTaskAsync;
        private LoadBundlesTaskAsync _loadBundlesTaskAsync;
        private InitWorldTaskAsync _initWorldTaskAsync;
        private LoadAudioTaskAsync _loadAudioBaseTaskAsync;
        private LoadAudioTaskAsync _loadAudioCommonTaskAsync;
        private InitFacebookTaskAsync _initFacebookTaskAsync;
        private PersonalNotificationTaskAsync _personalNotificationTaskAsync;
        private LoadLocationViewTaskAsync _loadLocationViewTaskAsync;
        private LoadMapItemViewsTaskAsync _loadMapItemViewsTaskAsync;
        private SetupOffersTaskAsync _setupOffersTaskAsync;
        private FinishCurrentBattleTaskAsync _finishCurrentBattleTaskAsync;
        private InitMapEffectManagerTaskAsync _initMapEffectManagerTaskAsync;
        private PreInitTask _preInitTask;
        private InitPluginsTask _initPluginsTask;
        private InitViewTask _initViewTask;
        private PreinitDataCenterTask _preinitDataCenterTask;
        private InitDataCenterTask _initDataCenterTask;
        private InitDataCenterDataTask _initDataCenterDataTask;
        private InitAppleIDFATaskAsync _initAppleIDFATaskAsync;
        private InitSharedLogicTask _initSharedLogicTask;
        private InitPaymentsTask _initPaymentsTask;
        private InitFacebookAdCampaignManagerTask _initFacebookAdCampaignsTask;
        private InitClanInvitingServiceTask _initClanInvitingServiceTask;
        private InitClanHeadhuntingTask _initClanHeadhuntingTask;
        private InitializeSubscriptionPromotionServiceTask _initializeSubscriptionPromotionServiceTask;
        private InitPlayerInfoTask _initPlayerInfoTask;
        private InitApplinkServiceTask _appLinkServiceTask;
        private InitConfigTask _initConfigTask;
        private InitLocalesTask _initLocalesTask;
        private InitNetworkTask _initNetworkTask;
        private InitStatisticsTask _initStatisticsTask;
        private InitResourcesTask _initResourcesTask;
        private InitDefinitionsTask _initDefinitionsTask;
        private InitDebugChartsTask _initDebugTask;
        private InitCameraTask _initCameraTask;
        private TermsOfUseTask _termsOfUseTask;
        private InitAdvertisingIds _initAdvertisingIds;
        private InitDialogRecoveryTask _dialogRecoveryTask;
        private FinalizeInitTask _finalizeInitTask;
        private MagicTask _magicTask;

        private System.Diagnostics.Stopwatch _queStopwatch = new System.Diagnostics.Stopwatch();
        private NodeProgressProvider _progressProvider;
        private UpdateRegionTask _updateRegionTask;
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Links this object to the given service container. The Container used by the properties
        /// and CreateNodes comes from ContainerDependent.
        /// </summary>
        public Initializer(Elravan.Common.IServiceContainer container)
        {
            container.ShareContainer(this);
        }

        /// <summary>
        /// Raised from OnQueueComplete once dialog recovery and finalization have succeeded, but
        /// before _magicTask runs.
        /// </summary>
        public event Action Done;
        /// <summary>
        /// Raised only for LoadingNodeFailedException. Cancellations and other exception types are
        /// only logged.
        /// </summary>
        public event Action<LoadingNodeFailedException> Error;
        /// <summary>
        /// Carries the auth task's ProcessingQueue. It is raised right after shared logic is
        /// initialized, before the world is fetched.
        /// </summary>
        public event Action<ProcessingQueue> ProcessingQueueInited;

        /// <summary>
        /// These three properties resolve from the container on every access, so they reflect
        /// whatever is registered at the time of the call.
        /// </summary>
        public IGuiManager GuiManager
        {
            get { return Container.Use<IGuiManager>(); }
        }

        public ISharedLogic SharedLogic
        {
            get { return Container.Use<ISharedLogic>(); }
        }

        public IDeviceInfoProvider DeviceInfo
        {
            get { return Container.Use<IDeviceInfoProvider>(); }
        }

        /// <summary>
        /// Stays null until the app-link task in the chain has run, and Uninit checks for that.
        /// </summary>
        public IAppLinkService AppLinkService { get; private set; }
        /// <summary>
        /// Null before CreateNodes has run. Afterwards it forwards the world task's SessionId,
        /// which may still be unset until that task finishes.
        /// </summary>
        public string SessionId => _getWorldTaskAsync == null ? null : _getWorldTaskAsync.SessionId;

        /// <summary>
        /// The progress provider and the cancellation source must exist before CreateNodes, because
        /// SetupNode subscribes every node to the first and hands it the token of the second.
        /// </summary>
        public void Init(GameObject globalMap, FpsMeter fpsMeter)
        {
            Elravan.Log.Tracer.Log("Start initialization", TagType.Initialization);
            _progressProvider = new NodeProgressProvider();
            _cancellationTokenSource = new CancellationTokenSource();

            _queStopwatch.Reset();
            _queStopwatch.Start();
            CreateNodes(globalMap, fpsMeter);
            RunNodes();
        }

        /// <summary>
        /// Top level: social init runs alongside the main branch, and dialog recovery, finalization
        /// and the rest start only after both have resolved. Inside the main branch, config follows
        /// preinit. Then the loading screen runs in parallel with a long sequential chain, from
        /// locales through payments. That chain splits again so bundle loading runs alongside a
        /// second sequential chain that builds views, world and services. A rejection anywhere
        /// rejects the enclosing All and reaches the single Catch.
        /// </summary>
        private void RunNodes()
        {
            IPromise parallelPromise = RSG.Promise.All(
                _initSocialTaskAsync.Execute(),
                _preInitTask.Execute()
                    .Then(_initConfigTask)
                    .ThenAll(() => new IPromise[]
                    {
                        _screenLoadingTaskAsync.Execute(),
                        _initLocalesTask.Execute()
                            .Then(_initPluginsTask)
                            .Then(_initNetworkTask)
                            .Then(_initStatisticsTask)
                            .Then(_getStatusTaskAsync)
                            .Then(_authTaskAsync)
                            .Then(_initPermissionTaskAsync)
                            .Then(_loadManifestTaskAsync)
                            .Then(_initResourcesTask)
                            .Then(_initDebugTask)
                            .Then(_initSharedLogicTask)
                            .Then(OnInitSharedLogicTaskComplete)
                            .Then(_getWorldTaskAsync)
                            .Then(_loadDefinitionsTaskAsync)
                            .Then(_initDefinitionsTask)
                            .Then(_initDataCenterTask)
                            .Then(_initPaymentsTask)
                            .ThenAll(() => new IPromise[] {
                                _loadBundlesTaskAsync.Execute(),
                                _loadAudioCommonTaskAsync.Execute()
                                .Then(_initPlayerInfoTask)
                                .Then(_initGlobalMapViewTaskAsync)
                                .Then(_initViewTask)
                                .Then(_initCameraTask)
                                .Then(_initFacebookTaskAsync)
                                .Then(_loadAudioBaseTaskAsync)
                                .Then(_preinitDataCenterTask)
                                .Then(_initMapEffectManagerTaskAsync)
                                .Then(_initWorldTaskAsync)
                                .Then(_initDataCenterDataTask)
                                .Then(_initAppleIDFATaskAsync)
                                .Then(_initFacebookAdCampaignsTask)
                                .Then(_initClanInvitingServiceTask)
                                .Then(_initClanHeadhuntingTask)
                                .Then(_initializeSubscriptionPromotionServiceTask)
                                .Then(_finishCurrentBattleTaskAsync)
                                .Then(() =>
                                {
                                    // Placed after the shared-logic, data-center and world tasks
                                    // in the chain because it reads their results: Logic,
                                    // DataCenter, AbGroup and SessionId.
                                    GameStateManager.SendBatch(false);
                                    StatisticSystem.InitWithData(_initSharedLogicTask.Logic,  _initDataCenterTask.DataCenter, _getWorldTaskAsync.AbGroup, _getWorldTaskAsync.SessionId);
                                })
                                .Then(_setupOffersTaskAsync)
                                .Then(_termsOfUseTask)
                                .Then(_initAdvertisingIds)
                                .Then(_personalNotificationTaskAsync)
                                .Then(_loadLocationViewTaskAsync)
                                .Then(_appLinkServiceTask)
                                .Then(() =>
                                {
                                    // Copies the service out only after _appLinkServiceTask has
                                    // resolved, so AppLinkService is non-null only once that step
                                    // has succeeded.
                                    AppLinkService = _appLinkServiceTask.AppLinkService;
                                })
                                .Then(_loadMapItemViewsTaskAsync)
                                .Then(_updateRegionTask)
                            })
                    }));

            // Runs only after every parallel branch has resolved. Done fires after finalization,
            // and _magicTask still runs after it. Any earlier rejection skips the remaining steps
            // and goes to OnExceptionPromise.
            parallelPromise
                .Then(_dialogRecoveryTask)
                .Then(_finalizeInitTask)
                .Then(OnQueueComplete)
                .Then(_magicTask)
                .Catch(OnExceptionPromise);
        }

        /// <summary>
        /// Returns the same node so each CreateNodes line can construct, wire and store a node in
        /// one expression.
        /// </summary>
        private T SetupNode<T>(T node) where T : IProgressObservee, ICancellationSupporter
        {
            node.SubscribeProgressUpdate(_progressProvider);
            node.SetCancelToken(_cancellationTokenSource.Token);
            return node;
        }

        /// <summary>
        /// Construction order does not decide run order; RunNodes does. A node that receives
        /// another node here (for example, network and statistics take the plugins task) must
        /// appear after it in the chain.
        /// </summary>
        private void CreateNodes(GameObject globalMap, FpsMeter fpsMeter)
        {
            _preInitTask = SetupNode(new PreInitTask(Container));
            _authTaskAsync = SetupNode(new AuthTaskAsync(Container));
            // Receives the shared provider directly as well as being subscribed to it, so it can
            // see the progress of all nodes.
            _screenLoadingTaskAsync = SetupNode(new CreateScreenLoadingTaskAsync(GuiManager, _progressProvider));
            _initPluginsTask = SetupNode(new InitPluginsTask(Container));
            _initConfigTask = SetupNode(new InitConfigTask());
            // Passes one language name taken from Unity's SystemLanguage enum, for example
            // "English".
            _initLocalesTask = SetupNode(new InitLocalesTask(Container, new List<string> {Application.systemLanguage.ToString()}, true));
            _initNetworkTask = SetupNode(new InitNetworkTask(_initPluginsTask));
            _getStatusTaskAsync = SetupNode(new GetStatusTaskAsync(Container));
            _initSocialTaskAsync = SetupNode(new InitSocialTaskAsync());
            _initStatisticsTask = SetupNode(new InitStatisticsTask(_initPluginsTask));
            _loadDefinitionsTaskAsync = SetupNode(new LoadDefinitionsTaskAsync());
            _loadManifestTaskAsync = SetupNode(new LoadManifestTaskAsync());
            _initPermissionTaskAsync = SetupNode(new InitPermissionsTaskAsync());
            _initSharedLogicTask = SetupNode(new InitSharedLogicTask(_authTaskAsync, Container));
            _getWorldTaskAsync = SetupNode(new GetWorldTaskAsync(_initSharedLogicTask, _authTaskAsync, _authTaskAsync, GuiManager));
            _initResourcesTask = SetupNode(new InitResourcesTask(_loadManifestTaskAsync));
            _loadBundlesTaskAsync = SetupNode(new LoadBundlesTaskAsync());
            _initDefinitionsTask = SetupNode(new InitDefinitionsTask(_initSharedLogicTask, _getWorldTaskAsync, _loadDefinitionsTaskAsync));
            _preinitDataCenterTask = SetupNode(new PreinitDataCenterTask(Container));
            _initDataCenterTask = SetupNode(new InitDataCenterTask(Container));
            _initWorldTaskAsync = SetupNode(new InitWorldTaskAsync(_initSharedLogicTask, _getWorldTaskAsync));
            _initDataCenterDataTask = SetupNode(new InitDataCenterDataTask(Container));
            _initAppleIDFATaskAsync = SetupNode(new InitAppleIDFATaskAsync(Container));
            _initDebugTask = SetupNode(new InitDebugChartsTask(_initPluginsTask, fpsMeter));
            _initPaymentsTask = SetupNode(new InitPaymentsTask(Container));
            _initFacebookAdCampaignsTask = SetupNode(new InitFacebookAdCampaignManagerTask(Container));
            _initClanInvitingServiceTask = SetupNode(new InitClanInvitingServiceTask(Container));
            _initClanHeadhuntingTask = SetupNode(new InitClanHeadhuntingTask(Container));
            _initializeSubscriptionPromotionServiceTask = SetupNode(new InitializeSubscriptionPromotionServiceTask(Container));
            // Two instances of the same task type load different bundles. AudioCommon starts the
            // second parallel chain, and AudioBase runs later, after the Facebook task.
            _loadAudioCommonTaskAsync = SetupNode(new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioCommon));
            _loadAudioBaseTaskAsync = SetupNode(new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBase));
            _initPlayerInfoTask = SetupNode(new InitPlayerInfoTask(Container));
            _initGlobalMapViewTaskAsync = SetupNode(new InitGlobalMapViewTaskAsync(_initDataCenterTask, globalMap));
            _initViewTask = SetupNode(new InitViewTask(Container));
            _initCameraTask = SetupNode(new InitCameraTask());
            _finishCurrentBattleTaskAsync = SetupNode(new FinishCurrentBattleTaskAsync(Container));
            _initFacebookTaskAsync = SetupNode(new InitFacebookTaskAsync());
            _setupOffersTaskAsync = SetupNode(new SetupOffersTaskAsync(_initSharedLogicTask));
            _initMapEffectManagerTaskAsync = SetupNode(new InitMapEffectManagerTaskAsync(Container));
            _loadMapItemViewsTaskAsync = SetupNode(new LoadMapItemViewsTaskAsync(_initDataCenterTask, true));
            _termsOfUseTask = SetupNode(new TermsOfUseTask(_initSharedLogicTask));
            _initAdvertisingIds = SetupNode(new InitAdvertisingIds(_initSharedLogicTask));
            _personalNotificationTaskAsync = SetupNode(new PersonalNotificationTaskAsync(_getWorldTaskAsync, GuiManager));
            _loadLocationViewTaskAsync = SetupNode(new LoadLocationViewTaskAsync(_initDataCenterTask));
            _appLinkServiceTask = SetupNode(new InitApplinkServiceTask(_initSharedLogicTask, _initPluginsTask));
            _dialogRecoveryTask = SetupNode(new InitDialogRecoveryTask(Container));
            _finalizeInitTask = SetupNode(new FinalizeInitTask(Container, _authTaskAsync));
            _updateRegionTask = SetupNode(new UpdateRegionTask(_getStatusTaskAsync, _initPluginsTask, Container));
            _magicTask = SetupNode(new MagicTask());
        }

        /// <summary>
        /// The exception may be null, which is why the message uses null-conditional access. A
        /// non-node exception gives a null node, is logged, and does not raise Error.
        /// </summary>
        private void OnExceptionPromise(Exception exception)
        {
            bool isCanceled = exception is LoadingCanceledException;
            if (isCanceled)
            {
                Tracer.Log("Loading canceled exception", TagType.Loading);
            }
            else
            {
                LoadingNodeFailedException ex = exception as LoadingNodeFailedException;
                ILoadingNode node = ex?.Node;
                Tracer.LogError(
                    $"Initializing queue error in node {node},{Environment.NewLine} message {exception?.Message},{Environment.NewLine} inner: {exception?.InnerException},{Environment.NewLine} exception: {exception}", TagType.Initialization);
                if (Error != null && ex != null)
                {
                    Error(ex);
                }
            }
        }

        /// <summary>
        /// Every node holds this source's token from SetupNode, so one Cancel reaches all of them.
        /// Clearing the field makes a repeated call do nothing.
        /// </summary>
        public void StopQueue()
        {
            if (_cancellationTokenSource != null)
                _cancellationTokenSource.Cancel();
            _cancellationTokenSource = null;
        }

        /// <summary>
        /// Each step checks for null, so this can run even if Init never ran or the chain stopped
        /// before the data center or the app-link service was created.
        /// </summary>
        public void Uninit()
        {
            StopQueue();
            if (_progressProvider != null)
            {
                _progressProvider.Clear();
            }
            if (_initDataCenterTask != null && _initDataCenterTask.DataCenter != null)
            {
                if (_initDataCenterTask.DataCenter.GlobalMapModel != null)
                {
                    _initDataCenterTask.DataCenter.GlobalMapModel.Uninit();
                }
                if (_initDataCenterTask.DataCenter.LocationView != null)
                {
                    _initDataCenterTask.DataCenter.LocationView.Dispose();
                }
            }

            if (AppLinkService != null)
            {
                AppLinkService.Dispose();
            }
        }

        /// <summary>
        /// Installs the shared logic's time provider into Config before the world is fetched, so
        /// later steps read time from it.
        /// </summary>
        private void OnInitSharedLogicTaskComplete()
        {
            Config.Instance.SetTimeProvider(_initSharedLogicTask.Logic.TimeProvider);
            if (ProcessingQueueInited != null)
            {
                ProcessingQueueInited(_authTaskAsync.ProcessingQueue);
            }
        }

        private void OnQueueComplete()
        {
            if (Done != null)
            {
                Done();
            }
        }
    }
}
