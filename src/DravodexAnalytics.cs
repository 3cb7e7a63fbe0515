/*
 * Sends analytics to googleAnalytics, with tapjoyAnalytics also notified of new levels. Awake
 * stores the instance in the static na, and the static LogEvent overloads forward to it. They
 * therefore need an awakened instance. printLogs echoes events and screens to the console.
 * LogScreen only prints and sends nothing, and Dispose dispatches pending hits before disposing.
 */
using UnityEngine;

public class DravodexAnalytics : MonoBehaviour {
	public static DravodexAnalytics na;
	public GoogleAnalyticsV3 googleAnalytics;
	public TapjoyAnalytics tapjoyAnalytics;
	public bool printLogs = false;

	public void Awake() {
		na = this;
	}

	public static void LogEvent(string category, string action, string value) {
		na.LogEvent (category, action, value, 0);
	}

	public static void LogEvent(string category, string action, int value) {
		na.LogEvent (category, action, "label", value);
	}
	
	public void Start() {
		googleAnalytics.LogScreen("New Game");
		googleAnalytics.DispatchHits ();
	}

	public void LogEvent(string category, string action, string label, long value) {
		if (printLogs) {
			print("Analytics Log Event: " + category + " | " + action + " | " + label + " | " + value);
		}
		googleAnalytics.LogEvent (category, action, label, value);
	}

	public void LogNewLevel(int level) {
		LogEvent ("Game", "Over", "Level Up", level);
		tapjoyAnalytics.NewLevelUnlocked (level);
	}

	public void LogScreen(string screen) {
		if (printLogs) {
			print("Analytics Log Screen: " + screen);
		}
	}

	public void LogExit() {
		LogEvent ("Exit Dialog", "Exit", "Exit the Game", 0);
	}

	public void Dispose() {
		googleAnalytics.DispatchHits ();
		googleAnalytics.Dispose ();
	}
}
