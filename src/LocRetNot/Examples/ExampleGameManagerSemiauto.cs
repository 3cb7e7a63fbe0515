using UnityEngine;
using UnityEngine.SceneManagement;

namespace LocRetNot.Examples
{
    [DisallowMultipleComponent]
    internal sealed class ExampleGameManagerSemiauto : MonoBehaviour
    {
        #region Serialized Fields

        [SerializeField]
        private GameObject _retentionRewardGui;

        #endregion

        #region Fields

        private LrnManager _lrnManager;

        #endregion

        #region Interface

        public void StopNotifications()
        {
            /* Play a sound, save anything that needs saving, track analytics etc. here. */

            // Tell the Android plugin to turn off and clear previously scheduled notifications.
            _lrnManager.Unschedule();
        }

        #endregion



        #region Private Methods

        private void ProcessRetentionNotificationsAndRewards()
        {
            // LrnManager.WasLaunchedByNotification is a bool?. Comparing it with true makes null,
            // as on platforms without a mediator, count as not launched.
            const bool LaunchedWithLocalRetentionNotification = true;

            // Hide the reward GUI.
            _retentionRewardGui.SetActive(false);

            // Check if we were launched by tapping the notification and show the reward.
            if (LrnManager.WasLaunchedByNotification == LaunchedWithLocalRetentionNotification)
            {
                _retentionRewardGui.SetActive(true);
                ExampleAnalytics.ReportAnalyticsEvent("Launched with local retention notification.");
            }
        }

        #endregion



        #region System Methods

        private void Awake()
        {
            _lrnManager = FindObjectOfType<LrnManager>();

            // Create an instance of the manager if there is none in the scene.
            if (!_lrnManager)
            {
                // AddComponent runs the new LrnManager's Awake at once, which reschedules the
                // notifications.
                _lrnManager = gameObject.AddComponent<LrnManager>();
            }
        }

        /// <summary>
        /// This runs in Start so that every Awake, including LrnManager's, has already set
        /// WasLaunchedByNotification.
        /// </summary>
        private void Start()
        {
            ProcessRetentionNotificationsAndRewards();
        }
        #endregion
    }
}
