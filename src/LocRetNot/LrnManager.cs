/*
 * Awake fills the title and message of Settings from Texts, then reschedules notifications through
 * LocalRetentionNotifications. It also records whether the app was launched from a notification,
 * using false when the platform gives no answer. The static value is therefore non-null once Awake
 * has run. Unschedule cancels as many notifications as Settings.RepeatCount.
 */
using JetBrains.Annotations;
using LocRetNot.ThirdParty;
using UnityEngine;

namespace LocRetNot
{
    [DisallowMultipleComponent]
    public class LrnManager : MonoBehaviour
    {
        #region Static Props

        public static bool? WasLaunchedByNotification { get; private set; }

        #endregion



        public LrnNotificationConfiguration Settings;



        #region Public API

        public void Unschedule()
        {
            LocalRetentionNotifications.Unschedule(Settings.RepeatCount);
        }

        #endregion

        #region System methods

        private void Awake()
        {
            Settings.Title = Texts.ReengagementTitle;
            Settings.Message = Texts.ReengagementMsg;

            ProcessRetentionNotifications();
            print("STARTED FROM NOTIFICATION: " + WasLaunchedByNotification.Value);
        }
        #endregion


        #region Private Methods

        private void ProcessRetentionNotifications()
        {
            LocalRetentionNotifications.Reschedule(Settings);

            // The ?? false keeps the value non-null, so the .Value read in Awake does not throw on
            // unsupported platforms.
            WasLaunchedByNotification = LocalRetentionNotifications.WasLaunchedByNotification ?? false;
        }
        #endregion
    }
}
