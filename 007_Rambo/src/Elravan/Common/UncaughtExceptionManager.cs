/*
 * Keeps crash and session details in PlayerPrefs so that a later launch can report what happened
 * in the run before it. Init loads the session JSON that the previous run saved. InitAuth and
 * InitSocial then subscribe to events that fill in the current session and save it again under the
 * same key. TryLogCrashReport works in two calls: the first call that finds crash info only marks
 * it ready, and a later call sends the message and clears the stored flags. Uninit removes the
 * event handlers.
 */
using System;
using System.Threading;
using JsonFx.Json;
using Elravan.Auth;
using Elravan.Log;
using Elravan.Social;
using UnityEngine;
using Rambo.Statistic;
using Firebase.Crashlytics;

namespace Elravan.Common
{
    public static class UncaughtExceptionManager
    {
        /// <summary>
        /// PlayerPrefs key names. The exception flag, reason, trace and memory-warning entries are
        /// read here and reset by ClearCrashInfo.
        /// </summary>
        private const string _applicationPausedKey = "applicationPausedCached";
        private const string _applicationPausedCachedKey = "applicationPaused";
        private const string _uncaughtException = "uncaughtExceptionFlag";
        private const string _uncaughtExceptionReason = "uncaughtExceptionReason";
        private const string _uncaughtExceptionTrace = "uncaughtExceptionTrace";
        private const string _readyToSendUncaughtException = "readyToSendUncaughtException";
        private const string _receivedMemoryWarning = "receivedMemoryWarningKey";
        private const string _crashLog = "crashLogInfo";
        
        /// <summary>
        /// The session as saved by an earlier run; Init replaces it, and other code reads it
        /// through LastSessionInfo.
        /// </summary>
        private static SessionInfo _lastSessionInfo = new SessionInfo();
        /// <summary>
        /// The session being built during this run; every change to it is serialized to the crash
        /// log key.
        /// </summary>
        private static SessionInfo _currentSessionInfo = new SessionInfo();

        private static IAuthManager _authManager;
        private static ISocialManager _socialManager;

        /// <summary>
        /// Serialized with JsonFx under the snake_case names; this class fills in only UserId and
        /// ClientSocial.
        /// </summary>
        public class SessionInfo
        {
            [JsonName("client_version")] public string ClientVersion { get; set; }
            [JsonName("client_type")] public string ClientType { get; set; }
            [JsonName("client_social")] public string ClientSocial { get; set; }
            [JsonName("server_version")] public string ServerVersion { get; set; }
            [JsonName("user_id")] public string UserId { get; set; }
            [JsonName("session_id")] public string SessionId { get; set; }
            [JsonName("error_id")] public string ErrorId { get; set; }
        }
        
        public static bool PausedBeforeExit
        {
            get => true;
            set { }
        }
        
        public static bool PausedBeforeExitCached
        {
            get => true;
            set { }
        }

        public static bool UncaughtException => PlayerPrefsExtended.GetBool(_uncaughtException, false);

        public static string UncaughtExceptionMessage
        {
            get
            {
                var reason = PlayerPrefs.GetString(_uncaughtExceptionReason, string.Empty);
                var trace = PlayerPrefs.GetString(_uncaughtExceptionTrace, string.Empty);
                
                // A reason of "Null ref" and an empty trace give "Null ref\n".
                return $"{reason}\n{trace}";
            }
        }

        public static bool ReadyToSendUncaughtException
        {
            get => PlayerPrefsExtended.GetBool(_readyToSendUncaughtException, false);
            // ClearCrashInfo passes false as the third argument for each write and then calls
            // PlayerPrefs.Save once.
            set => PlayerPrefsExtended.SetBool(_readyToSendUncaughtException, value, true);
        }
        
        public static bool ReceivedMemoryWarning => PlayerPrefsExtended.GetBool(_receivedMemoryWarning, false);

        public static string CrashedSessionInfo
        {
            get => PlayerPrefs.GetString(_crashLog);
            set => PlayerPrefsExtended.SetString(_crashLog, value, true);
        }

        /// <summary>
        /// Resets the five crash entries but keeps the saved session JSON, so LastSessionInfo still
        /// has data on the next launch.
        /// </summary>
        public static void ClearCrashInfo()
        {
            PlayerPrefsExtended.SetBool(_uncaughtException, false, false);
            PlayerPrefsExtended.SetString(_uncaughtExceptionReason, string.Empty, false);
            PlayerPrefsExtended.SetString(_uncaughtExceptionTrace, string.Empty, false);
            PlayerPrefsExtended.SetBool(_receivedMemoryWarning, false, false);
            PlayerPrefsExtended.SetBool(_readyToSendUncaughtException, false, false);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Must run before InitAuth, because InitAuth calls SaveSessionInfo, which overwrites the
        /// stored JSON with the current session. JSON that cannot be parsed leaves an empty
        /// SessionInfo.
        /// </summary>
        public static void Init()
        {
            _currentSessionInfo = new SessionInfo();
            var sessionInfo = CrashedSessionInfo;
            
            try
            {
                _lastSessionInfo = JsonReader.Deserialize<SessionInfo>(sessionInfo);
            }
            catch (Exception)
            {
                _lastSessionInfo = new SessionInfo();
            }
        }

        /// <summary>
        /// Subscribes first and then applies the AuthData that is already present, so a login that
        /// finished earlier is still recorded. SetAuthData ignores null.
        /// </summary>
        public static void InitAuth(IAuthManager authManager)
        {
            _authManager = authManager;
            _authManager.InitialAuthComplete += SetAuthData;
            SetAuthData(authManager.AuthData);
        }

        /// <summary>
        /// Only subscribes and does not apply an initial value, so the social platform stays unset
        /// until LoggedIn fires.
        /// </summary>
        public static void InitSocial(ISocialManager socialManager)
        {
            _socialManager = socialManager;
            _socialManager.LoggedIn += SetSocialPlatform;
        }

        /// <summary>
        /// If Crashlytics still throws after every retry, the exception escapes before
        /// SaveSessionInfo, so the new UserId stays in memory only.
        /// </summary>
        private static void SetAuthData(AuthData authData)
        {
           if (authData == null)
           {
                return;
           }

            CurrentSessionInfo.UserId = authData.UserId;
            SetCrashlyticsData(authData);
            SaveSessionInfo();
        }

        /// <summary>
        /// Tries up to 4 times and blocks the calling thread for 250 ms after each of the first
        /// three failures, which is at most 750 ms of sleeping. After that it rethrows the fourth
        /// exception.
        /// </summary>
        private static void SetCrashlyticsData(AuthData authData)
        {
             var attemptsCount = 0;
            var maxAttempts = 4;
            var setted = false;
            var timeout = 250;
            while (!setted && attemptsCount < maxAttempts)
            {
                attemptsCount++;
                try
                {
                    Crashlytics.SetUserId(authData.UserId);
                    setted = true;
                }
                catch (Exception ex)
                {
                    Tracer.LogError($"Failed to set crashlytics data, attempt: {attemptsCount}", TagType.SAVES);
                    Tracer.LogException(ex, TagType.SAVES);
                    if (attemptsCount >= maxAttempts)
                    {
                        throw;
                    }

                    Tracer.Log($"Next attempt to set crashlytics data in {timeout} ms", TagType.SAVES);
                    Thread.Sleep(timeout);
                }
            }
        }

        private static void SetSocialPlatform(SocialPlatform platform)
        {
            // Stores the enum member name as a string.
            CurrentSessionInfo.ClientSocial = platform.ToString();
            SaveSessionInfo();
        }

        /// <summary>
        /// Only removes the handlers; the manager references stay assigned.
        /// </summary>
        public static void Uninit()
        {
            if (_authManager != null)
            {
                _authManager.InitialAuthComplete -= SetAuthData;
            }

            if (_socialManager != null)
            {
                _socialManager.LoggedIn -= SetSocialPlatform;
            }

        }

        /// <summary>
        /// Overwrites the stored JSON on every call, so whatever was saved last becomes
        /// LastSessionInfo on the next launch.
        /// </summary>
        public static void SaveSessionInfo() => CrashedSessionInfo = JsonWriter.Serialize(_currentSessionInfo);

        public static SessionInfo LastSessionInfo => _lastSessionInfo;

        public static SessionInfo CurrentSessionInfo => _currentSessionInfo;

        /// <summary>
        /// True when the stored exception flag is set or the cached paused value reads false.
        /// </summary>
        public static bool HasCrashInfo() => UncaughtException || !PausedBeforeExitCached;

        /// <summary>
        /// Calls the static Java method forceCrash through Unity's Android bridge, so it needs the
        /// Android player.
        /// </summary>
        public static void ForceCrash()
        {
            using (AndroidJavaClass cls_UnityPlayer =
                new AndroidJavaClass("com.elravan.common.UncaughtExceptionHandler"))
            {
                cls_UnityPlayer.CallStatic("forceCrash");
            }
        }

        /// <summary>
        /// Example: on the launch after a crash the flag is true and ready is false, so this call
        /// only sets ready. On a later call it sends CrashEvent and clears the data.
        /// </summary>
        public static void TryLogCrashReport()
        {
            if (!HasCrashInfo())
            {
                return;
            }

            if (ReadyToSendUncaughtException)
            {
                Tracer.LogWarning("Sending crash report", TagType.REMOTE_CONFIGURATION);

                try
                {
                    StatisticSystem.CrashEvent(UncaughtExceptionMessage);
                }
                catch (Exception ex)
                {
                    // A failed send is only logged, and the data is still cleared below.
                    Tracer.LogWarning(ex, TagType.REMOTE_CONFIGURATION);
                }
                
                // обнуляем данные в любом случае, чтобы отчет не отправился дважды     
                if(ReceivedMemoryWarning)
                {
                    // A memory warning adds only this log line; the message that was sent is the
                    // same.
                    Tracer.LogWarning("Sending possible memory crash report", TagType.REMOTE_CONFIGURATION);            
                }
              
                ClearCrashInfo();
                PausedBeforeExit = true;
                PausedBeforeExitCached = true;
            }
            else
            {
                Tracer.LogWarning("We have crash info. Preparing to send report", TagType.REMOTE_CONFIGURATION);
                // Written to PlayerPrefs with true as the third argument, so the ready state
                // carries over if the app exits before the next call.
                ReadyToSendUncaughtException = true;        
            }
        }
    }
}
