using System;
using UnityEngine;

namespace LocRetNot
{
    /// <summary>
    /// Used to wrap debug-logging around your mediator, taking care of null pointer exceptions
    /// in the inner code (if you call this providing a null for the inner mediator, only the
    /// debug logging will be done, all api calls won't do anything and return false where a
    /// value is expected).
    /// 
    /// Just use this to trace calls to the platform mediator (made below your mediators' stack) and
    /// experiment with the mediator functionality in the Unity Editor.
    /// </summary>
    internal sealed class LrnMediatorLoggingWrapper : ILrnPlatformSpecifics
    {
        #region Static Fields

        /// <summary>
        /// This is static, so it switches logging for every wrapper at once. Calls are forwarded
        /// either way.
        /// </summary>
        public static bool Enabled = true;

        // Active as long the inner mediator is null.
        private static readonly ILrnPlatformSpecifics s_dummy = new DummyLrnMediator();

        #endregion



        #region Instance Fields

        public readonly ILrnPlatformSpecifics Inner;

        #endregion



        #region Special Methods

        public LrnMediatorLoggingWrapper(ILrnPlatformSpecifics inner)
        {
            // A null inner is replaced by the shared dummy, so Inner is never null and the members
            // below need no null checks.
            Inner = inner ?? s_dummy;
        }

        #endregion



        #region Nested Type



        /// <summary>
        /// Used for a null inner. It ignores every call and reports false.
        /// </summary>
        private class DummyLrnMediator : ILrnPlatformSpecifics
        {
            #region Properties

            public bool WasLaunchedByNotification
            {
                get
                {
                    return false;
                }
            }

            #endregion



            #region Methods

            public void Reschedule(LrnNotificationConfiguration configuration)
            {
            }

            public void Unschedule(int count)
            {
            }

            #endregion
        }
        #endregion

        #region Properties

        public bool WasLaunchedByNotification
        {
            get
            {
                if (Enabled)
                {
                    // Comparing by reference with the shared dummy is how a null inner is detected
                    // after construction.
                    Debug.Log((Inner != s_dummy)
                        ? "LML.WLbN accessed."
                        : "LML.WLbN accessed (Inner is null, returing false).");
                }

                return Inner.WasLaunchedByNotification;
            }
        }

        #endregion



        #region Methods

        public void Reschedule(LrnNotificationConfiguration configuration)
        {
            if (Enabled)
            {
                Debug.Log("LML.Reschedule() called.");
            }

            Inner.Reschedule(configuration);
        }

        /// <summary>
        /// Logging happens before forwarding, so the entry appears even if the inner call throws.
        /// </summary>
        public void Unschedule(int count)
        {
            if (Enabled)
            {
                Debug.Log("LML.Unschedule() called.");
            }

            Inner.Unschedule(count);
        }

        #endregion
    }
}
