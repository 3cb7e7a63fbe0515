/*
 * Shows house ads through a dialog controller and reports an ad as loaded whenever the house ads
 * controller has any. Entry ads reuse the interstitial path. Each show stores the current UTC time
 * in PlayerPrefs, and Awake reads that time back. Banner, load and cancel calls do nothing.
 */
using UnityEngine;

public class DravodexAds : MonoBehaviour, AdsProvider 
{
	private const string LAST_AD_SHOW_TIME = "LADST";
	public HouseAdsController hac;
	public HouseAdsInterstitialUIController haiuic;
	private System.DateTime lastAdShowTime;

	public void Awake()
	{
		// With nothing stored, the binary value 0 gives DateTime.MinValue, so CanShowIntAd is true
		// until the first show.
		string timeInBinary = PlayerPrefs.GetString(LAST_AD_SHOW_TIME);
		if (string.Empty == timeInBinary) 
		{
			timeInBinary = "0";
		}
		this.lastAdShowTime = System.DateTime.FromBinary(System.Convert.ToInt64(timeInBinary));
	}

	private void SaveLastAdShowTime()
	{
		this.lastAdShowTime = System.DateTime.UtcNow;
		PlayerPrefs.SetString(LAST_AD_SHOW_TIME, this.lastAdShowTime.ToBinary().ToString());
	}

	private bool IsInternetReachable () 
	{
		return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
	}

	/// <summary>
	/// True once at least one full day has passed since the last show; TimeSpan.Days truncates, so
	/// 23 hours gives 0.
	/// </summary>
	public bool CanShowIntAd()
	{
		return System.DateTime.UtcNow.Subtract(this.lastAdShowTime).Days > 0;
	}

	public void ShowBanner()
	{
	}

	public void HideBanner()
	{
	}

	public void LoadEntryAd()
	{
	}
	
	public void CancelEntryAd ()
	{
	}
	
	public void ShowEntryAd () 
	{
		this.ShowInterstitialAd();
	}
	
	public void LoadInterstitialAd ()
	{
	}
	
	public void ShowInterstitialAd () 
	{
		// The show time is recorded whenever this is called, whether the show came through the
		// entry path or the interstitial path.
		this.haiuic.ShowDialog();
		this.SaveLastAdShowTime();
	}

	public void ShowAlternativeInterstitialAd()
	{
	}
	
	public bool IsEntryAdLoaded ()
	{
		return this.CanShowAd();
	}

	private bool CanShowAd()
	{
		return this.hac.HasHouseAds;
	}

	public bool IsInterstitialAdLoaded ()
	{
		return this.CanShowAd();
	}
	
	public bool IsAdVisible ()
	{
		return this.haiuic.gameObject.activeSelf;
	}

    public void CloseVisibleAds()
    {
    }

}
