// Stand-in for the Tapjoy SDK: connected from the start unless offline; placement content is ready on the frame after a request and a shown video ends a second
// later, closed before the end under STANDIN_VIDEO_CLOSED=1.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
#pragma warning disable 67
		/// <summary>
		/// The connect events are never raised here, unlike the real SDK, which raises them once
		/// Tapjoy.Connect has finished.
		/// </summary>
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<string> OnVideoError;
#pragma warning restore 67
		public static event Action OnVideoStart;
		public static event Action OnVideoComplete;

		/// <summary>
		/// No Connect call is needed here: this follows only the offline flag, whereas the real SDK
		/// reports false until it has connected.
		/// </summary>
		public static bool IsConnected {
			get { return !Application.Offline; }
		}

		public static void SetUserLevel(int userLevel) {
			Debug.Log("Tapjoy: user level " + userLevel);
		}

		public static void TrackEvent(string name, long value) {
			Debug.Log("Tapjoy: event " + name + " = " + value);
		}

		internal static void VideoStarted() {
			if (OnVideoStart != null) {
				OnVideoStart();
			}
		}

		internal static void VideoCompleted() {
			if (OnVideoComplete != null) {
				OnVideoComplete();
			}
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
#pragma warning disable 67
		public static event Action<TJPlacement, string> OnRequestFailure;
#pragma warning restore 67
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;

		private readonly string name;
		private bool isContentReady;

		private TJPlacement(string name) {
			this.name = name;
		}

		public static TJPlacement CreatePlacement(string placementName) {
			return new TJPlacement(placementName);
		}

		public string GetName() {
			return name;
		}

		public bool IsContentReady() {
			return isContentReady;
		}

		/// <summary>
		/// A request succeeds even when offline, and OnRequestFailure is never raised.
		/// </summary>
		public void RequestContent() {
			Debug.Log("Tapjoy: request content " + name);
			EngineHost.Later(1, () => {
				isContentReady = true;
				Raise(OnRequestSuccess);
				Raise(OnContentReady);
			});
		}

		public void ShowContent() {
			if (!isContentReady) {
				return;
			}
			isContentReady = false;
			bool completed = Environment.GetEnvironmentVariable("STANDIN_VIDEO_CLOSED") != "1";
			Debug.Log("Tapjoy: playing video " + name);
			Raise(OnContentShow);
			Tapjoy.VideoStarted();
			EngineHost.After(1f, () => {
				Debug.Log("Tapjoy: video " + name + (completed ? " watched to the end" : " closed before the end"));
				if (completed) {
					Tapjoy.VideoCompleted();
				}
				Raise(OnContentDismiss);
			});
		}

		public override string ToString() {
			return name;
		}

		private void Raise(Action<TJPlacement> e) {
			if (e != null) {
				e(this);
			}
		}
	}
}
