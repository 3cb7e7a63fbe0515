using System;
using JetBrains.Annotations;
using UnityEngine;

namespace LocRetNot
{
    [Serializable]
    public class LrnNotificationConfiguration
    {
        #region Instance Fields

        // Delay in seconds before we show the first.
        [Tooltip("in seconds")]
        public int FirstDelay = 10;

        // How many notifications will be shown.
        public int RepeatCount = 3;

        // Interval in seconds between two notifications
        [Tooltip("in seconds")]
        public int RepeatInterval = 60;

        /// <summary>
        /// LrnManager.Awake overwrites Title and Message with Texts values, so inspector values for
        /// these two are replaced at startup.
        /// </summary>
        [Tooltip("Not present on iOS!")]
        public string Title = "Title";

        public string Message = "Message text";

        public Color32 Background = new Color32(255, 68, 68, 255);

        #endregion
    }
}
