/*
 * Checks what runs leave behind: daily word letters paying gems, mission progress and skipping,
 * encrypted saves that load again after a restart, the debug keys, and the moving tiles and
 * background effects. Like the other job tests it builds timed input scripts, runs them with an
 * optional seed and data folder, and reads numbers back from the log and the shows with Count and
 * Int. Most expected values come from the same output, such as coins collected or the game-over
 * score, rather than being fixed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static Jobs.StartProgram;

namespace Jobs;

/// <summary>Jobs 8, 9 and 23 to 25: what a run leaves behind, the debug keys, the moving tiles and the background.</summary>
public class ProgressJobs : JobTest {
	/// <summary>
	/// Two more pause menu icons, on the same row (y 96) as those in MenuJobs.
	/// </summary>
	const string DailyChallenge = "press 249 96; ", Missions = "press 403 96; ";

	[Fact]
	public void Job08_DailyWordPaysTheStreakDayInGemsAndFillsTheDialog() {
		// The first letter lies at distance 20, 16.5 s into the run; the sixth (the longest word) by 130 s.
		string output = Run(Accept + "press 540 576; wait 17; show; wait 133; release; wait 0.5; " + DailyChallenge + "wait 0.1; show");
		// s[0] is at 17 s, just after the first letter, and s[1] is the daily challenge dialog
		// after the word is complete.
		List<string> s = Shows(output);
		// The word length is the number of found plus missing slots in the HUD, e.g. 1 found and 4
		// missing give a 5-letter word.
		int length = Count(s[0], "Text LetterFound: ") + Count(s[0], "Text LetterMissing: ");
		Assert.InRange(length, 3, 6);
		Assert.Equal(1, Count(s[0], "Text LetterFound: "));
		Assert.Equal(1, Count(output, "Sound: dcComplete"));
		// Expected balance: one per gem collected, GEMS_ON_SET_COMPLETE for each completed mission
		// set, plus 1 for the streak day. For example, 3 gems and no set give 4.
		int gems = Count(output, "collected_GEM") + MissionController.GEMS_ON_SET_COMPLETE * Count(output, "| SetCompleted |") + 1;
		Assert.Contains("gems " + gems + ",", s[1]);
		// Each letter of the finished word shows as Word<length>Found<i>, e.g. Word5Found1 to
		// Word5Found5, and none is missing.
		for (int i = 1; i <= length; i++) {
			Assert.Contains("Text Word" + length + "Found" + i + ": ", s[1]);
		}
		Assert.DoesNotContain("Missing", s[1]);
		Assert.Contains("Text Day1Check: \u2713", s[1]);
		Assert.Contains("Text NextChallengeIn: ", s[1]);
		Assert.Matches(@"Text NextChallengeTimeLeft: \d+:\d\d:\d\d", s[1]);
	}

	[Fact]
	public void Job09_MissionsTrackCompleteAndSkipIntoTheNextSet() {
		// Seed 1 picks up the second power-up at 43 s.
		string output = Run(Accept + "press 540 576; wait 46; show; release; wait 0.5; " + Times(11, "key z") + Missions + "wait 0.1; show;"
			+ " click SkipMission1Button; wait 0.1; show; click SkipMission2Button; wait 0.1; show");
		// One key z gives 100 coins (Job24), so 11 give 1100. Skipping mission 1 for 500 leaves
		// 600, and skipping mission 2 for 600 leaves 0.
		List<string> s = Shows(output);
		Assert.Contains("Text MissionCompletedText: Mission 3 complete! Pick up 2 power-ups", s[0]);
		Assert.Contains("Text MissionsSet: Mission set 1", s[1]);
		// Mission 1 counts down by the coins of this run, e.g. 12 coins leave 18.
		Assert.Contains("Text Mission1Text: Collect 30 coins. " + (30 - Int(s[0], @"Text Coins: (\d+)")) + " left", s[1]);
		// The remaining points must match the run's score within 1, e.g. a score of 150 leaves 50
		// or 49.
		Assert.InRange(200 - Int(s[1], @"Score 200 points\. (\d+) left"), Int(s[0], @"Text Score: (\d+)"), Int(s[0], @"Text Score: (\d+)") + 1);
		Assert.Contains("Text Mission3Done", s[1]);
		Assert.Contains("Text SkipMission1Price: 500", s[1]);
		Assert.Contains("coins 600;", s[2]);
		Assert.Contains("Text Mission1Done", s[2]);
		Assert.Contains("Text SkipMission2Price: 600", s[2]);
		Assert.Contains("coins 0;", s[3]);
		// Skipping the last open mission completes set 1, which pays GEMS_ON_SET_COMPLETE gems and
		// deals set 2 with three open missions.
		Assert.Contains("gems " + (Int(s[2], @"gems (\d+)") + MissionController.GEMS_ON_SET_COMPLETE) + ",", s[3]);
		Assert.Contains("Text MissionsSet: Mission set 2", s[3]);
		Assert.Equal(3, Regex.Matches(s[3], @"Text Mission\dText: .* left").Count);
	}

	[Fact]
	public void Job23_SavesSurviveARestartEncrypted() {
		string data = NewData();
		// The run lasts 30 s, the continue is declined, Replay starts a new run, and quit then
		// saves everything to the data folder.
		string output = Run(Accept + "press 540 576; wait 30; move 800 576; wait 2.1; click ContinueCloseButton; wait 2.5; click ReplayButton; wait 0.2; show; quit", data: data);
		int score = Int(output, @"Game \| Ended \| Game Over \| (\d+)");
		int coins = Int(Shows(output)[0], @"coins (\d+);");
		int letters = Count(output, "collected_CHAR");
		// The reload checks below only mean something if the first run gathered coins and letters.
		Assert.True(0 < coins && 0 < letters);
		foreach (string line in File.ReadAllLines(Path.Combine(data, "playerprefs.txt"))) {
			// Each prefs line must be a 32-character uppercase hex key, a tab and a base64 value.
			Assert.Matches("^[0-9A-F]{32}\t[A-Za-z0-9+/]+=*$", line);
		}
		foreach (string file in Directory.GetFiles(Path.Combine(data, "data"))) {
			// Every file under data must hold one base64 text and nothing else.
			Assert.Matches("^[A-Za-z0-9+/]+=*$", File.ReadAllText(file));
		}
		// After the restart, s[0] is the paused start, s[1] the missions, s[2] the daily challenge
		// and s[3] the game over of a short run.
		List<string> s = Shows(Run("wait 0.5; show; " + Missions + "wait 0.1; show; click MissionsCloseButton; " + DailyChallenge + "wait 0.1; show; click DailyChallengeCloseButton;"
			+ " press 540 576; wait 1; move 800 576; wait 2.1; click ContinueCloseButton; wait 0.1; show", data: data));
		Assert.Contains("paused; gems 0, coins " + coins + ";", s[0]);
		Assert.Contains("Collect 30 coins. " + (30 - coins) + " left", s[1]);
		Assert.InRange(200 - Int(s[1], @"Score 200 points\. (\d+) left"), score, score + 1);
		// The power-up picked up in the first run stays counted, so one of the two is left.
		Assert.Contains("Pick up 2 power-ups. 1 left", s[1]);
		// Every letter collected before the restart stays found in the daily word.
		Assert.Equal(letters, Regex.Matches(s[2], @"Text Word\dFound\d").Count);
		Assert.Contains("Text GameOverHighscore: Highscore: " + score + "\n", s[3]);
	}

	[Fact]
	public void Job24_DebugKeys() {
		string output = Run(Accept + "wait 1; key y; key z; key +; wait 0.1; show; key -; wait 0.1; show; key 1; key 2; key 3; key 4; key 5; key 6; key 7; key 8; key c; wait 0.1; show;"
			+ " key G; wait 0.1; show; key t; key +; key r; wait 0.1; show; key d; key .; key .; key .; key ,; key n;"
			+ " press 540 576; wait 1; move 800 576; wait 2.1; click ContinueCloseButton; wait 0.1; show");
		List<string> s = Shows(output);
		// Keys y, z and + give 15 gems, 100 coins and multiplier 2, and key - brings the
		// multiplier back to 1.
		Assert.Contains("gems 15, coins 100;", s[0]);
		Assert.Contains("Text Multiplier: 2\n", s[0]);
		Assert.Contains("Text Multiplier: 1\n", s[1]);
		Assert.DoesNotContain("Letter", s[1]);
		foreach (string kind in new string[] { "challenge started time: ", "challenge ended time: " }) {
			MatchCollection dates = Regex.Matches(output, kind + "(.*)");
			// The digit keys print the challenge start and end times twice, and the second of each
			// pair must be exactly one day after the first.
			Assert.Equal(DateTime.Parse(dates[0].Groups[1].Value, CultureInfo.InvariantCulture).AddDays(1), DateTime.Parse(dates[1].Groups[1].Value, CultureInfo.InvariantCulture));
		}
		// The log echoes each command as a "> " line. Removing the key 6 echo joins the
		// challenge-day print before it to the one after, so key 6 must move the day from -1 to 0;
		// key 8 must do the same for the next character.
		Assert.Contains("challenge day: -1\nchallenge day: 0\n", output.Replace("> key 6\n", ""));
		Assert.Contains("next char: -1\nnext char: 0\n", output.Replace("> key 8\n", ""));
		Assert.Contains("Text LetterMissing: ", s[2]);
		Assert.DoesNotContain("border flash", s[2]);
		// Key G must turn on the border flash that s[2] did not have.
		Assert.Contains("border flash", s[3]);
		Assert.Contains("{\"PST\":", output);
		Assert.Contains("Text Multiplier: 1\n", s[4]);
		Assert.Contains("Unibiller: transactions cleared", output);
		Assert.Contains("NEW GAME", output);
		Assert.Contains("Text GameOverLevel: Next level: 20%", s[5]);
	}

	[Fact]
	public void Job25_MovingObstaclesBackgroundAndThePiecesEffectsMove() {
		// Level 14 deals every kind of moving tile; seed 1 shows all six within 41 s. The hammers cycle in six frames, the shows come three frames off.
		List<string> s = Shows(Run(Accept + Times(10, "key +") + "press 540 576; " + Times(20, "wait 2.05; show")));
		// For each kind of moving tile, gathers the distinct x, turn and scale states seen over
		// the 20 shows; two or more states count as movement.
		Dictionary<string, HashSet<string>> seen = new Dictionary<string, HashSet<string>>();
		foreach (string show in s) {
			// Each kind by its x, turn and scale.
			foreach (Match m in Regex.Matches(show, @"(Monster|LeftHammer1?|PendulumBob|Slider|Beater) \((\S+), \S+\)( turned -?\d+)?( scaled [\d.]+)?")) {
				if (!seen.ContainsKey(m.Groups[1].Value)) {
					seen[m.Groups[1].Value] = new HashSet<string>();
				}
				seen[m.Groups[1].Value].Add(m.Groups[2].Value + m.Groups[3].Value + m.Groups[4].Value);
			}
		}
		foreach (string kind in new string[] { "Monster", "LeftHammer", "LeftHammer1", "PendulumBob", "Slider", "Beater" }) {
			Assert.True(seen.ContainsKey(kind) && 1 < seen[kind].Count, kind + " does not move");
		}
		Assert.Contains(seen["PendulumBob"], st => st.Contains("turned"));
		Assert.Contains(seen["Beater"], st => st.Contains("scaled"));
		// A new run on the default seed: s[0] and s[1] are paused 0.25 s apart, and s[2] and s[3]
		// are 4 s and 6 s into the run.
		s = Shows(Run(Accept + "wait 0.5; show; wait 0.25; show; press 540 576; wait 4; show; wait 2; show"));
		// Groups: 1 background items, 2 background colour, 3 aura state, 4 aura scale, 5 aura RGB,
		// 6 trail speed, 7 lines speed.
		Regex effects = new Regex(@"background: items (.*), colour (.*); aura (\w+) scale (\S+) colour \((.*), \S+\); trail speed (\S+); lines speed (\S+)");
		GroupCollection paused = effects.Match(s[0]).Groups, run = effects.Match(s[2]).Groups;
		// Paused, the aura pulses in the piece's colour, the trail stands and the lines run at their base speed.
		Assert.Equal("shown", paused[3].Value);
		// The aura scale must differ between two paused shows 0.25 s apart, which is its pulse.
		Assert.NotEqual(paused[4].Value, effects.Match(s[1]).Groups[4].Value);
		Assert.Contains(paused[5].Value, new[] { "1.00, 0.50, 0.00", "0.00, 1.00, 0.00", "1.00, 0.26, 0.99", "0.16, 0.42, 1.00" });
		Assert.Equal(new[] { "0.00", "20.00" }, new[] { paused[6].Value, paused[7].Value });
		// Running, the aura hides, the trail and the lines speed up, the background items scroll and its colour cycles.
		Assert.Equal("hidden", run[3].Value);
		// Running, the trail must exceed 2 and the lines must exceed their paused speed of 20.
		Assert.True(2f < float.Parse(run[6].Value, CultureInfo.InvariantCulture) && 20f < float.Parse(run[7].Value, CultureInfo.InvariantCulture), run[0].Value);
		Assert.NotEqual(run[1].Value, effects.Match(s[3]).Groups[1].Value);
		Assert.NotEqual(paused[2].Value, run[2].Value);
	}
}
