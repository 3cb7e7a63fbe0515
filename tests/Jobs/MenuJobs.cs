/*
 * Checks the pause menu and the dialogs it opens by driving the game with scripted input. Each
 * test joins the icon press constants below with waits, clicks and keys, runs the script through
 * Run and splits the result with Shows, so s[i] is the text of the i-th show in script order.
 * Scripts on fresh data begin with Accept, because until consent is given the cookie dialog stays
 * up and keeps the game paused (Job17). Tests that pass one data folder to two Run calls check
 * what a restart keeps.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;
using static Jobs.StartProgram;

namespace Jobs;

/// <summary>Jobs 10 to 17: the pause menu and the dialogs it opens.</summary>
public class MenuJobs : JobTest {
	// Pause menu icons (screen pixels, origin bottom left).
	const string Settings = "press 96 96; ", Leaderboard = "press 556 96; ", Store = "press 710 96; ", Share = "press 849 96; ", Info = "press 993 96; ";
	/// <summary>
	/// Starts a run, moves the piece off the line at x 800 after 3 s to crash it (Job05), then
	/// waits 2.1 s because the continue offer is not up yet at 1.9 s (Job06). It declines the offer
	/// and presses Replay, so the log holds a finished run and its score.
	/// </summary>
	const string CrashAndReplay = "press 540 576; wait 3; move 800 576; wait 2.1; click ContinueCloseButton; click ReplayButton; wait 0.5; ";

	[Fact]
	public void Job10_StoreDialogWithBoostsTabClosesOnEscapeOrOutside() {
		// s[0] is the store, s[1] the boosts tab, and s[2] follows a press at 540 960 that must
		// leave the dialog open. s[3] comes after Escape, and s[4] after reopening the store and
		// pressing the corner at 10 10, outside it.
		List<string> s = Shows(Run(Accept + Store + "wait 0.1; show; click BoostsTabButton; wait 0.1; show; press 540 960; wait 0.1; show; key Escape; wait 0.1; show;"
			+ Store + "wait 0.1; press 10 10; wait 0.1; show"));
		Assert.Contains("Text StoreTabTitle: Store", s[0]);
		Assert.DoesNotContain("StoreTabTitle", s[1]);
		// The trailing newline makes each duration exact, so "6s" cannot match a longer number
		// such as "60s".
		Assert.Contains("Text ShieldDuration: 6s\n", s[1]);
		Assert.Contains("Text WingsDuration: 5s\n", s[1]);
		Assert.Contains("Text SnailDuration: 6s\n", s[1]);
		Assert.Contains("Text ScoreDuration: 6s\n", s[1]);
		Assert.Contains("Button StoreCloseButton", s[2]);
		Assert.DoesNotContain("StoreCloseButton", s[3]);
		Assert.DoesNotContain("dialog visible", s[3]);
		Assert.DoesNotContain("StoreCloseButton", s[4]);
	}

	[Fact]
	public void Job11_MusicAndSoundSwitchOffAndStaySo() {
		string data = NewData();
		// The first run switches both off and quits on this data folder, so the second Run has to
		// load the muted state from it.
		List<string> s = Shows(Run(Accept + Settings + "wait 0.1; show; click MusicOffButton; click SoundOffButton; wait 0.1; show; key Escape; quit", data: data));
		Assert.Contains("Text MusicIsOnText: Music on", s[0]);
		Assert.Contains("Text SoundIsOnText: Sound on", s[0]);
		Assert.Contains("Text MusicIsOffText: Music off", s[1]);
		Assert.Contains("Text SoundIsOffText: Sound off", s[1]);
		// After the restart the music loop must report mute True and no one-shot sound may play,
		// which shows the switches were saved and not only drawn.
		string output = Run("wait 0.5; " + Settings + "wait 0.1; show", data: data);
		Assert.Contains("Sound: music (loop, volume 0.6, mute True)", output);
		Assert.DoesNotContain("one shot", output);
		Assert.Contains("Text SoundIsOffText: Sound off", Shows(output)[0]);
	}

	[Fact]
	public void Job12_PauseMenuIconsHouseAdAndFreeStuffVideo() {
		string data = NewData();
		// The press at 115 653 is the house-ad label, which opens the store link tagged icon. The
		// press at 965 653 plays the free video, and s[1] shows its pay of 2 gems.
		string output = Run(Accept + "wait 0.5; show; press 115 653; wait 0.1; press 965 653; wait 1.5; show", data: data);
		// The next video comes 5 s of real time after the last; the first start's notifications are not due before.
		Thread.Sleep(5500);
		File.Delete(Path.Combine(data, "notifications.txt"));
		// The second start reuses the data, so the 2 gems carry over. This time the video label
		// reads 50x and pays 50 coins, taking s[3] to gems 2, coins 50.
		output += Run("wait 1; show; press 965 653; wait 1.5; show; press 251 789; wait 1; show", data: data);
		List<string> s = Shows(output);
		foreach (string icon in new string[] { "settings", "daily_challenge", "missions", "leaderboard", "store", "share", "info" }) {
			Assert.Contains("GUI texture " + icon + "_icon", s[0]);
		}
		Assert.Contains("GUI label \"More games\" (0,", s[0]);
		Assert.Contains("GUI label \"Watch a video\"", s[0]);
		Assert.Contains("GUI label \"2x\"", s[0]);
		// The icon house ad must open the store page with utm_medium icon inside its referrer,
		// while Job16 expects the same page tagged exit.
		Assert.Matches(@"OpenURL: https://play\.google\.com/store/apps/details\?id=com\.example\.tilepuzzle&.*utm_medium%3Dicon", output);
		Assert.Contains("paused; gems 2, coins 0;", s[1]);
		Assert.DoesNotContain("Watch a video", s[1]);
		Assert.Contains("GUI label \"50x\"", s[2]);
		Assert.Contains("paused; gems 2, coins 50;", s[3]);
		// At first the More games label is drawn at x 0; after the press at 251 789 it must sit at
		// a negative x.
		Assert.Contains("GUI label \"More games\" (-", s[4]);
	}

	[Fact]
	public void Job13_LeaderboardSignsInReportsANewBestOnceAndShows() {
		string data = NewData();
		// The first leaderboard press signs in, reports the fresh best and shows the board. A
		// second press in the same run may neither sign in nor report again, so each line is
		// counted exactly once.
		string output = Run(Accept + CrashAndReplay + Leaderboard + "wait 0.5; " + Leaderboard + "wait 0.5", data: data);
		int score = Int(output, @"Game \| Ended \| Game Over \| (\d+)");
		Assert.Equal(1, Count(output, "Social: signed in"));
		Assert.Equal(1, Count(output, "Social: report score " + score + " "));
		Assert.Equal(1, Count(output, "Social: show leaderboard"));
		// After a restart on the same data the best is already reported, so only the board is
		// shown.
		output = Run("wait 0.5; " + Leaderboard + "wait 0.5", data: data);
		Assert.DoesNotContain("report score", output);
		Assert.Contains("Social: show leaderboard", output);
	}

	[Fact]
	public void Job14_ShareLogsInOnceAndPostsTheHighscore() {
		string output = Run(Accept + CrashAndReplay + Share + "wait 0.5; " + Share + "wait 0.5");
		int score = Int(output, @"Game \| Ended \| Game Over \| (\d+)");
		// Two share presses need one init and one log-in but make two posts, each quoting the
		// game-over score read above.
		Assert.Equal(1, Count(output, "Facebook: init"));
		Assert.Equal(1, Count(output, "Facebook: log in"));
		Assert.Equal(2, Count(output, "Facebook: feed post to 1000000000: Download now | Free on Google Play | I scored " + score + " points."));
	}

	[Fact]
	public void Job15_InfoDialogOpensAndCloses() {
		List<string> s = Shows(Run(Accept + Info + "wait 0.1; show; click InfoCloseButton; wait 0.1; show"));
		Assert.Contains("dialog visible", s[0]);
		Assert.Contains("Text InfoTitle: Info", s[0]);
		Assert.DoesNotContain("dialog visible", s[1]);
		Assert.DoesNotContain("InfoTitle", s[1]);
	}

	[Fact]
	public void Job16_EscapeClosesAnAdOrOpensTheExitDialogAndExitQuits() {
		// Seed 1, no data folder, no network. Escape opens the exit dialog, its close button hides
		// it, Escape reopens it, and ExitButton quits before the last show, so only two shows
		// exist.
		string output = Run(Accept + "key Escape; wait 0.1; show; click ExitCloseButton; wait 0.1; show; key Escape; wait 0.1; click ExitButton; show", 1, null, "STANDIN_OFFLINE=1");
		List<string> s = Shows(output);
		Assert.Contains("Text ExitTitle: Exit game?", s[0]);
		Assert.DoesNotContain("ExitTitle", s[1]);
		Assert.Equal(2, s.Count);
		Assert.Equal(1, Count(output, "Exit Dialog | Exit"));
		// With network, Escape brings the house-ad exit dialog instead. Its download link is
		// tagged exit, and its exit button quits before the final show, so only one show remains.
		output = Run(Accept + "key Escape; wait 0.1; show; click HouseAdDownloadButton; click HouseAdExitButton; show");
		s = Shows(output);
		Assert.Contains("Text HouseAdExitTitle", s[0]);
		Assert.Contains("utm_medium%3Dexit", output);
		Assert.Single(s);
		string data = NewData();
		// A first start that only accepts and quits leaves the data so that the next start shows
		// the full-screen ad. That ad must be shown before it is closed; the first Escape closes
		// it with no dialog, and the second Escape opens the house-ad exit dialog.
		Run(Accept + "quit", data: data);
		output = Run("wait 1; key Escape; wait 0.1; show; key Escape; wait 0.1; show", data: data);
		s = Shows(output);
		Assert.True(output.IndexOf("AppTracker: inapp shown") < output.IndexOf("AppTracker: module closed"));
		Assert.DoesNotContain("dialog visible", s[0]);
		Assert.Contains("Text HouseAdExitTitle", s[1]);
	}

	[Fact]
	public void Job17_CookieConsentUntilAcceptedWithPrivacyLink() {
		string data = NewData();
		// Without Accept the consent dialog is up from the start, and the press at 540 576 leaves
		// the game paused under it. More info opens the privacy page, accepting closes the dialog,
		// and quit saves the consent, so the restart below shows no cookie dialog.
		string output = Run("wait 0.5; show; press 540 576; wait 0.5; show; click CookieMoreInfoButton; click CookieAcceptButton; wait 0.1; show; quit", data: data);
		List<string> s = Shows(output);
		Assert.Contains("Text CookieConsentTitle: Cookies and privacy", s[0]);
		Assert.Contains("paused, dialog visible", s[1]);
		Assert.Contains("OpenURL: http://www.gamestudio.example/legal/privacy_policy.xhtml", output);
		Assert.DoesNotContain("Cookie", s[2]);
		s = Shows(Run("wait 0.5; show", data: data));
		Assert.DoesNotContain("Cookie", s[0]);
		Assert.DoesNotContain("dialog visible", s[0]);
	}
}
