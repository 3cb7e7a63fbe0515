/*
 * Checks the core run from the player's side: dragging scores, release pauses, coins and gems,
 * timed power-ups, crashing, continuing and the game-over screen. Each test feeds a timed input
 * script to Run, on seed 1 unless another is passed (Job04 also uses seed 6). It compares numbers
 * read from the shows, such as score gains over equal spans, against ratios rather than fixed
 * totals.
 */
using System.Collections.Generic;
using Xunit;
using static Jobs.StartProgram;

namespace Jobs;

/// <summary>Jobs 2 to 7: the run, what it collects, how it ends and goes on.</summary>
public class RunJobs {
	[Fact]
	public void Job02_RunDragScoresAndReleasePauses() {
		// s[0] is at 10 s, s[1] at 30 s, s[2] at 40 s, s[3] right after release and s[4] 1 s
		// later.
		List<string> s = Shows(Run(Accept + "press 540 576; move 540 700; wait 10; show; wait 20; show; wait 10; show; release; show; wait 1; show"));
		Assert.Contains("screen (540, 700) moving", s[0]);
		int first = Int(s[0], @"Text Score: (\d+)");
		int last = Int(s[2], @"Text Score: (\d+)") - Int(s[1], @"Text Score: (\d+)");
		// Scoring must speed up: the last 10 s must earn over 1.2 times the first 10 s, e.g. 100
		// first needs more than 120 later.
		Assert.True(0 < first && first * 12 < last * 10, "10 s gave " + first + ", later " + last);
		Assert.True(0 < Int(s[2], @"Text Coins: (\d+)"));
		Assert.Contains("Text Multiplier: 1\n", s[2]);
		// The tile list must change between 30 s and 40 s, which shows the line scrolls.
		Assert.NotEqual(s[1].Substring(s[1].IndexOf("tile ")), s[2].Substring(s[2].IndexOf("tile ")));
		Assert.DoesNotContain("pause_bar", s[2]);
		Assert.Contains("paused", s[3]);
		// On release the pause bar appears at y 1920, and 1 s later it stands at 1728.
		Assert.Contains("GUI texture pause_bar (0, 1920,", s[3]);
		Assert.Contains("GUI texture pause_bar (0, 1728,", s[4]);
	}

	[Fact]
	public void Job03_CoinsAddOneTwoThreeToTheRunAndAGemOneToTheBalance() {
		string output = Run(Accept + "press 540 576; wait 46; show; wait 64; show");
		List<string> s = Shows(output);
		// The log up to the second wait, which matches the first show.
		string early = output.Substring(0, output.IndexOf("> wait 64"));
		int gems = Count(early, "collected_GEM");
		Assert.True(0 < gems);
		Assert.Contains("moving; gems " + gems + ",", s[0]);
		Assert.Equal(Coins(early), Int(s[0], @"Text Coins: (\d+)"));
		Assert.True(0 < Count(output, "collected_RED_COIN") && 0 < Count(output, "collected_BLUE_COIN"));
		Assert.Equal(Coins(output), Int(s[1], @"Text Coins: (\d+)"));
	}

	/// <summary>
	/// A run's coin value from the log: gold counts 1, red 2, blue 3. For example, 5 gold, 2 red
	/// and 1 blue give 5 + 4 + 3 = 12.
	/// </summary>
	static int Coins(string output) {
		return Count(output, "collected_GOLD_COIN") + 2 * Count(output, "collected_RED_COIN") + 3 * Count(output, "collected_BLUE_COIN");
	}

	[Fact]
	public void Job04_PowerUpsRunTimedBarsAndDoTheirWork() {
		// Seed 6 picks up wings at 21.5 s, score x2 at 44 s and a shield at 61.5 s.
		List<string> s = Shows(Run(Accept + "press 540 576; wait 22; move 800 576; wait 2; show; move 540 576; wait 20.5; show; wait 3; show; wait 3; show; wait 3; show;"
			+ " wait 8.5; move 626 576; wait 4.5; show; move 540 576", 6));
		Assert.Contains("screen (800, 576) moving", s[0]);
		Assert.Contains("Text WingsBarLabel", s[0]);
		Assert.Contains("Text Multiplier: 2", s[1]);
		Assert.Contains("Text ScoreX2BarLabel", s[1]);
		Assert.Contains("Text Multiplier: 1", s[3]);
		// The doubled gain (s[1] to s[2]) and the normal gain after x2 ends (s[3] to s[4]) cover 3
		// s each. The doubled gain must be 1.6 to 2.5 times the normal, e.g. a normal of 30 allows
		// 48 to 75.
		int doubled = Int(s[2], @"Text Score: (\d+)") - Int(s[1], @"Text Score: (\d+)");
		int normal = Int(s[4], @"Text Score: (\d+)") - Int(s[3], @"Text Score: (\d+)");
		Assert.InRange(doubled * 10, normal * 16, normal * 25);
		// At x 626 the piece is in the obstacles' lane (Job05), so only the shield keeps this run
		// going.
		Assert.Contains("screen (626, 576) moving", s[5]);
		Assert.Contains("Text ShieldBarLabel", s[5]);
		// Seed 1 picks up the snail at 43 s.
		s = Shows(Run(Accept + "press 540 576; wait 39.5; show; wait 3; show; wait 2; show; wait 3; show"));
		// The snail gain over 3 s must be above zero and at most 0.7 times the gain over 3 s
		// before pick-up, e.g. a normal of 40 allows 1 to 28.
		int slow = Int(s[3], @"Text Score: (\d+)") - Int(s[2], @"Text Score: (\d+)");
		normal = Int(s[1], @"Text Score: (\d+)") - Int(s[0], @"Text Score: (\d+)");
		Assert.Contains("Text SnailBarLabel", s[3]);
		Assert.InRange(slow * 10, 1, normal * 7);
	}

	[Fact]
	public void Job05_CrashEndsTheRunWithSoundShakeAndFlash() {
		// The camera is still off (0.00, 5.00) at the crash and must be back there 0.5 s later.
		string output = Run(Accept + "press 540 576; wait 3; move 800 576; show; wait 0.5; show");
		List<string> s = Shows(output);
		Assert.Contains("Game | Ended | Game Over", output);
		Assert.Contains("Sound: gameOver", output);
		Assert.Contains("game over, border flash", s[0]);
		Assert.DoesNotContain("camera (0.00, 5.00)", s[0]);
		Assert.Contains("camera (0.00, 5.00)", s[1]);
		// On the line but in the obstacles' lane.
		s = Shows(Run(Accept + "press 540 576; wait 12; move 626 576; wait 10; show"));
		Assert.Contains("world (0.45, 3.00) screen (626, 576) game over", s[0]);
	}

	[Fact]
	public void Job06_ContinueByVideoOrGemsAndTheStoreWhenShort() {
		// The video continue resumes with shield and wings. At the second crash the video is gone
		// and the gem price has doubled to 2; with no gems, ContinueWithGems opens the store, and
		// closing it leads to game over.
		List<string> s = Shows(Run(Accept + "press 540 576; wait 16; move 800 576; wait 2.1; show; click WatchVideoButton; wait 1.5; show;"
			+ " press 800 576; wait 4; wait 2.1; show; click ContinueWithGemsButton; wait 0.1; show; click StoreCloseButton; wait 0.1; show"));
		Assert.Contains("Button WatchVideoButton", s[0]);
		Assert.Contains("Text GemsPriceText: 1\n", s[0]);
		Assert.Contains("screen (800, 576) paused;", s[1]);
		Assert.Contains("Text ShieldBarLabel", s[1]);
		Assert.Contains("Text WingsBarLabel", s[1]);
		Assert.DoesNotContain("Button WatchVideoButton", s[2]);
		Assert.Contains("Text GemsPriceText: 2\n", s[2]);
		Assert.Contains("Button StoreCloseButton", s[3]);
		Assert.Contains("Text GameOverScore", s[4]);
		// Key y gives 15 gems. There is no offer at 1.9 s after the crash, and at 2.1 s only gems
		// are offered; paying 1 leaves 14.
		s = Shows(Run(Accept + "key y; press 540 576; wait 3; move 800 576; wait 1.9; show; wait 0.2; show; click ContinueWithGemsButton; wait 0.1; show"));
		Assert.DoesNotContain("ContinueTitle", s[0]);
		Assert.Contains("Text GemsPriceText: 1\n", s[1]);
		Assert.DoesNotContain("Button WatchVideoButton", s[1]);
		Assert.Contains("paused; gems 14,", s[2]);
		Assert.Contains("Text WingsBarLabel", s[2]);
		// A continue video closed before its end ends the run.
		s = Shows(Run(Accept + "press 540 576; wait 16; move 800 576; wait 2.1; click WatchVideoButton; wait 1.5; show", 1, null, "STANDIN_VIDEO_CLOSED=1"));
		Assert.Contains("Text GameOverScore", s[0]);
	}

	[Fact]
	public void Job07_GameOverScreenRecordsAndReplayStartsANewRun() {
		// s[0] is at 44 s, s[1] the game over, s[2] the new run after Replay, and s[3] the game
		// over of the short second run.
		string output = Run(Accept + "press 540 576; wait 44; show; move 800 576; wait 2.1; click ContinueCloseButton; wait 0.1; show; click ReplayButton; wait 0.2; show;"
			+ " press 540 576; wait 3; move 800 576; wait 2.1; click ContinueCloseButton; wait 0.1; show");
		List<string> s = Shows(output);
		int score = Int(s[1], @"GameOverScore: Score: (\d+)");
		Assert.True(100 <= score);
		Assert.Contains("Text GameOverHighscore: Highscore: " + score + "\n", s[1]);
		Assert.Contains("Text GameOverLevel: New level unlocked!", s[1]);
		Assert.Contains("Tapjoy: user level 5", output);
		// The first run's coins are in the balance when the next run starts, and the new level
		// starts it at multiplier 2.
		Assert.Contains("coins " + Int(s[0], @"Text Coins: (\d+)") + ";", s[2]);
		Assert.Contains("Text Multiplier: 2", s[2]);
		Assert.Contains("Text GameOverHighscore: Highscore: " + score + "\n", s[3]);
		Assert.Matches(@"Text GameOverLevel: Next level: \d+%", s[3]);
		Assert.Equal(1, Count(output, "interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID shown"));
		// Exactly one interstitial must appear, and only after Replay is pressed.
		Assert.True(output.IndexOf("> click ReplayButton") < output.IndexOf("interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID shown"));
	}
}
