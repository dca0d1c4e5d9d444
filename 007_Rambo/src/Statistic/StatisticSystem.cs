using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using com.adjust.sdk;
using DeltaDNA;
using Facebook.Unity;
using JsonFx.Json;
using Elravan.Adjust;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Log;
using Elravan.Native.DeviceInfo;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Elravan.Social;
using evtedor;
using evtedor.modules.analytics;
using Rambo.Configuration;
using Rambo.Configuration.Ios;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Statistic.Events;
using RSG;
using UnityEngine;

namespace Rambo.Statistic
{
    public static class StatisticSystem
    {
        public static event Action InitDone;

        public static bool IsFirstSession { get; private set; }
        public static DateTime SessionStarTime { get; set; }

        public static Dictionary<string, object> PushNotification { get; private set; }

        public static event Action OnPushNotificationChanged;

        private const string _isNotFirstSessionKey = "secondTimeLoading";
        private static bool _initialized = false;
        private static bool _ddnaStarted = false;
        private static IAuthManager _authManager;
        private static TrackingEventFactory _factory;
        private static ISharedLogic _logic;
        private static IDataCenter _dataCenter;
        private static bool _newUser = true;
        private static bool _isAdmin = false;
        private static String _userId;
        private static readonly List<Pair<TrackEventRequest, Dictionary<string, string>>> _pendingDdnaEvents;
        private static GameObject _adjust;

        public static AdjustProvider AdjustProvider { get; private set; }
        public static Dictionary<string, object> AdjustAttributionData { get; private set; }
        public static string AdjustDeepLink { get; private set; }

        static StatisticSystem ()
        {
            PushNotification = new Dictionary<string, object>();
            _pendingDdnaEvents = new List<Pair<TrackEventRequest, Dictionary<string, string>>>();
        }

        private static void AdjustProviderOnAttributionChanged(Dictionary<string, object> attributionData)
        {
            if (attributionData == null)
            {
                return;
            }
           AdjustAttributionData = attributionData;
        }

        private static void AdjustOnDeepLink(string link)
        {
           AdjustDeepLink = link;
        }

        public static void AppStart()
        {
            _pendingDdnaEvents.Clear();
            if (!_initialized)
            {
                _adjust = new GameObject("Adjust");
                _adjust.AddComponent<Adjust>();
                _initialized = true;
            }
        }

        public static void InitAttribution()
        {
            bool sandboxMode = Config.Instance.IsAdjustSandbox();
#if !UNITY_EDITOR
            sandboxMode = false;
#endif
            Tracer.Log("Is adjust sandbox? " + sandboxMode, TagType.ANALYTICS);
            AdjustProvider = new AdjustProvider(sandboxMode, Config.GetAdjustSecret());
            AdjustProvider.AttributionChanged += AdjustProviderOnAttributionChanged;
            AdjustProvider.DeepLink += AdjustOnDeepLink;
            AdjustProvider.Init();
        }

        public static void InitAuth(IAuthManager authManager, bool newUser)
        {
            _newUser = newUser;

            if (_authManager != null)
            {
                _authManager.InitialAuthComplete -= SetAuthData;
            }

            _authManager = authManager;
            _authManager.InitialAuthComplete += SetAuthData;
            SetAuthData(authManager.AuthData);
        }

        private static void SetAuthData(AuthData authData)
        {
            if (authData == null) return;
            _userId = authData.UserId;
            if (!String.IsNullOrEmpty(_userId))
            {
                Tracer.Log("MAT user: " + _userId + " is new:" + _newUser, TagType.ANALYTICS);
            }
        }


        private static Dictionary<string, string> CreateAdjustParams()
        {
            var param = new Dictionary<string, string>();
            if (_userId != null)
            
            {
                if (_ddnaStarted && DDNA.Instance != null && DDNA.Instance.isActiveAndEnabled)
                {
                    param.Add("ddna_session_id", DDNA.Instance.SessionID);
                    param.Add("ddna_event_guid", Guid.NewGuid().ToString());
                    param.Add("ddna_env_key", DDNA.Instance.EnvironmentKey);
                }
                param.Add("user_id", _userId);
            }
			param.Add ("platform", "ANDROID");
            return param;
        }

        public static void Setup(IDeviceInfoProvider deviceInfo)
        {
            SessionStarTime = DateTime.UtcNow;
            IsFirstSession = !PlayerPrefs.HasKey(_isNotFirstSessionKey);
            if (IsFirstSession)
            {
                PlayerPrefs.SetInt(_isNotFirstSessionKey, 1);
            }

            _factory = new TrackingEventFactory(deviceInfo, SessionStarTime);
        }

        public static void InitWithUserId(String userId)
        {
            _factory.UserId = userId;
            if (Config.Instance.StatisticsDisabled)
            {
                Done();
                return;
            }

            if (String.IsNullOrEmpty(userId))
            {
                Done();
                return;
            }

            if (_ddnaStarted && userId == DDNA.Instance.UserID)
            {
                Done();
                return;
            }

            StartDeltaDna(userId);
            _adjust.GetComponent<MonoBehaviour>().StartCoroutine(TrySendSession());
            TrySendPendingEvents();
            Done();
        }

        private static void StartDeltaDna(string userId)
        {
            DDNA.Instance.StartSDK(Config.DeltaDna(), userId);
            _ddnaStarted = true;
            RegisterForDeltaNotifications();
        }

        private static void RegisterForDeltaNotifications()
        {
            DDNA.Instance.AndroidNotifications.OnDidRegisterForPushNotifications -= OnPushRegistrationSucceed;
            DDNA.Instance.AndroidNotifications.OnDidRegisterForPushNotifications += OnPushRegistrationSucceed;
            DDNA.Instance.AndroidNotifications.OnDidFailToRegisterForPushNotifications -= OnPushRegistrationFailed;
            DDNA.Instance.AndroidNotifications.OnDidFailToRegisterForPushNotifications += OnPushRegistrationFailed;

            DDNA.Instance.AndroidNotifications.OnDidLaunchWithPushNotification -= OnLaunchPushNotification;
            DDNA.Instance.AndroidNotifications.OnDidLaunchWithPushNotification += OnLaunchPushNotification;
            DDNA.Instance.AndroidNotifications.OnDidReceivePushNotification -= OnRegularPushNotification;
            DDNA.Instance.AndroidNotifications.OnDidReceivePushNotification += OnRegularPushNotification;
            
            DDNA.Instance.AndroidNotifications.RegisterForPushNotifications(false);
        }

        public static void SendAdjustUserRegistered(String userId)
        {
            if (AdjustProvider != null)
            {
                AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_USER_REGISTERED", new Dictionary<string, string>
                    {{"user_id", userId}});
            }
        }

        private static IEnumerator TrySendSession()
        {
            var param = CreateAdjustParams();
            while (!param.ContainsKey("ddna_session_id"))
            {
                yield return null;
                param = CreateAdjustParams();
            }

            AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_SESSION_START", CreateAdjustParams());
            yield return null;
        }

        private static void TrySendPendingEvents()
        {
            if (Config.Instance.StatisticsDisabled)
            {
                return;
            }

            Tracer.Log("Sending pending DDNA events. count = " + _pendingDdnaEvents.Count, TagType.ANALYTICS);
            foreach (var pair in _pendingDdnaEvents)
            {
                SendEvent(pair.Key, pair.Value);
            }

            _pendingDdnaEvents.Clear();
        }

        private static void Done()
        {
            if (InitDone != null)
            {
                InitDone();
            }
        }

        private static void OnPushRegistrationSucceed(string message)
        {
            Tracer.Log("Push Notification Registration SUCCEED: " + DDNA.Instance.UserID + ": " + message, TagType.ANALYTICS);
            DDNA.Instance.Upload();
            
            AdjustProvider.SetPushToken(DDNA.Instance.AndroidRegistrationID);
        }

        private static void OnPushRegistrationFailed(string errorMessage)
        {
            Tracer.Log("Push Notification Registration FAILED: " + errorMessage, TagType.ANALYTICS);
        }

        private static void OnLaunchPushNotification(string notification)
        {
            Tracer.Log("LaunchNotification: " + notification, TagType.ANALYTICS);
            
            Dictionary<string, object> not = DeltaDNA.MiniJSON.Json.Deserialize(notification) as Dictionary<string, object>;
            if (not != null)
            {
                PushNotification = not;
                if (OnPushNotificationChanged != null)
                {
                    OnPushNotificationChanged();
                }
            }
        }

        private static void OnRegularPushNotification(string notification)
        {
            Tracer.Log("RegularNotification: " + notification, TagType.ANALYTICS);

            Dictionary<string, object> not = DeltaDNA.MiniJSON.Json.Deserialize(notification) as Dictionary<string, object>;
            if (not != null)
            {
                PushNotification = not;
                if (OnPushNotificationChanged != null)
                {
                    OnPushNotificationChanged();
                }
            }
        }

        public static void ClearLastNotification()
        {
            PushNotification.Clear();
        }

        public static void InitWithData(ISharedLogic logic, IDataCenter dataCenter, string[] abGroup, string sessionId)
        {
            _factory.SetData(logic, dataCenter, abGroup);
            _logic = logic;
            _dataCenter = dataCenter;
            if (_logic != null && _logic.Data != null)
            {
                _factory.UserId = _logic.Data.self.userId;
                _isAdmin = logic.Data.self.player.isAdmin ?? false;
            }

            _factory.SessionId = sessionId;

            if (InitDone != null)
            {
                InitDone();
            }
        }

        public static void SetSessionData(IBaseSessionDataProvider eventData)
        {
            _factory.SetSessionData(eventData);
        }

        public static void Uninit()
        {
            InitDone = null;
            _factory = null;
        }

        public static void PaymentEvent(string productId, string currency, int price)
        {
            Tracer.Log("PaymentEvent", TagType.ANALYTICS);
            TrackPaymentAdjust("ADJUST_EVENT_TOKEN_PAYMENT", productId, currency, price);
            TrackPaymentFb(productId, currency, price);
        }

        private static void TrackPaymentAdjust(string eventName, string productId, string currency, int price)
        {
            if (_isAdmin)
            {
                return;
            }

            var param = CreateAdjustParams();
            param["product_id"] = productId;
            AdjustProvider.Payment(eventName, price, currency, param);
        }

        private static void TrackPaymentFb(string productId, string currency, int price)
        {
            if (_isAdmin)
            {
                return;
            }

            try
            {
                var cusParams = new Dictionary<string, object> {{"product_id", productId}};
                FB.LogPurchase(price/100f, currency, cusParams);
            }
            catch (Exception e)
            {
                Tracer.LogException(e, TagType.ANALYTICS);
            }
        }

        public static void SubscriptionPaymentEvent(string productId, string currency, int price)
        {
            Tracer.Log("SubscriptionPaymentEvent", TagType.ANALYTICS);
            TrackPaymentAdjust("ADJUST_EVENT_TOKEN_SUBSCRIPTION_PAYMENT", productId, currency,
                price);
            TrackSubscriptionEventFb("Subscribe", currency, price, productId);
        }

        private static void TrackSubscriptionEventFb(string eventName, string currency, int price, string orderId)
        {
            if (_isAdmin)
            {
                return;
            }

            try
            {
                float amount = price/100f;
                var cusParams = new Dictionary<string, object>
                {
                    {"fb_order_id", orderId},
                    {"fb_currency", currency}
                };
                FB.LogAppEvent(eventName, amount, cusParams);
            }
            catch (Exception e)
            {
                Tracer.LogException(e, TagType.ANALYTICS);
            }
        }

        public static void TrialSubscriptionPaymentEvent(string productId, string currency)
        {
            Tracer.Log("TrialSubscriptionPaymentEvent", TagType.ANALYTICS);
            TrackPaymentAdjust("ADJUST_EVENT_TOKEN_SUBSCRIPTION_TRIAL", productId, currency, 0);
             TrackSubscriptionEventFb("StartTrial", currency, 0, productId);
           
        }

        public static void FirstPaymentEvent(string currency, int amount)
        {
            AdjustProvider.Payment("ADJUST_EVENT_TOKEN_FIRST_PAYMENT", amount, currency,
                CreateAdjustParams());
            FB.LogAppEvent("first purchase", parameters: new Dictionary<string, object>
            {
                {"price", (amount/100f).ToString()},
                {"currency", currency}
            });
        }


        public static void TutorStageStartEvent(string stageName)
        {
        }

        public static void TutorStageCompleteEvent(string stageName)
        {
        }

        public static void TutorEndEvent()
        {
            AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_TUTORIAL_COMPLETE", CreateAdjustParams());
            FB.LogAppEvent("completetutorial");
        }

        public static void LevelUpEvent(UserLevelupEvent evt)
        {
            SendEvent(evt);
            int level = evt.Level;
            if (level == 4)
            {
                AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_LEVEL_UP_5", CreateAdjustParams());
            }

            if (level == 9)
            {
                AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_LEVEL_UP_10", CreateAdjustParams());
            }

            if (level == 11)
            {
                AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_LEVEL_UP_12", CreateAdjustParams());
            }

            if (level == 19)
            {
                AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_LEVEL_UP_20", CreateAdjustParams());
            }
            
            
            string eventName=null;
            switch (level)
            {
                case 9:
                case 11:
                case 4:
                case 19:
                case 29: eventName = string.Format("completelevel{0}", level + 1);
                    break;
               
                default: break;
            }

            if (eventName != null)
            {
                FB.LogAppEvent(eventName);
            }
        }

        public static void ShowGuiEvent(string uiName, float time)
        {
        }

        public static void StartWachingAdEvent(VideoOfferWatchBeginEvent evt)
        {
            SendEvent(evt);
            var param = CreateAdjustParams();
            param.Add("contentId", evt.ContentId);
            param.Add("placementType", evt.PlacementType);
            param.Add("provider", evt.AdProvider);
            AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_START_VIDEO", param);
        }

        public static void AdWatchedEvent(VideoOfferWatchEndEvent evt)
        {
            SendEvent(evt);
            var param = CreateAdjustParams();
            param.Add("contentId", evt.ContentId);
            param.Add("placementType", evt.PlacementType);
            param.Add("provider", evt.AdProvider);
            AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_END_VIDEO", param);
        }

        public static void FBLinkedEvent(string fbUserId)
        {
            FacebookMergeEvent evt;
            if (TryCreateEvent(out evt))
            {
                SendEvent(evt);
            }

            var param = CreateAdjustParams();
            param.Add("fb_user_id", fbUserId);
            AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_FB_CONNECTION", param);
        }

        public static void FBConnectedEvent(string fbUserId)
        {
            FB.LogAppEvent("connect to FB");
        }

        public static void FBInviteEvent(RequestSentEvent evt)
        {
            var userId = SocialManager.Instance.GetId(SocialPlatform.Facebook);
            var param = CreateAdjustParams();
            param.Add("usersids", evt.FacebookId);
            param.Add("userid", userId);
            AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_INVITE_FRIEND", param);
        }


        public static void ErrorEvent(LogType type, string name, string log)
        {
            UncaughtExceptionManager.CurrentSessionInfo.ErrorId = TrimString(name);
            SendErrorLogs();
        }

        private static void SendErrorLogs()
        {
            if (Config.Instance.ErrorLogUrl == null)
                return;
            
            string tmpZipFileName = Elravan.Log.Logger.Instance.CompressLogs();

            byte[] data = File.ReadAllBytes(tmpZipFileName);
            var condata = Convert.ToBase64String(data);

            var urlBuilder = new CrashLogUrlBuilder(Config.Instance.ErrorLogUrl);
            if (_logic != null && _logic.Data != null)
            {
                urlBuilder.AppendParam("userId", _logic.Data.self.userId);
            }
            WebRequestBase request =
                WebRequestFactory.Instance.CreateWebRequest(urlBuilder.ToString(), Encoding.UTF8.GetBytes(condata));
            var loader = new RawLoader("logs", false);
            loader.Load(request);
        }

        public static void CrashEvent(string crashLog)
        {
            UncaughtExceptionManager.LastSessionInfo.ErrorId = TrimString(crashLog);
        }


        /// <summary>
        /// Cuts string to at most 100 characters
        /// </summary>
        private static string TrimString(string source)
        {
            return source.Substring(0, Mathf.Min(100, source.Length));
        }

        public static void SetDeepLink(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            Tracer.Log("Send Deep link url to tune :" + url, TagType.ANALYTICS);
            
        }

        public static string GetAbCode()
        {
            return _factory == null ? "default" : _factory.AbCode;
        }

        public static string GetAbGroups()
        {
            return _factory == null ? "default" : _factory.AbGroups;
        }

        public static bool TryCreateEvent<T>(out T createdEvent, bool skipLogicData=false) where T : TrackEventRequest, new()
        {
            try
            {
                createdEvent = CreateEvent<T>(skipLogicData);
                var result = createdEvent != null;
                if (!result)
                {
                    Tracer.LogWarning("Unable to create event of Type :: "+typeof(T).Name, TagType.ANALYTICS);
                }

                return result;
            }
            catch (Exception e)
            {
                Tracer.LogException(e, TagType.ANALYTICS);
                createdEvent = null;
                return false;
            }
        }

        public static T CreateEvent<T>(bool skipLogicdata=false) where T : TrackEventRequest, new()
        {
            return _factory != null ? _factory.CreateEvent<T>(skipLogicdata) : null;
        }

        

        public static void SendAppsFlyerEvent(string eventName, Dictionary<string, string> parameters)
        {
            if (Config.Instance.StatisticsDisabled)
            {
                Tracer.Log(string.Format("Can't send event {0} when statistics is disabled.", eventName), TagType.ANALYTICS);
                return;
            }

            switch (eventName)
            {
                case "completeHQlevel5":
                    AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_BUILDING_LEVEL_5", CreateAdjustParams());
                    FB.LogAppEvent("completehqlevel5");
                    break;

                case "completeHQlevel6":
                    AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_BUILDING_LEVEL_6", CreateAdjustParams());
                    FB.LogAppEvent("completehqlevel6");
                    break;

                case "completeHQlevel10":
                    AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_BUILDING_LEVEL_10", CreateAdjustParams());
                    FB.LogAppEvent("completehqlevel10");
                    break;
				case "af_re_engage":
					AdjustProvider.TrackEvent("ADJUST_EVENT_TOKEN_RE_ENGAGE", parameters);
					break;
                default:
                    Tracer.LogError(String.Format("Unknown analytics event:{0}", eventName), TagType.ANALYTICS);
                    break;
            }
        }

        public static void SendEvent(TrackEventRequest evt, Dictionary<string, string> extraParamsDNA = null)
        {
            InternalSend(evt);

            if (Config.Instance.StatisticsDisabled)
            {
                Tracer.Log(string.Format("Can't send event {0} when DeltaDna is disabled.", evt.DDnaEventName()), TagType.ANALYTICS);
                return;
            }
            if (IsTutorBlockingStatistics() && !IsEventSuitableForTutor(evt))
            {
                Tracer.Log(string.Format("{0}: Filtered.", evt.DDnaEventName()), TagType.ANALYTICS);
                return;
            }

            if (_ddnaStarted)
            {
                var gameEvent = ConvertEvent(evt);

                if (extraParamsDNA != null)
                {
                    foreach (var prop in extraParamsDNA)
                    {
                        gameEvent.AddParam(prop.Key, prop.Value);
                    }
                }

                DDNA.Instance.RecordEvent(gameEvent);
                Tracer.Log(string.Format("{0}: Sended.", evt.DDnaEventName()), TagType.ANALYTICS);
            }
            else
            {
                _pendingDdnaEvents.Add(new Pair<TrackEventRequest, Dictionary<string, string>>(evt, extraParamsDNA));
                Tracer.Log(string.Format("{0}: Pending...", evt.DDnaEventName()), TagType.ANALYTICS);
            }
        }

        private static bool IsEventSuitableForTutor(TrackEventRequest evt)
        {
            return (evt.EventId <= 5 && evt.EventId > 0) ||
                   (evt.EventId == 24 ||
                    evt.EventId == 25 ||
                    evt.EventId == 44 ||
                    evt.EventId == 40)
                    || evt.EventId == 49;
        }

        private static bool IsTutorBlockingStatistics()
        {
            var result = _dataCenter != null && _dataCenter.Tutorial != null
                            && _logic.Defs != null && _logic.Data != null && _logic.Data.self.tutorialStage != null
                            && _dataCenter.Tutorial.IsTutorActive;
            if (!result)
            {
                return false;
            }

            return _logic.Defs.tutorial[_logic.Data.self.tutorialStage].disableStatistics ?? false;
        }

        private static void InternalSend(TrackEventRequest evt)
        {
            if (_logic == null)
                return;
            String url = Config.Instance.InternalStatUrl;
            if (string.IsNullOrEmpty(url))
                return;

            DnaEvent dnaEvent = _logic.Queries.CreateEvent(evt.DDnaEventName());
            evt.AddDDnaParams(dnaEvent, _logic);
            PromiseNetworking.PostData(url, dnaEvent.serialize());
        }

        private static GameEvent ConvertEvent(TrackEventRequest evt)
        {
            GameEvent dEvt = new GameEvent(evt.DDnaEventName());
            evt.AddDDnaParams(dEvt, _logic);
            return dEvt;
        }
    }
}
