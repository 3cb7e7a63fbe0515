/*
 * Bridges this Unity component to a Java analytics object on Android. Awake builds the object from
 * the current activity, configures it and starts a session. OnDestroy ends the session, and
 * LogEvent forwards four strings.
 */
using UnityEngine;

public class FlurryAnalytics : MonoBehaviour {

    public string APIKey;
    
    public string NAME = "Unknown Flurry App";

    private AndroidJavaObject flurry;
    /// <summary>
    /// Reads NAME and APIKey here, so both must be set before Awake runs.
    /// </summary>
    public void Awake() {
        
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        flurry = new AndroidJavaObject("com.dravodex.DravodexFlurryAnalytics", currentActivity);
        // The name goes to the Java class statically and the key goes to the instance, both before
        // init.
        AndroidJavaClass DravodexFlurryAnalytics = new AndroidJavaClass("com.dravodex.DravodexFlurryAnalytics");
        DravodexFlurryAnalytics.CallStatic("setName", NAME);
        flurry.Call("setAPIKey", APIKey);
        flurry.Call("init");
        flurry.Call("onStartSession");
    }

    public void OnDestroy() {
        flurry.Call("onEndSession");
    }

    public void LogEvent(string category, string action, string label, string value) {
        flurry.Call("logEvent", category, action, label, value);
    }
}
