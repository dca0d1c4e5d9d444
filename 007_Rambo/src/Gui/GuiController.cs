/*
 * Gives GUI views shared access to the services held by their view model, lets them email
 * compressed logs to support under a subject that includes the user id when one can be found, and
 * attaches pointer-event callbacks to game objects. The user id comes from the data center if
 * there is one, and otherwise from the login data saved in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Log;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Elravan.Payments;
using Rambo.Social;
using Elravan.Locale;
using Elravan.Native.DeviceInfo;
using UnityEngine;

namespace Rambo.Gui
{
    public class GuiController : GuiView<GuiControllerViewModel>
    {
        /// <summary>
        /// Resolved through Use on every access, not cached in a field.
        /// </summary>
        protected IGuiManager _guiManager => Use<IGuiManager>();

        /// <summary>
        /// These shortcuts read the current ViewModel each time, so they follow a view model that
        /// gets replaced.
        /// </summary>
        protected IDataCenter _dataCenter => ViewModel.DataCenter;
        protected ISharedLogic _logic => ViewModel.Logic;
        protected IPaymentManager _payments => ViewModel.Payments;
        protected IPlayerInfoManager _playerInfoManager => ViewModel.PlayerInfoManager;
        protected IPlayersTopService _playersTopService => ViewModel.PlayersTopService;
        protected IAuthManager _authManager => ViewModel.AuthManager;
        protected IDeviceInfoProvider _deviceInfo => ViewModel.DeviceInfo;

        /// <summary>
        /// Fills in the localized recipient, body and subject, formats the subject with the user
        /// id, then passes the compressed log attachment to the device mail sender.
        /// </summary>
        protected void SendLog()
        {
            LocalizedString targetAddress = "support_letter_mail".Localize();
            LocalizedString messageText = "support_sendLogs_message".Localize();
            LocalizedString messageSubject = "support_sendLogs_subject".Localize(TryGetUserId());

            string attachment = Elravan.Log.Logger.Instance.CompressLogs();

            _deviceInfo.SendMail(targetAddress, messageSubject, messageText, attachment);
        }

        /// <summary>
        /// Prefers the live data center; before it exists, it falls back to the login data saved
        /// locally, and then to a localized placeholder.
        /// </summary>
        protected string TryGetUserId()
        {
            if (_dataCenter != null)
            {
                return _dataCenter.Data.self.userId;
            }

            string KEY = "authData";
            AuthData auth = null;

            // A missing key gives an empty string here, so the placeholder path is taken without
            // trying to parse anything.
            string storedEncodedData = PlayerPrefs.GetString(KEY);

            if (!string.IsNullOrEmpty(storedEncodedData))
            {
                try
                {
                    auth = JsonFx.Json.JsonReader.Deserialize<AuthData>(storedEncodedData);
                }
                catch (Exception)
                {
                    // Removes the unreadable entry so later calls do not fail on it again, and
                    // returns the placeholder.
                    PlayerPrefs.DeleteKey(KEY);
                    auth = null;
                    Tracer.LogWarning("Error deserializing last session info. Deleted cached info", TagType.Authorization);
                }
            }

            return auth == null ? (string)"not_defined_yet".Localize() : auth.UserId;
        }
    }

    #region Event Proxying
    /// <summary>
    /// Binds callbacks to pointer and UI event types on an object's ExtendedEventTrigger, reusing
    /// the component if it is already there.
    /// </summary>
    class GuiEventProxy
    {
        public static Rambo.Input.ExtendedEventTrigger InitEventTrigger(GameObject gameObject,
            Dictionary<UnityEngine.EventSystems.EventTriggerType, UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>> callbacks)
        {
            var trigger = gameObject.GetComponent<Rambo.Input.ExtendedEventTrigger>();
            if (trigger == null) trigger = gameObject.AddComponent<Rambo.Input.ExtendedEventTrigger>();

            // A newly added component may not have its list set yet.
            trigger.triggers ??= new List<UnityEngine.EventSystems.EventTrigger.Entry>();

            foreach (var entryPair in callbacks)
            {
                // Only the first entry with a matching event type is updated.
                var existingEntry = trigger.triggers.FirstOrDefault(entry => entry.eventID == entryPair.Key);

                if (existingEntry == null)
                {
                    trigger.triggers.Add(MakeEventEntry(entryPair.Key, entryPair.Value));
                }
                else
                {
                    // Swaps out the old listeners so repeated setup does not stack duplicate
                    // handlers for the same event.
                    existingEntry.callback.RemoveAllListeners();
                    existingEntry.callback.AddListener(entryPair.Value);
                }
            }

            return trigger;
        }

        private static UnityEngine.EventSystems.EventTrigger.Entry MakeEventEntry(UnityEngine.EventSystems.EventTriggerType triggerType,
            UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> callback)
        {
            var eventCallback = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
            eventCallback.AddListener(callback);

            var entry = new UnityEngine.EventSystems.EventTrigger.Entry
            {
                eventID = triggerType,
                callback = eventCallback
            };
            return entry;
        }
    }
    #endregion
}
