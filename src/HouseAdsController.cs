/*
 * Fetches a JSON list of house ads once per wake and picks one at random, weighted by each entry's
 * Prob. It then builds the ad's store links and starts its icon loader. The request is made in
 * Awake only when the device reports a network connection. Update polls the request and, when it
 * completes without error, parses the array once. HasHouseAds becomes true once an ad is set, and
 * HasHouseAdsIcon once the loader reports the image.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Loads the house-ads list from the ads server, picks one ad weighted by its prob and loads its
/// icon. Nothing is picked while offline or when the request fails.
/// </summary>
public class HouseAdsController : MonoBehaviour {

	private const string houseAdsURL = "https://ads.example/houseads/";
	private const string houseAdsFile = "houseads_and_v1.json";
	private const string storeURL = "https://play.google.com/store/apps/details?id=";

	private WWW www;
	private ImageLoader imageLoader;

	public HouseAd HouseAd { get; private set; }

	public bool HasHouseAds {
		get { return null != HouseAd; }
	}

	/// <summary>
	/// Polling drives the icon download, see ImageLoader.IsImageLoaded.
	/// </summary>
	public bool HasHouseAdsIcon {
		get { return null != imageLoader && imageLoader.IsImageLoaded (); }
	}

	public Sprite houseAdIcon {
		get { return imageLoader.sprite; }
	}

	public Texture2D houseAdIconTex {
		get { return imageLoader.sprite.texture; }
	}

	public void Awake() {
		if (IsInternetReachable ()) {
			www = new WWW (houseAdsURL + houseAdsFile);
		}
	}

	public void Update() {
		// The request is dropped after it finishes, so this block runs at most once per wake.
		if (null != www && www.isDone) {
			if (string.IsNullOrEmpty (www.error)) {
				PickHouseAd (JSON.Parse (www.text).AsArray);
			}
			// Cleared on success and on error alike, so a failed request is not retried.
			www = null;
		}
	}

	private void PickHouseAd(JSONArray ads) {
		HouseAd[] houseAds = new HouseAd[ads.Count];
		float sum = 0f;
		for (int i = 0; i < houseAds.Length; i++) {
			houseAds[i] = new HouseAd (ads[i]);
			sum += houseAds[i].Prob;
		}
		// An empty list, or weights that add up to zero or less, leaves HouseAd null.
		if (0f >= sum) {
			return;
		}

		float value = UnityEngine.Random.value * sum;
		for (int i = 0; i < houseAds.Length; i++) {
			// Weighted pick: with probs 1 and 3 and a value of 2.5, entry 0 fails (2.5 ≥ 1), the
			// value drops to 1.5, and entry 1 wins (1.5 < 3). The last-index test also picks the
			// final entry when the value reaches the sum.
			if (value < houseAds[i].Prob || i == houseAds.Length - 1) {
				SetHouseAd (houseAds[i]);
				return;
			}
			value -= houseAds[i].Prob;
		}
	}

	private void SetHouseAd(HouseAd houseAd) {
		houseAd.StoreURLExit = GetStoreURL (houseAd.BundleId, "exit");
		houseAd.StoreURLInt = GetStoreURL (houseAd.BundleId, "interstitial");
		houseAd.StoreURLIcon = GetStoreURL (houseAd.BundleId, "icon");
		HouseAd = houseAd;
		// The icon file is named after the bundle id and fetched from the same base address as the
		// list.
		imageLoader = new ImageLoader (houseAd.BundleId + ".png", houseAdsURL);
	}

	private string GetStoreURL(string bundleId, string placement) {
		// The bundle id and the placement name are appended to the store base, so each placement
		// gets its own link.
		return storeURL + bundleId + "&referrer=utm_source%3Dhouseads%26utm_medium%3D" + placement;
	}

	private bool IsInternetReachable() {
		// Any other reachability means no network, and the list is never requested.
		return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
	}
}
