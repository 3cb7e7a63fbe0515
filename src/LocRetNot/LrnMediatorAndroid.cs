using System.Diagnostics;
using LocRetNot.ThirdParty;
using UnityEngine;

namespace LocRetNot
{
    /// <summary>
    /// Android mediator. Notification ids are 0 to RepeatCount-1, so every reschedule replaces the
    /// previous set.
    /// </summary>
    internal class LrnMediatorAndroid : ILrnPlatformSpecifics
    {
        #region Static Fields

        private static bool? s_wasLaunchedFromNotification;


        #endregion



        #region Props
        public bool WasLaunchedByNotification
        {
            get
            {
                // EnsureGotValue is [Conditional], so its calls are compiled out unless
                // UNITY_ANDROID is defined. The cached value then comes only from
                // CancelAndCollect.
                EnsureGotValue();
                return s_wasLaunchedFromNotification.Value;
            }
        }

        #endregion




        #region Public API

        /// <summary>
        /// Starts count notifications with ids 0..N, cancelling and clearing previously scheduled
        /// and collected notifications with the same ids.
        /// </summary>
        /// <param name="configuration">The configuration that fully describes the notification(s).</param>
        public void Reschedule(LrnNotificationConfiguration configuration)
        {
            // We cancel and clear the old ones to make sure we display only one notification instance...
            CancelAndCollect(configuration.RepeatCount);

            // ... and hence we don't have to specify any lastIds.

            // Notification IDs are [0, N).
            for (int i = 0; i < configuration.RepeatCount; ++i)
            {
                // The delay is in milliseconds. With the defaults 10, 3 and 60, ids 0, 1 and 2
                // fire after 10000, 70000 and 130000 ms. The sum in parentheses is int arithmetic;
                // only the product with 1000L is long.
                LocalNotification.SendNotification(
                                                   id: i,
                                                   delay: 1000L * (configuration.FirstDelay + configuration.RepeatInterval * i),
                                                   title: configuration.Title,
                                                   message: configuration.Message,
                                                   bgColor: configuration.Background
                                                  );
            }
        }

        /// <summary>
        /// Cancels (by id) count previously scheduled notifications (with ids 0..N).
        /// </summary>
        public void Unschedule(int count)
        {
            CancelAndCollect(count);
        }
        #endregion



        #region Private Methods

        private static void CancelAndCollect(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                LocalNotification.CancelNotification(i);
            }

            // This runs even when count is zero or negative. A positive result sets the flag to
            // true, and nothing here ever resets it to false.
            if (LocalNotification.ClearNotifications() > 0)
            {
                // We have an indication we've been started from a notification (any, actually,
                // but our management should have taken care of that).
                s_wasLaunchedFromNotification = true;
            }
        }

        /// <summary>
        ///  First access will ask Android if the app was launched through a notification.
        ///  
        ///  IMPORTANT: Querying Android activity intent clears it by default, so this only works once (well,
        ///  it will query asking if we were launched by a notification only once, until the next reinstallation/restart).
        ///  
        ///  So we cache that and check a flag (cache valid ≣ was launched from notification)
        /// </summary>
        [Conditional(@"UNITY_ANDROID")]
        private static void EnsureGotValue()
        {
            // The static cache outlives instances. If CancelAndCollect already set it to true, the
            // plugin is never queried.
            if (!s_wasLaunchedFromNotification.HasValue)
            {
                const string PluginName = @"com.test.notifdetect.OverriddenUpa";

                using (AndroidJavaClass jc =  new AndroidJavaClass(PluginName))
                {
                    s_wasLaunchedFromNotification = jc.CallStatic<bool>("GetWasLaunchedByNotification");
                }
            }
        }
        #endregion
    }
}
