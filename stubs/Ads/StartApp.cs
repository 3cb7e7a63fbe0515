// Stand-in for the StartApp ads SDK: banner and interstitial calls print; a requested ad arrives on a later frame, or fails offline; a shown ad hides on the next frame.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }

		public enum BannerPosition { TOP }

		public interface AdEventListener
		{
			void onReceiveAd();
			void onFailedToReceiveAd();
		}

		public interface AdDisplayListener
		{
			void adHidden();
			void adDisplayed();
			void adClicked();
		}

		public static void addBanner(BannerType bannerType, BannerPosition position) {
			Debug.Log("StartApp: banner " + bannerType + (Application.Offline ? " failed to load: no network" : " shown at " + position));
		}

		public static void removeBanner(BannerPosition position) {
			Debug.Log("StartApp: banner at " + position + " removed");
		}

		public static void loadAd() {
			Debug.Log("StartApp: load ad");
		}

		public static void loadAd(AdEventListener listener) {
			Debug.Log("StartApp: load ad");
			EngineHost.Later(1, Application.Offline ? listener.onFailedToReceiveAd : listener.onReceiveAd);
		}

		public static void showAd(AdDisplayListener listener) {
			Debug.Log("StartApp: ad shown");
			listener.adDisplayed();
			EngineHost.Later(1, listener.adHidden);
		}

		public static bool onBackPressed(string gameObjectName) {
			return false;
		}
	}
}

public static class StartAppWrapperiOS
{
	public static bool isAdReady() {
		return false;
	}
}
