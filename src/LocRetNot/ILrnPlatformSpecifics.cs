/*
 * Platform-specific side of local retention notifications. It reports whether the app was opened
 * from a notification and reschedules or cancels scheduled notifications.
 */
namespace LocRetNot
{
    /// <summary>
    /// The platform mediator behind LocalRetentionNotifications.
    /// </summary>
    internal interface ILrnPlatformSpecifics
    {
        #region Properties

        bool WasLaunchedByNotification { get; }

        #endregion



        #region Methods

        void Reschedule(LrnNotificationConfiguration configuration);

        void Unschedule(int count);

        #endregion
    }
}
