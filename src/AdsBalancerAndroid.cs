/*
 * Implements AdsProvider by forwarding each call to one of four providers picked by weighted
 * random draws, with separate weights for entry, interstitial and banner ads. Weights come from
 * first-run defaults or from SecurePlayerPrefs, or from a JSON node through SetProb, which
 * normalizes, logs and stores them. The constructor loads weights before drawing the entry and
 * banner providers. The interstitial provider starts as admob and is redrawn when it has nothing
 * loaded at load time, and after every show. Visibility queries and closing always go to leadbolt.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class AdsBalancerAndroid : AdsProvider {
	/// <summary>
	/// SecurePlayerPrefs keys. Once this flag is 1, LoadProb reads the stored weights instead of
	/// saving the defaults.
	/// </summary>
	private const string NOT_FIRST_TIME = "notFirstTime";
	private const string LEADBOLT_ENTRY_PROB = "leadboltEntryProb";
	private const string LEADBOLT_INTERSTITIAL_PROB = "leadboltInterstitialProb";
	private const string STARTAPP_ENTRY_PROB = "startappEntryProb";
	private const string STARTAPP_INTERSTITIAL_PROB = "startappInterstitialProb";
	private const string STARTAPP_BANNER_PROB = "startappBannerProb";
	private const string ADMOB_ENTRY_PROB = "admobEntryProb";
	private const string ADMOB_INTERSTITIAL_PROB = "admobInterstitialProb";
	private const string ADMOB_BANNER_PROB = "admobBannerProb";
	private const string DRAVODEX_ENTRY_PROB = "dravodexEntryProb";
	private const string DRAVODEX_INTERSTITIAL_PROB = "dravodexInterstitialProb";
	
	private AdsProvider startapp;
	private AdsProvider leadbolt;
	private AdsProvider admob;
    private AdsProvider dravodex;
	
	/// <summary>
	/// Current targets for forwarded calls. The constructor seeds them, then the chooser methods
	/// replace them.
	/// </summary>
	private AdsProvider currEntryAdProvider;
	private AdsProvider currInterstitialAdProvider;
    private AdsProvider currentBannerAdProvider;
	
	/// <summary>
	/// These are the first-run weights. On the first run only, LoadProb saves and uses them without
	/// normalizing. Entry weights then sum to 0.5, so draws of 0.5 or more in ChooseEntryAdProvider
	/// fall through to dravodex.
	/// </summary>
	private float leadboltEntryProb = 0.5f;
	
	private float leadboltIntProb;
	private float startappEntryProb;
	private float startappIntProb;
	private float startappBannerProb;
	private float admobEntryProb;
	/// <summary>
	/// The first-run interstitial weights sum to 1.005 and are saved unnormalized. admob's band is
	/// then the whole of [0,1), so dravodex is reached only on a draw of exactly 1.0.
	/// </summary>
	private float admobIntProb = 1f;
	/// <summary>
	/// With startappBannerProb at 0 on first run, every banner draw picks admob.
	/// </summary>
	private float admobBannerProb = 1f;
    private float dravodexEntryProb;
    private float dravodexIntProb = 0.005f;
	
	/// <summary>
	/// LoadProb runs before the choosers so the draws use the loaded weights, not the field
	/// defaults.
	/// </summary>
	public AdsBalancerAndroid(GameObject gameObject) {
		startapp = new StartAppAndroid();
		leadbolt = new LeadboltAndroid();
		admob = new AdMobAndroid();
        // An object tagged DRAVODEX_ADS carrying DravodexAds must exist when the balancer is
        // built, or this line throws.
        dravodex = GameObject.FindGameObjectWithTag(Tags.DRAVODEX_ADS).GetComponent<DravodexAds>();
		
		currEntryAdProvider = leadbolt;
		currInterstitialAdProvider = admob;
        currentBannerAdProvider = admob;

		LoadProb();	
		ChooseEntryAdProvider();
		ChooseBannerAdProvider();
	}
	
	/// <summary>
	/// The first run stores the defaults, which also sets the flag. Later runs read each key with a
	/// fallback of 0 and then normalize, so a group whose stored weights are all 0 becomes even.
	/// </summary>
	private void LoadProb() {
		if (SecurePlayerPrefs.GetInt(NOT_FIRST_TIME, 0) == 0) {
			SaveProb();
		} else {
			leadboltEntryProb = SecurePlayerPrefs.GetFloat(LEADBOLT_ENTRY_PROB, 0f);
			leadboltIntProb = SecurePlayerPrefs.GetFloat(LEADBOLT_INTERSTITIAL_PROB, 0f);
			startappEntryProb = SecurePlayerPrefs.GetFloat(STARTAPP_ENTRY_PROB, 0f);
			startappIntProb = SecurePlayerPrefs.GetFloat(STARTAPP_INTERSTITIAL_PROB, 0f);
            startappBannerProb = SecurePlayerPrefs.GetFloat(STARTAPP_BANNER_PROB, 0f);
			admobEntryProb = SecurePlayerPrefs.GetFloat(ADMOB_ENTRY_PROB, 0f);
			admobIntProb = SecurePlayerPrefs.GetFloat(ADMOB_INTERSTITIAL_PROB, 0f);
            admobBannerProb = SecurePlayerPrefs.GetFloat(ADMOB_BANNER_PROB, 0f);
			dravodexEntryProb = SecurePlayerPrefs.GetFloat(DRAVODEX_ENTRY_PROB, 0f);
			dravodexIntProb = SecurePlayerPrefs.GetFloat(DRAVODEX_INTERSTITIAL_PROB, 0f);
			
			NormalizeProb();
		}
	}
	
	/// <summary>
	/// Reads node["entry"], node["inter"] and node["banner"] under the keys lb, sa, am and nn. It
	/// also passes game-over and rewarded-video settings to components on the
	/// GAME_CONTROLLER-tagged object. Saving comes after normalizing, so stored weights are always
	/// normalized.
	/// </summary>
	public void SetProb(JSONNode node) {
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
		GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<AdsController>().gameOverGUI.SetGameOverAdsProps(node["goprop"]["goaprob"].AsFloat, node["goprop"]["goaafter"].AsFloat);
		GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<RewardedVideoAdsController>().SetRewardedVideoPrefs(node["rewvid"]);

		NormalizeProb();
		PrintProbs ();
		SaveProb();
	}

    private void NormalizeProb() {
        // Normalize probabilities for current prov. combination
        float sumCurr = leadboltEntryProb + startappEntryProb + admobEntryProb + dravodexEntryProb;
        // With four providers, even weights of 1/6 sum to 2/3. The entry chooser then gives
        // startapp, leadbolt and admob 1/6 each, and dravodex the remaining 1/2.
        float even = 1f / 6f;

        // The same fallback holds for interstitials: startapp, leadbolt and admob get 1/6 each,
        // and draws of 0.5 or more go to dravodex if it is loaded.
        if (sumCurr == 0) {
            leadboltEntryProb = even;
            startappEntryProb = even;
            admobEntryProb = even;
            dravodexEntryProb = even;
        } else {
            // Example: entry weights lb 2, sa 1, am 1, nn 0 sum to 4 and become 0.5, 0.25, 0.25
            // and 0.
            float normCurr = 1f / sumCurr;
            leadboltEntryProb *= normCurr;
            startappEntryProb *= normCurr;
            admobEntryProb *= normCurr;
            dravodexEntryProb *= normCurr;
        }

        sumCurr = leadboltIntProb + startappIntProb + admobIntProb + dravodexIntProb;
        if (sumCurr == 0) {
            leadboltIntProb = even;
            startappIntProb = even;
            admobIntProb = even;
            dravodexIntProb = even;
        } else {
            float normCurr = 1f / sumCurr;
            leadboltIntProb *= normCurr;
            startappIntProb *= normCurr;
            admobIntProb *= normCurr;
            dravodexIntProb *= normCurr;
        }

        // Only two banner providers, so an all-zero group splits evenly. Example: sa 3, am 1
        // becomes 0.75 and 0.25.
        sumCurr = startappBannerProb + admobBannerProb;
        if (sumCurr == 0) {
            startappBannerProb = 0.5f;
            admobBannerProb = 0.5f;
        } else {
            float normCurr = 1f / sumCurr;
            startappBannerProb *= normCurr;
            admobBannerProb *= normCurr;
        }
    }

    private void PrintProbs() {
        Debug.Log("lbentryprob: " + leadboltEntryProb);
		Debug.Log("lbintprob: " + leadboltIntProb);
        Debug.Log("saentryprob: " + startappEntryProb);
        Debug.Log("saintprob: " + startappIntProb);
        Debug.Log("sabanprob: " + startappBannerProb);
        Debug.Log("amentryprob: " + admobEntryProb);
        Debug.Log("amintprob: " + admobIntProb);
        Debug.Log("ambanprob: " + admobBannerProb);
        Debug.Log("nnentryprob: " + dravodexEntryProb);
        Debug.Log("nnintprob: " + dravodexIntProb);
    }

	/// <summary>
	/// Writes the flag and all ten weights, and Save then persists them together.
	/// </summary>
	private void SaveProb() {
		SecurePlayerPrefs.SetInt(NOT_FIRST_TIME, 1);
		SecurePlayerPrefs.SetFloat(LEADBOLT_ENTRY_PROB, leadboltEntryProb);
		SecurePlayerPrefs.SetFloat(LEADBOLT_INTERSTITIAL_PROB, leadboltIntProb);
		SecurePlayerPrefs.SetFloat(STARTAPP_ENTRY_PROB, startappEntryProb);
		SecurePlayerPrefs.SetFloat(STARTAPP_INTERSTITIAL_PROB, startappIntProb);
        SecurePlayerPrefs.SetFloat(STARTAPP_BANNER_PROB, startappBannerProb);
		SecurePlayerPrefs.SetFloat(ADMOB_ENTRY_PROB, admobEntryProb);
		SecurePlayerPrefs.SetFloat(ADMOB_INTERSTITIAL_PROB, admobIntProb);
        SecurePlayerPrefs.SetFloat(ADMOB_BANNER_PROB, admobBannerProb);
        SecurePlayerPrefs.SetFloat(DRAVODEX_ENTRY_PROB, dravodexEntryProb);
		SecurePlayerPrefs.SetFloat(DRAVODEX_INTERSTITIAL_PROB, dravodexIntProb);
		SecurePlayerPrefs.Save();
	}

	// Chooser methods
	private void ChooseEntryAdProvider() {
		// Bands are cumulative in the order startapp, leadbolt, admob. Any value at or above their
		// sum, including 1.0, goes to dravodex.
		float value = UnityEngine.Random.value;
		if (value < startappEntryProb) {
			currEntryAdProvider = startapp;
		} else if (value < (startappEntryProb + leadboltEntryProb)) {
			currEntryAdProvider = leadbolt;
		} else if (value < (startappEntryProb + leadboltEntryProb + admobEntryProb)) {
			currEntryAdProvider = admob;
        } else {
            currEntryAdProvider = dravodex;
        }
	}

    /// <summary>
    /// Example: with startappBannerProb 0.75, a draw of 0.8 selects admob.
    /// </summary>
    private void ChooseBannerAdProvider() {
        float value = UnityEngine.Random.value;

        if (value < startappBannerProb) {
            currentBannerAdProvider = startapp;
        } else {
            currentBannerAdProvider = admob;
        }
    }

	/// <summary>
	/// Example: weights sa 0.2, lb 0.3, am 0.4 and nn 0.1 give a draw of 0.95, which lands at or
	/// above 0.9. If dravodex has no interstitial loaded, the loop draws again.
	/// </summary>
	private void ChooseInterstitialAdProvider() {
		bool searching = true;
		// A draw in dravodex's band counts only if its interstitial is loaded. After 20 misses the
		// current provider is kept.
		for (int i = 0; i < 20 && searching; i++) {
			float value = UnityEngine.Random.value;
			if (value < startappIntProb) {
				currInterstitialAdProvider = startapp;
				searching = false;
			} else if (value < (startappIntProb + leadboltIntProb)) {
				currInterstitialAdProvider = leadbolt;
				searching = false;
			} else if (value < (startappIntProb + leadboltIntProb + admobIntProb)) {
				currInterstitialAdProvider = admob;
				searching = false;
            } else if (dravodex.IsInterstitialAdLoaded()) {
				currInterstitialAdProvider = dravodex;
				searching = false;
			}
		}
	}

    void AdsProvider.ShowBanner(){
        currentBannerAdProvider.ShowBanner();
    }
    
    void AdsProvider.HideBanner(){
        currentBannerAdProvider.HideBanner();
    }

    /// <summary>
    /// The provider is redrawn only when the current one holds no entry ad. startapp's interstitial
    /// is also requested whenever startapp is not the entry provider.
    /// </summary>
    void AdsProvider.LoadEntryAd() {
		if (!currEntryAdProvider.IsEntryAdLoaded()) {
			ChooseEntryAdProvider();
		}
        currEntryAdProvider.LoadEntryAd();
        if (currEntryAdProvider != startapp) {
            startapp.LoadInterstitialAd();
        }
	}

    void AdsProvider.CancelEntryAd() {
        currEntryAdProvider.CancelEntryAd();
    }

    void AdsProvider.ShowEntryAd() {
		currEntryAdProvider.ShowEntryAd();
	}

    /// <summary>
    /// A loaded provider is kept, but it still receives the load call.
    /// </summary>
    void AdsProvider.LoadInterstitialAd() {
		if (!currInterstitialAdProvider.IsInterstitialAdLoaded()) {
			ChooseInterstitialAdProvider();
		}
		currInterstitialAdProvider.LoadInterstitialAd();
	}

    /// <summary>
    /// Redrawing after the show lets the next load target a different provider.
    /// </summary>
    void AdsProvider.ShowInterstitialAd() {
		currInterstitialAdProvider.ShowInterstitialAd();
		ChooseInterstitialAdProvider();
	}

	/// <summary>
	/// Only admob is tried, and only when it already has an interstitial loaded. Otherwise nothing
	/// happens.
	/// </summary>
	public void ShowAlternativeInterstitialAd() {
		if (admob.IsInterstitialAdLoaded()) {
			admob.ShowInterstitialAd();
			ChooseInterstitialAdProvider();
		}
	}

    /// <summary>
    /// Only leadbolt's state is consulted, whichever provider showed the ad.
    /// </summary>
    bool AdsProvider.IsAdVisible() {
		return leadbolt.IsAdVisible();
	}

    bool AdsProvider.IsEntryAdLoaded() {
		return currEntryAdProvider.IsEntryAdLoaded();
	}

    bool AdsProvider.IsInterstitialAdLoaded() {
		return currInterstitialAdProvider.IsInterstitialAdLoaded();
	}

    void AdsProvider.CloseVisibleAds() {
        leadbolt.CloseVisibleAds();
	}
}
