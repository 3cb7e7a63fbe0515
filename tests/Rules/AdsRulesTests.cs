/*
 * Pins the ad-balancing and rewarded-video rules by building a scene, feeding it weights or a stub
 * video provider, and reading results back through secure prefs, public properties and, for the
 * chosen entry provider, a private field read by reflection. Every test class in this folder
 * shares the xUnit "Rules" collection, so they run one after another and never race on the same
 * global prefs and scene. Each test begins with World.Scene, so it sees a started game rather than
 * state left by an earlier test.
 */
using System;
using System.Reflection;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Rules;

[Collection("Rules")]
public class AdsRulesTests {
	/// <summary>
	/// A stub provider whose readiness is switched through Ready and which counts PlayVideoAd calls
	/// in Plays. This lets a test see whether the controller passed a play on to the network.
	/// </summary>
	class Video : RewardedVideoAdsProvider {
		public bool Ready = true;
		public int Plays;
		public void Init() { }
		public void PrecacheVideo() { }
		public bool CanPlayVideoAd() { return Ready; }
		public void PlayVideoAd() { Plays++; }
		public bool IsVideoPlaying() { return false; }
	}

	/// <summary>
	/// Reads the private currEntryAdProvider field by name. If that field is renamed, GetField
	/// returns null and this throws instead of failing an assertion.
	/// </summary>
	static object EntryProvider(AdsBalancerAndroid b) {
		return typeof(AdsBalancerAndroid).GetField("currEntryAdProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(b);
	}

	/// <summary>
	/// Missing keys read as -1, so a weight that was never stored can be told apart from a stored
	/// weight of 0.
	/// </summary>
	static float[] Stored(params string[] keys) {
		return Array.ConvertAll(keys, k => SecurePlayerPrefs.GetFloat(k, -1f));
	}

	[Fact]
	public void FirstStartStoresTheDefaultWeightsAsTheyAre() {
		World.Scene();
		Assert.Equal(1, SecurePlayerPrefs.GetInt("notFirstTime"));
		// The defaults are stored unnormalized: the two entry weights, 0.5 and 0, do not sum to 1.
		Assert.Equal(new[] { 0.5f, 0f, 1f, 0.005f, 1f }, Stored("leadboltEntryProb", "startappEntryProb", "admobInterstitialProb", "dravodexInterstitialProb", "admobBannerProb"));
	}

	[Fact]
	public void FirstStartDrawsFromRawWeightsLaterStartsFromNormalizedOnes() {
		World.Scene();
		GameObject go = Controller.c.gameObject;
		// Clearing prefs makes the next balancer see a first start. The second balancer then reads
		// back the weights the first one stored, normalized. Under the same draw range the two
		// pick different providers.
		PlayerPrefs.DeleteAll();
		World.NextValueIn(0.5f, 1f);
		Assert.IsType<DravodexAds>(EntryProvider(new AdsBalancerAndroid(go)));
		World.NextValueIn(0.5f, 1f);
		Assert.IsType<LeadboltAndroid>(EntryProvider(new AdsBalancerAndroid(go)));
	}

	[Fact]
	public void RemoteWeightsAreNormalizedPerSlotSavedAndTheVideoRulesApplied() {
		World.Scene();
		AdsBalancerAndroid b = new AdsBalancerAndroid(Controller.c.gameObject);
		// Each slot is normalized on its own. For entry, 2, 1 and 1 sum to 4, giving 0.5, 0.25 and
		// 0.25, and the provider that is absent is stored as 0. For banner, 3 and 1 give 0.75 and
		// 0.25. From rewvid, dist 40, sec 9 and mul true go straight into the video controller,
		// and 40 is also saved.
		b.SetProb(JSON.Parse("{\"entry\":{\"lb\":2,\"sa\":1,\"am\":1},\"banner\":{\"sa\":3,\"am\":1},\"goprop\":{\"goaprob\":0.5,\"goaafter\":2},"
			+ "\"rewvid\":{\"dist\":40,\"sec\":9,\"mul\":true,\"vg\":{\"prob\":1},\"tj\":{\"prob\":0}}}"));
		Assert.Equal(new[] { 0.5f, 0.25f, 0.25f, 0f }, Stored("leadboltEntryProb", "startappEntryProb", "admobEntryProb", "dravodexEntryProb"));
		Assert.All(Stored("leadboltInterstitialProb", "startappInterstitialProb", "admobInterstitialProb", "dravodexInterstitialProb"), p => Assert.Equal(1f / 6f, p, 5));
		Assert.Equal(new[] { 0.75f, 0.25f }, Stored("startappBannerProb", "admobBannerProb"));
		RewardedVideoAdsController rv = Controller.c.rewardedVideoAdsController;
		// Boxing the values into object arrays checks the float, the int and the bool in a single
		// assertion.
		Assert.Equal(new object[] { 40f, 9, true }, new object[] { rv.OfferVideoAfter, rv.MinSecondsBetweenVideos, rv.AllowMultipleVideosPerSession });
		Assert.Equal(40f, SecurePlayerPrefs.GetFloat("offerVideosAfter"));
	}

	[Fact]
	public void AVideoIsOfferedOnlyPastTheDistanceWhenAdsShowAndTheNetworkHasOne() {
		World.Scene();
		RewardedVideoAdsController rv = Controller.c.rewardedVideoAdsController;
		Video v = new Video();
		rv.SetVideoAdProvider(v);
		// With OfferVideoAfter at 0 a play is refused, but at -1 it is allowed, so the distance
		// must exceed the threshold. IsVideoAvailable ignores distance and asks only the provider.
		rv.OfferVideoAfter = 0f;
		Assert.False(rv.CanPlayVideoAd());
		Assert.True(rv.IsVideoAvailable());
		rv.OfferVideoAfter = -1f;
		Assert.True(rv.CanPlayVideoAd());
		v.Ready = false;
		Assert.False(rv.IsVideoAvailable());
		// Neither this play, made while the provider isn't ready, nor the one made after ads are
		// removed reaches the stub, so Plays stays 0.
		rv.PlayVideoAd();
		v.Ready = true;
		Controller.c.GetGameStats().AreAdsRemoved = true;
		Assert.False(rv.CanPlayVideoAd());
		Assert.True(rv.IsVideoAvailable());
		rv.PlayVideoAd();
		Assert.Equal(0, v.Plays);
	}

	[Fact]
	public void OnlyAFullWatchStartsTheGapBetweenVideos() {
		World.Scene();
		RewardedVideoAdsController rv = Controller.c.rewardedVideoAdsController;
		Video v = new Video();
		rv.SetVideoAdProvider(v);
		rv.OfferVideoAfter = -1f;
		rv.PlayVideoAd();
		// A canceled video was still played once, but it leaves CanPlayVideoAd open. Only
		// VideoFullyWatched starts the wait before the next video.
		rv.VideoCanceled();
		Assert.Equal(1, v.Plays);
		Assert.False(rv.IsVideoFullyWatched());
		Assert.True(rv.CanPlayVideoAd());
		rv.VideoFullyWatched();
		Assert.True(rv.IsVideoFullyWatched());
		Assert.False(rv.CanPlayVideoAd());
	}

	[Fact]
	public void AFailedIconDownloadIsNotCached() {
		World.Fresh();
		ImageLoader loader = new ImageLoader("missing.png", "https://houseads.example/");
		Assert.False(loader.IsImageLoaded());
		// A failed download leaves no file under persistentDataPath, so the next start tries the
		// download again.
		Assert.False(System.IO.File.Exists(Application.persistentDataPath + "/missing.png"));
	}

	[Fact]
	public void StoredVideoRulesAreReadOnStartAndMissingOnesWritten() {
		World.Scene();
		// The threshold is written with its default on start when the key is missing.
		Assert.Equal(30f, SecurePlayerPrefs.GetFloat("offerVideosAfter"));
		// The callback stores rules before the scene starts. The 7 kept under
		// minMinutesBetweenVideos comes back unchanged as MinSecondsBetweenVideos. Because the
		// last view time is now, a play is refused even though the distance gate is open.
		World.Scene(() => {
			SecurePlayerPrefs.SetFloat("offerVideosAfter", 45f);
			SecurePlayerPrefs.SetInt("minMinutesBetweenVideos", 7);
			SecurePlayerPrefs.SetString("lastVideoViewTime", DateTime.UtcNow.ToBinary().ToString());
			SecurePlayerPrefs.SetInt("allowMultipleVideosPerSession", 1);
		});
		RewardedVideoAdsController rv = Controller.c.rewardedVideoAdsController;
		Assert.Equal(new object[] { 45f, 7, true }, new object[] { rv.OfferVideoAfter, rv.MinSecondsBetweenVideos, rv.AllowMultipleVideosPerSession });
		rv.SetVideoAdProvider(new Video());
		rv.OfferVideoAfter = -1f;
		Assert.False(rv.CanPlayVideoAd());
	}
}
