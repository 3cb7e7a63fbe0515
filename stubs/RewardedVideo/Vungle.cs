// Stand-in for the Vungle rewarded video SDK: an ad is playable on the frame after init (none offline) and after each view; a view ends a second after playAd,
// closed before the end under STANDIN_VIDEO_CLOSED=1.
using System;
using UnityEngine;

public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	public static event Action<string, bool> adPlayableEvent;
	public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string appId, string[] placements) {
		Debug.Log("Vungle: init " + appId);
		if (Application.Offline) {
			return;
		}
		EngineHost.Later(1, () => {
			foreach (string placement in placements) {
				Playable(placement);
			}
		});
	}

	public static void playAd(string placement) {
		bool completed = Environment.GetEnvironmentVariable("STANDIN_VIDEO_CLOSED") != "1";
		Debug.Log("Vungle: playing video ad " + placement);
		EngineHost.After(1f, () => {
			Debug.Log("Vungle: video ad " + placement + (completed ? " watched to the end" : " closed before the end"));
			if (onAdFinishedEvent != null) {
				onAdFinishedEvent(placement, new AdFinishedEventArgs { IsCompletedView = completed });
			}
			Playable(placement);
		});
	}

	private static void Playable(string placement) {
		if (adPlayableEvent != null) {
			adPlayableEvent(placement, true);
		}
	}
}
