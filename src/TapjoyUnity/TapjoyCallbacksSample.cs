using UnityEngine;
using TapjoyUnity;

namespace TapjoyUnity
{
    /// <summary>
    /// Callback received from Tapjoy events.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Callback handler to supply the Fyber user ID.
        /// Developers using Fyber should call Tapjoy.SupplyFyberUserId to update the user ID.
        /// </summary>
        public override string GetFyberUserId()
        {
            // Always returns string.Empty, whatever the runtime asks for.
            return string.Empty;
        }
    }
}
