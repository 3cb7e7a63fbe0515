/*
 * Picks one of four ad providers for each ad type by a weighted random draw and forwards every
 * AdsProvider call to the one picked. The weights start as the field defaults. After the first run
 * they are replaced from SecurePlayerPrefs, or from a JSON node passed to SetProb, and each ad
 * type's group is normalized to sum to 1 and saved. The constructor loads the weights and draws
 * the entry and banner providers. The interstitial provider is drawn again on each
 * LoadInterstitialAd and after ShowAlternativeInterstitialAd, so ShowInterstitialAd shows whatever
 * the latest of those picked.
 */
using UnityEngine;
using SimpleJSON;

public class AdsBalancerIOS : AdsProvider {
	
	/// <summary>
	/// Flag that the weights have been saved at least once; LoadProb reads the stored weights only
	/// when it is nonzero.
	/// </summary>
	const string NOT_FIRST_TIME = "notFirstTime";
	const string LEADBOLT_ENTRY_PROB = "leadboltEntryProb";
	const string LEADBOLT_INTERSTITIAL_PROB = "leadboltInterstitialProb";
	const string STARTAPP_ENTRY_PROB = "startappEntryProb";
	const string STARTAPP_INTERSTITIAL_PROB = "startappInterstitialProb";
	const string STARTAPP_BANNER_PROB = "startappBannerProb";
	const string ADMOB_ENTRY_PROB = "admobEntryProb";
	const string ADMOB_INTERSTITIAL_PROB = "admobInterstitialProb";
	const string ADMOB_BANNER_PROB = "admobBannerProb";
	const string DRAVODEX_ENTRY_PROB = "dravodexEntryProb";
	const string DRAVODEX_INTERSTITIAL_PROB = "dravodexInterstitialProb";
	
	AdsProvider	startapp;
	AdsProvider leadbolt;
	AdsProvider admob;
	AdsProvider dravodex;
	
	/// <summary>
	/// The current picks that the interface calls are forwarded to; they start as admob, so none is
	/// null before the first draw.
	/// </summary>
	AdsProvider currEntryAdProvider;
	AdsProvider currInterstitialAdProvider;
	AdsProvider currentBannerAdProvider;
	
	/// <summary>
	/// First-run defaults: entry and banner go only to admob, and the interstitial weights 1 and
	/// 0.005 become about 0.995 and 0.005 once normalized.
	/// </summary>
	float leadboltEntryProb = 0;
	float leadboltIntProb = 0;
	float startappEntryProb = 0;
	float startappIntProb = 0;
	float startappBannerProb = 0;
	
	float admobEntryProb = 1;
	float admobIntProb = 1;
	float admobBannerProb = 1;
	
	float dravodexEntryProb = 0;
	float dravodexIntProb = 0.005f;
	
	public AdsBalancerIOS () {
		startapp = new StartAppIOS ();
		leadbolt = new LeadboltIOS ();
		admob = new AdMobIOS ();
		// Needs a scene object tagged DRAVODEX_ADS with a DravodexAds component.
		// FindGameObjectWithTag returns null when none exists, so the constructor would throw.
		dravodex = GameObject.FindGameObjectWithTag (Tags.DRAVODEX_ADS).GetComponent<DravodexAds> ();
				
		currEntryAdProvider = admob;
		currInterstitialAdProvider = admob;
		currentBannerAdProvider = admob;
		
		// LoadProb must run before the draws, because the draws read the weight fields.
		LoadProb ();
		ChooseEntryAdProvider ();
		ChooseBannerAdProvider ();
	}
	
	/// <summary>
	/// On the first run the defaults are saved without normalizing, so in that session the fields
	/// keep their raw values; they are normalized when read back on a later launch.
	/// </summary>
	void LoadProb () {
		if (SecurePlayerPrefs.GetInt (NOT_FIRST_TIME, 0) == 0) {
			SaveProb ();
		} else {
			// A missing key reads as 0, and NormalizeProb then gives an all-zero group equal
			// shares.
			leadboltEntryProb = SecurePlayerPrefs.GetFloat (LEADBOLT_ENTRY_PROB, 0.0f);
			leadboltIntProb = SecurePlayerPrefs.GetFloat (LEADBOLT_INTERSTITIAL_PROB, 0.0f);
			startappEntryProb = SecurePlayerPrefs.GetFloat (STARTAPP_ENTRY_PROB, 0.0f);
			startappIntProb = SecurePlayerPrefs.GetFloat (STARTAPP_INTERSTITIAL_PROB, 0.0f);
			startappBannerProb = SecurePlayerPrefs.GetFloat (STARTAPP_BANNER_PROB, 0.0f);
			admobEntryProb = SecurePlayerPrefs.GetFloat (ADMOB_ENTRY_PROB, 0.0f);
			admobIntProb = SecurePlayerPrefs.GetFloat (ADMOB_INTERSTITIAL_PROB, 0.0f);
			admobBannerProb = SecurePlayerPrefs.GetFloat (ADMOB_BANNER_PROB, 0.0f);
			dravodexEntryProb = SecurePlayerPrefs.GetFloat (DRAVODEX_ENTRY_PROB, 0.0f);
			dravodexIntProb = SecurePlayerPrefs.GetFloat (DRAVODEX_INTERSTITIAL_PROB, 0.0f);
			
			NormalizeProb ();
			PrintProbs ();
		}
	}
	
	/// <summary>
	/// Reads the lb, sa, am and nn weights from the entry and inter groups, and the sa and am
	/// weights from the banner group. It passes the game-over settings and the rewvid node to
	/// components on the GAME_CONTROLLER object, then normalizes, logs and saves in that order.
	/// </summary>
	public void SetProb (JSONNode node) {
		leadboltEntryProb = node["entry"]["lb"].AsFloat;
		leadboltIntProb = node["inter"]["lb"].AsFloat;
		startappEntryProb = node["entry"]["sa"].AsFloat;
		startappIntProb = node["inter"]["sa"].AsFloat;
		startappBannerProb = node["banner"]["sa"].AsFloat;
		admobEntryProb = node["entry"]["am"].AsFloat;
		admobIntProb = node["inter"]["am"].AsFloat;
		admobBannerProb = node["banner"]["am"].AsFloat;
		dravodexEntryProb = node["entry"]["nn"].AsFloat;
		dravodexIntProb = node["inter"]["nn"].AsFloat;
		// FindGameObjectWithTag returns null when no object has the tag, so this line throws in
		// that case, before the weights are saved.
		GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<AdsController> ().gameOverGUI.SetGameOverAdsProps (node ["goprop"] ["goaprob"].AsFloat, node ["goprop"] ["goaafter"].AsFloat);
		
		// set Rewarded Video Ads prefs
		GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<RewardedVideoAdsController> ().SetRewardedVideoPrefs (node ["rewvid"]);
		
		NormalizeProb ();
		PrintProbs ();
		// Saving after normalizing means the stored weights already sum to 1 in each group.
		SaveProb ();
	}
	
	/// <summary>
	/// Scales each group so its weights sum to 1. Example: entry weights 1, 1, 2, 0 give a factor
	/// of 0.25 and become 0.25, 0.25, 0.5, 0. A group that sums to 0 is set to equal shares
	/// instead, which also avoids dividing by zero.
	/// </summary>
	void NormalizeProb () {
		float sum = leadboltEntryProb + startappEntryProb + admobEntryProb + dravodexEntryProb;
		if (sum == 0) {
			leadboltEntryProb = 0.25f;
			startappEntryProb = 0.25f;
			admobEntryProb = 0.25f;
			dravodexEntryProb = 0.25f;
		} else {
			float factor = 1 / sum;
			leadboltEntryProb *= factor;
			startappEntryProb *= factor;
			admobEntryProb *= factor;
			dravodexEntryProb *= factor;
		}
		
		sum = leadboltIntProb + startappIntProb + admobIntProb + dravodexIntProb;
		if (sum == 0) {
			leadboltIntProb = 0.25f;
			startappIntProb = 0.25f;
			admobIntProb = 0.25f;
			dravodexIntProb = 0.25f;
		} else {
			float factor = 1 / sum;
			leadboltIntProb *= factor;
			startappIntProb *= factor;
			admobIntProb *= factor;
			dravodexIntProb *= factor;
		}
		
		// The banner draw chooses only between startapp and admob, so only these two weights form
		// the group.
		sum = startappBannerProb + admobBannerProb;
		if (sum == 0) {
			startappBannerProb = 0.5f;
			admobBannerProb = 0.5f;
		} else {
			float factor = 1 / sum;
			startappBannerProb *= factor;
			admobBannerProb *= factor;
		}
		
	}
	
	void PrintProbs () {
		Debug.Log ("lbentryprob: " + leadboltEntryProb);
		Debug.Log ("lbintprob: " + leadboltIntProb);
		Debug.Log ("saentryprob: " + startappEntryProb);
		Debug.Log ("saintprob: " + startappIntProb);
		Debug.Log ("sabanprob: " + startappBannerProb);
		Debug.Log ("amentryprob: " + admobEntryProb);
		Debug.Log ("amintprob: " + admobIntProb);
		Debug.Log ("ambanprob: " + admobBannerProb);
		Debug.Log ("nnentryprob: " + dravodexEntryProb);
		Debug.Log ("nnintprob: " + dravodexIntProb);
	}
	
	/// <summary>
	/// Writes the first-run flag together with the weights, so later launches take the reading
	/// branch of LoadProb.
	/// </summary>
	void SaveProb () {
		SecurePlayerPrefs.SetInt (NOT_FIRST_TIME, 1);
		SecurePlayerPrefs.SetFloat (LEADBOLT_ENTRY_PROB, leadboltEntryProb);
		SecurePlayerPrefs.SetFloat (LEADBOLT_INTERSTITIAL_PROB, leadboltIntProb);
		SecurePlayerPrefs.SetFloat (STARTAPP_ENTRY_PROB, startappEntryProb);
		SecurePlayerPrefs.SetFloat (STARTAPP_INTERSTITIAL_PROB, startappIntProb);
		SecurePlayerPrefs.SetFloat (STARTAPP_BANNER_PROB, startappBannerProb);
		SecurePlayerPrefs.SetFloat (ADMOB_ENTRY_PROB, admobEntryProb);
		SecurePlayerPrefs.SetFloat (ADMOB_INTERSTITIAL_PROB, admobIntProb);
		SecurePlayerPrefs.SetFloat (ADMOB_BANNER_PROB, admobBannerProb);
		SecurePlayerPrefs.SetFloat (DRAVODEX_ENTRY_PROB, dravodexEntryProb);
		SecurePlayerPrefs.SetFloat (DRAVODEX_INTERSTITIAL_PROB, dravodexIntProb);
		
		SecurePlayerPrefs.Save ();
	}
	
	/// <summary>
	/// This is a cumulative draw in the order StartApp, Leadbolt, AdMob, with the remainder going
	/// to Dravodex. With weights 0.2, 0.3 and 0.4, a value of 0.45 picks Leadbolt because 0.2 ≤
	/// 0.45 &lt; 0.5.
	/// </summary>
	void ChooseEntryAdProvider () {
		float value = UnityEngine.Random.value;
		if (value < startappEntryProb) {
			currEntryAdProvider = startapp;
		} else if (value < startappEntryProb + leadboltEntryProb) {
			currEntryAdProvider = leadbolt;
		} else if (value < startappEntryProb + leadboltEntryProb + admobEntryProb) {
			currEntryAdProvider = admob;
		} else {
			currEntryAdProvider = dravodex;
		}
	}
	
	/// <summary>
	/// Two-way draw: a value below the startapp weight picks startapp, and anything else picks
	/// admob. With weights 0.3 and 0.7, a value of 0.25 picks startapp and 0.6 picks admob.
	/// </summary>
	void ChooseBannerAdProvider () {
		float value = UnityEngine.Random.value;
		if (value < startappBannerProb) {
			currentBannerAdProvider = startapp;
		} else {
			currentBannerAdProvider = admob;
		}
	}
	
	/// <summary>
	/// Same cumulative order as the entry draw. It draws again whenever the Dravodex band is hit
	/// while Dravodex has nothing loaded; after 20 such draws the current provider is kept.
	/// </summary>
	void ChooseInterstitialAdProvider () {
		// Example with weights 0, 0, 0.995, 0.005: a value of 0.997 falls past 0.995 into the
		// Dravodex band. If Dravodex has nothing loaded, the loop draws again instead of picking
		// it.
		bool searching = true;
		int draws = 0;
		do {
			float value = UnityEngine.Random.value;
			if (value < startappIntProb) {
				currInterstitialAdProvider = startapp;
				searching = false;
			} else if (value < startappIntProb + leadboltIntProb) {
				currInterstitialAdProvider = leadbolt;
				searching = false;
			} else if (value < startappIntProb + leadboltIntProb + admobIntProb) {
				currInterstitialAdProvider = admob;
				searching = false;
			} else {
				if (dravodex.IsInterstitialAdLoaded ()) {
					currInterstitialAdProvider = dravodex;
					searching = false;
				}
			}
		} while (searching && ++draws < 20);
	}
	
	void AdsProvider.ShowBanner () {
		currentBannerAdProvider.ShowBanner ();
	}
	
	void AdsProvider.HideBanner () {
		currentBannerAdProvider.HideBanner ();
	}
	
	/// <summary>
	/// Keeps the current entry provider while it has an ad loaded, so a cached ad is not dropped;
	/// otherwise it draws again before asking for a load.
	/// </summary>
	void AdsProvider.LoadEntryAd () {
		if (!currEntryAdProvider.IsEntryAdLoaded ()) {
			ChooseEntryAdProvider ();
		}
		currEntryAdProvider.LoadEntryAd ();
	}
	
	void AdsProvider.CancelEntryAd () {
		currEntryAdProvider.CancelEntryAd ();
	}
	
	void AdsProvider.ShowEntryAd () {
		currEntryAdProvider.ShowEntryAd ();
	}
	
	void AdsProvider.LoadInterstitialAd () {
		Debug.Log ("LOAD INTERSTITIAL AD()");
		// Drawing on every load means ShowInterstitialAd uses the provider chosen here, or by
		// ShowAlternativeInterstitialAd if that ran later.
		ChooseInterstitialAdProvider ();
		// The Dravodex branch picks that provider only when it reports loaded, so this load call
		// is never made for it.
		if (!currInterstitialAdProvider.IsInterstitialAdLoaded ()) {
			currInterstitialAdProvider.LoadInterstitialAd ();
		}
	}
	
	void AdsProvider.ShowInterstitialAd () {
		Debug.Log ("SHOW INTERSTITIAL AD()");
		currInterstitialAdProvider.ShowInterstitialAd ();
	}
	
	/// <summary>
	/// Ignores the weights: shows a loaded interstitial from startapp, else from admob, then draws
	/// again. Nothing happens when neither provider is loaded.
	/// </summary>
	public void ShowAlternativeInterstitialAd () {
		if (startapp.IsInterstitialAdLoaded ()) {
			startapp.ShowInterstitialAd ();
			ChooseInterstitialAdProvider ();
		} else if (admob.IsInterstitialAdLoaded ()) {
			admob.ShowInterstitialAd ();
			ChooseInterstitialAdProvider ();
		}
	}
	
	/// <summary>
	/// Visibility is always taken from leadbolt, whichever provider is current.
	/// </summary>
	bool AdsProvider.IsAdVisible () {
		return leadbolt.IsAdVisible ();
	}
	
	bool AdsProvider.IsEntryAdLoaded () {
		return currEntryAdProvider.IsEntryAdLoaded ();
	}
	
	bool AdsProvider.IsInterstitialAdLoaded () {
		return currInterstitialAdProvider.IsInterstitialAdLoaded ();
	}

    /// <summary>
    /// Closing likewise goes only to leadbolt.
    /// </summary>
    void AdsProvider.CloseVisibleAds()
    {
        leadbolt.CloseVisibleAds();
    }

}
