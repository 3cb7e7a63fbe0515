using JetBrains.Annotations;
using UnityEngine;

namespace LocRetNot
{
    internal static class LocalRetentionNotifications
    {
        #region Static Fields

        private static readonly ILrnPlatformSpecifics s_platformSpecifics = InstantiateStrategyForCurrentPlatform();

        #endregion



        #region Static Props

        public static bool? WasLaunchedByNotification
        {
            get
            {
                return s_platformSpecifics?.WasLaunchedByNotification;
            }
        }

        #endregion



        #region Public API

        public static void Reschedule(LrnNotificationConfiguration configuration)
        {
            s_platformSpecifics?.Reschedule(configuration);
        }

        public static void Unschedule(int count)
        {
            s_platformSpecifics?.Unschedule(count);
        }

        #endregion



        #region Private Methods

        private static ILrnPlatformSpecifics InstantiateStrategyForCurrentPlatform()
        {
            ILrnPlatformSpecifics exemplar;

#if UNITY_ANDROID && !UNITY_EDITOR
            // Instantiate our Android mediator.
            exemplar = new LrnMediatorAndroid();
#else
            // We don't support any other platforms.
            exemplar = null;    
#endif
            return exemplar;
        }
        #endregion
    }
}
