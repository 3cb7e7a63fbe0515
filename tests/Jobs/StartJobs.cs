/*
 * Checks startup and what happens around it: the first screen, the return bonus after a
 * notification, banners and remotely loaded ad weights, rewarded video providers, analytics and
 * texts in the device language. Several tests run twice on one data folder: the first start saves
 * notifications, remote settings or consent, and the second start reads them. Job18 edits the
 * saved notification file between the two runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Jobs.StartProgram;

namespace Jobs;

/// <summary>Jobs 1 and 18 to 22: the start, coming back, ads, videos, analytics and languages.</summary>
public class StartJobs : JobTest {
	[Fact]
	public void Job01_StartBuildsTheLinePoolsTheLettersAndAsksForCookies() {
		string output = Run("wait 0.5; show; wait 1; show");
		List<string> s = Shows(output);
		// The start line has five tiles 5.12 apart (y 0.00, 5.12, 10.24, 15.36, 20.48), and the
		// lowest is TILE_0.
		MatchCollection tiles = Regex.Matches(s[0], @"tile \w+ at y ([\d.-]+)");
		Assert.Equal(5, tiles.Count);
		for (int i = 0; i < 5; i++) {
			Assert.Equal((5.12 * i).ToString("0.00"), tiles[i].Groups[1].Value);
		}
		Assert.StartsWith("TILE_0 ", s[0].Substring(s[0].IndexOf("tile ") + 5));
		// The day's word has 3 to 6 letters, each shown with found and missing slots, and all of
		// them are gone 1 s later.
		int letters = Count(s[0], "Text Letter: ");
		Assert.InRange(letters, 3, 6);
		Assert.Equal(letters, Count(s[0], "Text LetterFound: "));
		Assert.Equal(letters, Count(s[0], "Text LetterMissing: "));
		Assert.DoesNotContain("Letter", s[1]);
		Assert.Contains("Text CookieConsentTitle: Cookies and privacy", s[0]);
		Assert.Contains("Button CookieAcceptButton", s[0]);
		Assert.Contains("paused, dialog visible", s[0]);
		Assert.Contains("AppTracker: inapp cached", output);
		Assert.DoesNotContain("inapp shown", output);
	}

	[Fact]
	public void Job18_ADeliveredNotificationBringsTheWelcomeBackBonus() {
		string data = NewData();
		// Quitting schedules notification 0 to fire 10 s later.
		Assert.Contains("LocalNotification: 0 in 10000 ms", Run(Accept + "quit", data: data));
		string file = Path.Combine(data, "notifications.txt");
		string[] lines = File.ReadAllLines(file);
		string[] first = lines[0].Split('\t');
		// Setting the first notification's second field to one second ago, in UTC ticks, makes it
		// count as delivered at the next start.
		first[1] = DateTime.UtcNow.AddSeconds(-1).Ticks.ToString();
		lines[0] = string.Join("\t", first);
		File.WriteAllLines(file, lines);
		string output = Run("wait 0.5; show; click CollectBonusButton; wait 0.1; show", data: data);
		List<string> s = Shows(output);
		Assert.Contains("STARTED FROM NOTIFICATION: True", output);
		Assert.Contains("Text ReengagementText: Welcome back!", s[0]);
		Assert.Contains("paused, dialog visible; gems 0,", s[0]);
		// Collecting the bonus pays 5 gems.
		Assert.Contains("paused; gems 5,", s[1]);
	}

	[Fact]
	public void Job19_BannerEntryAdAndTheRemoteBalancer() {
		string data = NewData();
		string output = Run("wait 0.1; wait 0.2; click CookieAcceptButton; press 540 576; wait 1; release; wait 0.5; press 710 96; wait 0.5; quit", data: data);
		// Each command's echo starts a step: 1 is the 0.1 s wait, 2 the 0.2 s wait, 4 the start
		// press, 6 the release and 8 the store press. So the banner must wait past 0.1 s, hide
		// while running, return on pause and hide in the store.
		string[] steps = output.Split("\n> ");
		Assert.DoesNotContain("SHOW BANNER", steps[1]);
		Assert.Contains("SHOW BANNER", steps[2]);
		Assert.Contains("HIDE BANNER", steps[4]);
		Assert.Contains("SHOW BANNER", steps[6]);
		Assert.Contains("HIDE BANNER", steps[8]);
		Assert.Contains("lbentryprob: 0.25", output);
		Assert.Contains("sabanprob: 0.5", output);
		Assert.Contains("NEW TAPJOY REWARDED VIDEO PROBABILITY: 0.5", output);
		Assert.DoesNotContain("inapp shown", output);
		// A second start within the first notification's 10 s; seed 9 draws the house-ad interstitial.
		output = Run("wait 1; show; click HouseAdInterstitialDownloadButton; click HouseAdInterstitialCloseButton; wait 0.1; show", 9, data);
		List<string> s = Shows(output);
		Assert.Contains("Text HouseAdDescription: ", s[0]);
		Assert.Contains("utm_medium%3Dinterstitial", output);
		Assert.DoesNotContain("HouseAd", s[1]);
		// Without network the balancer file never arrives and no ad loads.
		output = Run("wait 0.1; wait 0.2; click CookieAcceptButton; press 540 576; wait 1; release; wait 0.5; quit", 1, null, "STANDIN_OFFLINE=1");
		Assert.DoesNotContain("lbentryprob", output);
		Assert.DoesNotContain("loaded", output);
		Assert.Equal(2, Count(output, "failed to load: no network"));
	}

	[Fact]
	public void Job20_RewardedVideoProviderByWeightPlaysToTheEndOrIsClosed() {
		// A first start stores the remote weights (0.5 each); on the next, seed 1 draws Vungle and seed 3 Tapjoy.
		foreach ((int seed, string provider) in new[] { (1, "Vungle: video ad "), (3, "Tapjoy: video ") }) {
			foreach (bool closed in new[] { false, true }) {
				string data = NewData();
				Run(Accept + "quit", data: data);
				// The press at 965 653 plays the free video, and STANDIN_VIDEO_CLOSED decides
				// whether it plays to the end. Watched, it pays 2 gems; closed, the balance stays
				// at 0 gems and 0 coins.
				string output = Run("wait 1; press 965 653; wait 1.5; show", seed, data, "STANDIN_VIDEO_CLOSED=" + (closed ? "1" : "0"));
				Assert.Matches(provider + ".* " + (closed ? "closed before" : "watched to") + " the end", output);
				Assert.Contains(closed ? "paused; gems 0, coins 0;" : "paused; gems 2,", Shows(output)[0]);
			}
		}
	}

	[Fact]
	public void Job21_AnalyticsEventsAndFlurrySession() {
		string output = Run(Accept + Times(10, "key .") + "press 540 576; wait 3; move 800 576; wait 2.1; click ContinueCloseButton; wait 0.1; quit");
		// The log before the first command echo, so the session start and the New Game event must
		// happen during startup.
		string load = output.Substring(0, output.IndexOf("\n> "));
		Assert.Contains("DravodexFlurryAnalytics.onStartSession()", load);
		Assert.Contains("GoogleAnalytics: event Game | Started | New Game | 4", load);
		Assert.Contains("GoogleAnalytics: screen New Game", output);
		Assert.Matches(@"GoogleAnalytics: event Game \| Ended \| Game Over \| \d+", output);
		Assert.Contains("GoogleAnalytics: event Game | Over | Level Up | 5", output);
		Assert.Contains("Tapjoy: user level 5", output);
		Assert.EndsWith("DravodexFlurryAnalytics.onEndSession()", output.TrimEnd());
	}

	[Fact]
	public void Job22_TextsAndTheDaysWordInTheDeviceLanguage() {
		// Each row gives the LANG value, the word file suffix and the expected consent title; C
		// gives English.
		string[,] languages = { { "C", "en", "Cookies and privacy" }, { "de_DE", "de", "Cookies und Datenschutz" }, { "it_IT", "it", "Cookie e privacy" },
			{ "ru_RU", "ru", "Cookie и конфиденциальность" }, { "fr_FR", "fr", "Cookies et confidentialité" }, { "es_ES", "es", "Cookies y privacidad" } };
		for (int i = 0; i < languages.GetLength(0); i++) {
			string show = Shows(Run("wait 0.5; show", 1, null, "LANG=" + languages[i, 0] + ".UTF-8"))[0];
			Assert.Contains("Text CookieConsentTitle: " + languages[i, 2] + "\n", show);
			string[] words = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "words_" + languages[i, 1] + ".txt"));
			string word = string.Concat(Regex.Matches(show, @"Text Letter: (\w)").Select(m => m.Groups[1].Value));
			Assert.Equal(words[DateTime.Now.DayOfYear % words.Length].Trim(), word);
		}
	}
}
