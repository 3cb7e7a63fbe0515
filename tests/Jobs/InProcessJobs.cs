using Rules;
using UnityEngine;
using Xunit;

namespace Jobs;

/// <summary>
/// The parts of jobs 20 and 25 that show only inside the process: a cancelled video, and what the
/// screen dump leaves out. They share the engine's statics with the rule tests, so they run among them.
/// </summary>
[Collection("Rules")]
public class InProcessJobs {
	[Fact]
	public void Job20_ACancelledFreeStuffVideoGivesNothing() {
		World.Scene();
		EngineHost.Click("CookieAcceptButton");
		EngineHost.Wait(0.5f);
		RewardedVideoAdsController videos = Controller.c.rewardedVideoAdsController;
		Vungle.NextViewUnwatched = true;
		TapjoyUnity.TJPlacement.NextViewUnwatched = true;
		try {
			EngineHost.Press(965, 653);
			Assert.True(videos.IsVideoPlaying());
			EngineHost.Wait(1.5f);
		} finally {
			Vungle.NextViewUnwatched = false;
			TapjoyUnity.TJPlacement.NextViewUnwatched = false;
		}
		Assert.False(videos.IsVideoPlaying());
		Assert.False(videos.IsVideoFullyWatched());
		Assert.Equal(0, Controller.c.storeController.GetGems());
		Assert.Equal(0, Controller.c.storeController.GetCoins());
	}

	[Fact]
	public void Job25_BackgroundLinesColoursAuraAndTrailFollowTheRun() {
		World.Scene();
		EngineHost.Click("CookieAcceptButton");
		PlayerController pc = PlayerController.p;
		ParticleSystem trail = pc.trail.GetComponent<ParticleSystem>();
		LinesControl lines = Controller.c.GetComponent<LinesControl>();
		SpriteRenderer background = pc.bgObject.GetComponent<SpriteRenderer>();
		Color colour = background.color;
		EngineHost.Wait(0.5f);
		float pulse = pc.aura.transform.localScale.x;
		EngineHost.Wait(0.25f);
		Assert.True(pc.aura.activeSelf);
		Assert.NotEqual(pulse, pc.aura.transform.localScale.x);
		Assert.Equal(0f, trail.startSpeed);
		Assert.Equal(20f, lines.Speed);
		EngineHost.Press(540, 576);
		EngineHost.Wait(10f);
		Transform item = Object.FindObjectOfType<BackgroundItemControl>().transform;
		float y = item.position.y;
		EngineHost.Wait(1f);
		// It scrolls down with the run (or wraps back to the top), faster than it drifts.
		float dy = item.position.y - y;
		Assert.True(dy < -1.4f || 5f < dy, "background item moved " + dy);
		Assert.False(pc.aura.activeSelf);
		Assert.True(2f < trail.startSpeed);
		Assert.Equal(PlayerColor.color, trail.startColor);
		Assert.True(20f < lines.Speed);
		Assert.NotEqual(colour, background.color);
	}
}
