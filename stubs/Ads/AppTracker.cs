// Stand-in for the Leadbolt AppTracker SDK, old (AppTrackerUnitySDK) and new (global, with events raised on later frames).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppTrackerUnitySDK
{
	/// <summary>
	/// Caching a placement makes it ready at once (not offline); showing it uses it up.
	/// </summary>
	public static class AppTrackerAndroid
	{
		private static readonly HashSet<string> ready = new HashSet<string>();

		public static void startSession(string appKey, bool registerPush) {
			Debug.Log("AppTracker: session started");
		}

		public static void loadModuleToCache(string placement) {
			if (Application.Offline) {
				Debug.Log("AppTracker: " + placement + " failed: no network");
				return;
			}
			Debug.Log("AppTracker: " + placement + " cached");
			ready.Add(placement);
		}

		public static bool isAdReady(string placement) {
			return ready.Contains(placement);
		}

		public static void loadModule(string placement) {
			Debug.Log("AppTracker: " + placement + " shown");
			ready.Remove(placement);
		}

		public static void destroyModule() {
			Debug.Log("AppTracker: module closed");
		}
	}
}

/// <summary>
/// A cached placement reports so (or, offline, its failure) on the next frame; a shown one loads on the next frame, then its
/// media finishes (fully watched) and it closes a second later.
/// </summary>
public static class AppTrackerAndroid
{
	public static event Action<string> onModuleCachedEvent;
	public static event Action<string> onModuleLoadedEvent;
	public static event Action<string> onModuleClosedEvent;
	public static event Action<string, string, bool> onModuleFailedEvent;
	public static event Action<bool> onMediaFinishedEvent;

	public static void startSession(string appKey) {
		Debug.Log("AppTracker: session started");
	}

	public static void loadModuleToCache(string placement) {
		Debug.Log("AppTracker: cache " + placement);
		EngineHost.Later(1, () => {
			if (!Application.Offline) {
				Raise(onModuleCachedEvent, placement);
			} else if (onModuleFailedEvent != null) {
				onModuleFailedEvent(placement, "no network", true);
			}
		});
	}

	public static void loadModule(string placement) {
		Debug.Log("AppTracker: show " + placement);
		EngineHost.Later(1, () => Raise(onModuleLoadedEvent, placement));
		EngineHost.After(1f, () => {
			if (onMediaFinishedEvent != null) {
				onMediaFinishedEvent(true);
			}
			Raise(onModuleClosedEvent, placement);
		});
	}

	private static void Raise(Action<string> e, string placement) {
		if (e != null) {
			e(placement);
		}
	}
}
