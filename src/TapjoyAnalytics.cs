/*
 * Component with two thin wrappers that pass a player level, or an event name with a value,
 * straight to the Tapjoy SDK.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyAnalytics : MonoBehaviour {
    public void NewLevelUnlocked(int level) {
        Tapjoy.SetUserLevel(level);
    }

    public void TrackEvent(string name, long value) {
        Tapjoy.TrackEvent(name, value);
    }

}
