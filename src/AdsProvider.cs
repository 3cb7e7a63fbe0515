/// <summary>
/// One source of ads: a network, or the balancer that picks between networks.
/// </summary>
public interface AdsProvider {

	void ShowBanner();

	void HideBanner();

	void LoadEntryAd();

	void CancelEntryAd();

	void ShowEntryAd();

	void LoadInterstitialAd();

	void ShowInterstitialAd();

	void ShowAlternativeInterstitialAd();

	bool IsEntryAdLoaded();

	bool IsInterstitialAdLoaded();

	bool IsAdVisible();

	void CloseVisibleAds();
}
