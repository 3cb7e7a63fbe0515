using System;


#region Unity
using UnityEngine;
using SimpleJSON;
#endregion

/// <summary>
/// Controlls the Ads in all Versions.
/// </summary>
public class AdsController : MonoBehaviour {
	public static AdsController ac;

	private const string androidProbURL = "https://ads.example/followtheline/adbalancer_and_v15.json";
	private const string iOSProbURL = "https://ads.example/followtheline/adbalancer_ios_v5.json";

	/// <summary>
	/// Probability URL link where the probabilites are stored for showing ads.
	/// </summary>
	private string probURL;

	/// <summary>
	/// Object for internet connection.
	/// </summary>
	private WWW www;

	/// <summary>
	/// Variable to see if it is the first scene loaded.
	/// </summary>
	bool isFirstEntry = true;

	/// <summary>
	/// Variable to see if the probabilites are being loaded.
	/// </summary>
	bool isLoadingProbs;

	public bool isBannerVisible { get; private set;}

	public GameOverGUI gameOverGUI {get; set;}


	private Controller c;

	private AdsProvider adsBalancer;

	/// <summary>
	/// Init function of the Ads, called at the very beginning.
	/// </summary>
	public void Awake () {
		ac = this;
		this.probURL = androidProbURL;
		this.c = this.GetComponent<Controller>();
		if(c.MustShowAds()){
			this.UpdateRemoteData();	
		}
		this.isFirstEntry = true;
	}

	/// <summary>
	/// Start the add controller.
	/// </summary>
	public void Start(){
		this.LoadAdsBalancer();
	}

	private float timeToShowBanner;
	float showBannerAfter = 0.2f;
	bool isBannerNotShown = true;

	public static int CalculateBannerHeight(){
		int height = 0;
		// Density is relative to 160 dpi. For example, at 320 dpi the density is 2, so an
		// 1080-pixel-high screen (at most 1440) gets a 100-pixel banner. An unknown density (0)
		// or one under 80 dpi counts as 1.
		int density = Mathf.Max(1, Mathf.RoundToInt(Screen.dpi / 160f));
		if(Screen.height <= 400 * density){
			height = 32 * density;
		}
		else if(Screen.height <= 720 * density){
			height = 50 * density;
		}
		else{
			height = 90 * density;
		}


		return(height);
	}

	private void LoadAdsBalancer(){
		// The balancer is created lazily so LoadEntryAd and LoadAd also work if called before
		// Start.
		if(this.adsBalancer == null){
			this.adsBalancer = new AdsBalancerAndroid(base.gameObject);
		}
	}
		
	/// <summary>
	/// Update function.
	/// </summary>
	public void Update () {

		if(this.isBannerNotShown){
			this.timeToShowBanner += Time.deltaTime;
			// The banner is requested once, on the first frame after 0.2 seconds have accumulated.
			if(this.timeToShowBanner > this.showBannerAfter){
				isBannerNotShown = false;
				this.ShowBanner();
			}
		}

		// The www field is only assigned together with isLoadingProbs, so checking the flag first
		// keeps www from being read before a request exists; each response is applied once.
		if(this.isLoadingProbs && www.isDone){
			this.isLoadingProbs = false;
			// Responses of 10 characters or fewer after trimming are ignored, and the balancer
			// keeps whatever probabilities it already had.
			if(10 < www.text.Trim().Length){
				((AdsBalancerAndroid) this.adsBalancer).SetProb(JSON.Parse(www.text));
			}
		}

		// The entry ad is resolved once. If play has already begun, it is cancelled and an
		// interstitial is loaded instead; otherwise the controller is notified once it has loaded.
		if(this.isFirstEntry && c.MustShowAds()){
			if (this.c.IsGameStarted ()) {
				isFirstEntry = false;
				adsBalancer.CancelEntryAd();
				this.LoadAd();
			}else if(adsBalancer.IsEntryAdLoaded()){
				isFirstEntry = false;
				c.FirstAdLoaded();
			}
		}
	}


	/// <summary>
	/// Updates the remote data.
	/// Loads the probability values.
	/// </summary>
	private void UpdateRemoteData(){
		this.www = new WWW(this.probURL);
		this.isLoadingProbs = true;

		SecurePlayerPrefs.Save();
	}

	public void ShowBanner(){
		if(!this.isBannerVisible && c.MustShowAds()){
			print("SHOW BANNER");
			this.isBannerVisible = true;
			this.adsBalancer.ShowBanner();
		}
	}

	public void HideBanner(){
		if(this.isBannerVisible && c.MustShowAds()){
			print("HIDE BANNER");
			this.isBannerVisible = false;
			this.adsBalancer.HideBanner();
		}
	}


	public void LoadEntryAd(){
		this.LoadAdsBalancer();
		if(c.MustShowAds()){
			this.adsBalancer.LoadEntryAd();
		}
	}

	public void LoadAd(){
		this.LoadAdsBalancer();
		if(c.MustShowAds()){
			this.adsBalancer.LoadInterstitialAd();
		}
	}

	public void ShowEntryAd(){
			
		if(c.MustShowAds()){
			if(this.adsBalancer.IsEntryAdLoaded()){
				this.adsBalancer.ShowEntryAd();
			}
			this.LoadAd();
		}
	}

	public void ShowAd(){
		if(c.MustShowAds()){
			#pragma warning disable 0162
			
			if(this.adsBalancer.IsInterstitialAdLoaded()){
				this.adsBalancer.ShowInterstitialAd();	
			}
			#pragma warning restore 0162
			else{
				#pragma warning disable 0162

				this.adsBalancer.ShowAlternativeInterstitialAd();
				#pragma warning restore 0162
			}

			// Another interstitial is requested after every show or fallback, so the next break
			// has one ready.
			this.LoadAd();
		}
	}

	private bool IsAdLoaded(){
		if(c.MustShowAds()){
			#pragma warning disable 0162
			return(adsBalancer.IsInterstitialAdLoaded());
			#pragma warning restore 0162
		}
		return(false);
	}

	public bool IsAdVisible(){
		if(c.MustShowAds()){
			return(this.adsBalancer.IsAdVisible());
		}
		return(false);
	}

	public void CloseVisibleAds(){
		if(c.MustShowAds()){
			#pragma warning disable 0162
			this.adsBalancer.CloseVisibleAds();
			#pragma warning restore 0162
		}
	}
}
