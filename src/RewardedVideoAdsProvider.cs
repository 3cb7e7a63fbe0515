/// <summary>
/// One rewarded video network, as RewardedVideoAdsController drives it.
/// </summary>
public interface RewardedVideoAdsProvider {

	void Init();

	void PrecacheVideo();

	bool CanPlayVideoAd();

	void PlayVideoAd();

	bool IsVideoPlaying();
}
