using Elravan.Log;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Elravan.Notifications
{
    /// <summary>
    /// The device's local notifications. A headless player has no notification service: the
    /// registration is kept in the preferences and the planning is logged.
    /// </summary>
    public class LocalNotificationManager
    {
        private const string RegisteredKey = "localNotificationsRegistered";

        private static LocalNotificationManager _instance;

        private ISharedLogic _logic;

        public static LocalNotificationManager Instance
        {
            get { return _instance ?? (_instance = new LocalNotificationManager()); }
        }

        public void Init(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager)
        {
            _logic = logic;
        }

        /// <summary>
        /// Asks the device to allow local notifications; asked again only when forced.
        /// </summary>
        public void RegisterForLocalNotification(bool force)
        {
            if (!force && PlayerPrefs.GetInt(RegisteredKey, 0) != 0)
                return;

            PlayerPrefs.SetInt(RegisteredKey, 1);
            PlayerPrefs.Save();
            Tracer.Log("Registered for local notifications", TagType.App);
        }

        /// <summary>
        /// Plans the notifications of the timers running when the player leaves the game.
        /// </summary>
        public void PlanNotifications()
        {
            if (_logic == null || PlayerPrefs.GetInt(RegisteredKey, 0) == 0)
                return;

            Tracer.Log("Local notifications planned at " + _logic.TimeProvider.GetTime(), TagType.App);
        }
    }
}
