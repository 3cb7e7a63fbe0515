// Stand-in for the Google Analytics plugin: prints the screens and events it is given.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title) {
		Debug.Log("GoogleAnalytics: screen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) {
		Debug.Log("GoogleAnalytics: event " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
	}

	public void DispatchHits() {
		Debug.Log("GoogleAnalytics: dispatch hits");
	}

	public void Dispose() {
		Debug.Log("GoogleAnalytics: dispose");
	}
}
