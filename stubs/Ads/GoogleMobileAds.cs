// Stand-in for the Google Mobile Ads SDK: banner and interstitials that print; a shown interstitial closes on the next frame; offline nothing loads.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// The device ID is ignored, so the built request carries no test devices, unlike the
			/// real builder, which adds the ID to the request.
			/// </summary>
			public Builder AddTestDevice(string deviceId) {
				return this;
			}

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		private readonly string adUnitId;
		private readonly AdPosition position;
		private bool isLoaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) {
			// Loading finishes at once and raises no load events, unlike the real SDK, which loads
			// asynchronously and reports the result through events.
			isLoaded = !Application.Offline;
			Debug.Log("AdMob: banner " + adUnitId + (isLoaded ? " loaded and shown at " + position : " failed to load: no network"));
		}

		public void Show() {
			Debug.Log("AdMob: banner " + adUnitId + (isLoaded ? " shown" : " has no ad to show"));
		}

		public void Hide() {
			Debug.Log("AdMob: banner " + adUnitId + " hidden");
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdClosed;

		private readonly string adUnitId;
		private bool isLoaded;
		private bool isShowing;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			isLoaded = !Application.Offline;
			Debug.Log("AdMob: interstitial " + adUnitId + (isLoaded ? " loaded" : " failed to load: no network"));
		}

		public bool IsLoaded() {
			return isLoaded;
		}

		public void Show() {
			if (!isLoaded) {
				Debug.Log("AdMob: interstitial " + adUnitId + " is not loaded");
				return;
			}
			Debug.Log("AdMob: interstitial " + adUnitId + " shown");
			isLoaded = false;
			isShowing = true;
			EngineHost.Later(1, Close);
		}

		public void Destroy() {
			isLoaded = false;
			isShowing = false;
		}

		private void Close() {
			if (isShowing) {
				isShowing = false;
				Debug.Log("AdMob: interstitial " + adUnitId + " closed");
				if (OnAdClosed != null) {
					OnAdClosed(this, EventArgs.Empty);
				}
			}
		}
	}
}
