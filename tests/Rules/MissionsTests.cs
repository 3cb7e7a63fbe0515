/*
 * Checks missions built by MissionFactory from a table index: how they take progress from the
 * tracker, how they survive a JSON round trip, and how MissionController saves and loads its state
 * and moves through sets. Key turns a mission into its type, an "in one run" marker and its
 * amount, so a whole mission compares as one string.
 */
using System;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;
using TI = TrackingEngine.TItems;

namespace Rules;

[Collection("Rules")]
public class MissionsTests {
	public MissionsTests() {
		World.Fresh();
	}

	static string Key(Mission m) {
		return m.Type + (m.IsInOneRun ? " in one run " : " ") + m.Ammount;
	}

	[Fact]
	public void IndicesAbove119CycleThroughTheLastTwentySetsAndNegativesGiveTheFirst() {
		MissionFactory f = new MissionFactory();
		// Indices 125 and 185 give the same mission, 60 apart, which is the last twenty sets of
		// three. A negative index gives the mission at index 0.
		Assert.Equal("DAILY_CHALLENGE 7", Key(f.CreateMission(120)));
		Assert.Equal("SCORE 150000", Key(f.CreateMission(125)));
		Assert.Equal("SCORE 150000", Key(f.CreateMission(185)));
		Assert.Equal("COINS 30", Key(f.CreateMission(-4)));
	}

	[Fact]
	public void HighscoreMissionAsksForOneMoreThanTheStoredBestInOneRun() {
		GameStats.GetGameStats().Highscore = 500;
		// The amount is the stored best plus one: 500 gives 501.
		Assert.Equal("HIGHSCORE in one run 501", Key(new MissionFactory().CreateMission(9)));
	}

	[Fact]
	public void EveryMissionOfTheTableHasAText() {
		MissionFactory f = new MissionFactory();
		for (int i = 0; i < 120; i++) {
			Assert.False(string.IsNullOrEmpty(f.CreateMission(i).GetI18NText()), "mission " + i);
		}
	}

	[Fact]
	public void ProgressCountsTheRunOrThePeriodClampedAndCompletesOnce() {
		// The tracker holds 20 coins from a finished game and 25 from the current one. The period
		// mission sees 45, clamps it to 30 and reports completion only on its first Update. The
		// run mission sees 25.
		Mission period = new Mission(TI.COINS, false, 30);
		Mission run = new Mission(TI.COINS, true, 30);
		Mission longer = new Mission(TI.COINS, false, 100);
		TrackingEngine.te.CoinsCollected(20);
		TrackingEngine.te.SPGameOver();
		TrackingEngine.te.CoinsCollected(25);
		Assert.True(period.Update());
		Assert.Equal(30, period.Progress);
		Assert.False(period.Update());
		Assert.False(run.Update());
		Assert.Equal(25, run.Progress);
		Assert.False(longer.Update());
		run.GameOver();
		longer.GameOver();
		// GameOver drops the unfinished run progress to 0. The longer mission keeps 45, leaving
		// 100 − 45 = 55.
		Assert.Equal(new[] { 0, 45 }, new[] { run.Progress, longer.Progress });
		Assert.Equal(string.Format(Texts.Left, 55), longer.GetMissionProgressText());
		Assert.DoesNotContain(string.Format(Texts.Left, 0), period.GetI18NText());
	}

	[Fact]
	public void ReloadKeepsPeriodProgressDropsAnUnfinishedRunAndKeepsCompletion() {
		TrackingEngine.te.CoinsCollected(25);
		Mission period = new Mission(TI.COINS, false, 100);
		Mission run = new Mission(TI.COINS, true, 30);
		Mission done = new Mission(TI.GEMS, true, 3);
		period.Update();
		run.Update();
		done.Complete();
		// After a round trip the period mission keeps 25, the unfinished run mission comes back at
		// 0, and the completed one keeps both its state and its full progress of 3.
		Mission p = new Mission(JSON.Parse(period.ToJson()));
		Mission r = new Mission(JSON.Parse(run.ToJson()));
		Mission d = new Mission(JSON.Parse(done.ToJson()));
		Assert.Equal("COINS 100 25", Key(p) + " " + p.Progress);
		Assert.Equal("COINS in one run 30 0", Key(r) + " " + r.Progress);
		Assert.True(d.IsComplete);
		Assert.Equal(3, d.Progress);
	}

	[Fact]
	public void ControllerStateSurvivesARestart() {
		World.Scene();
		MissionController mc = Controller.c.missionController;
		TrackingEngine.te.CoinsCollected(30);
		// Thirty coins complete the first mission before the skip and save. A new controller reads
		// all of this back from the file.
		mc.Update();
		mc.MissionSkipped();
		mc.Save();
		MissionController loaded = new MissionController();
		Assert.Equal(1, loaded.skippedMissions);
		Assert.True(loaded.GetCurrentMission(0).IsComplete);
		Assert.Equal("SCORE 200", Key(loaded.GetCurrentMission(1)));
	}

	[Fact]
	public void DisabledOrUnreadableSavesStartOverAndDisabledOnesResetTheTracker() {
		TrackingEngine.te.CoinsCollected(9);
		// With ME set to false the controller ignores the saved set and skips, starts over at set
		// 0 and clears the 9 coins already tracked.
		IOUtils.SaveMissions("{\"CMS\":\"5\",\"ME\":\"false\",\"SM\":\"2\",\"M\":[]}");
		MissionController mc = new MissionController();
		Assert.Equal(0, mc.GetCurrentMissionSet());
		Assert.Equal("COINS 30", Key(mc.GetCurrentMission(0)));
		Assert.Equal(0, TrackingEngine.te.GetTrackedItem(TI.COINS).Total);
		// Overwriting the missions file with text that cannot be read also gives a fresh state.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "data", "file3"), "garbage");
		Assert.Equal(0, new MissionController().skippedMissions);
	}

	[Fact]
	public void AFinishedSetStartsANewPeriodGivesTwelveGemsAndTheNextThreeMissions() {
		World.Scene();
		MissionController mc = Controller.c.missionController;
		CurrencyController cc = Controller.c.GetCurrencyController();
		int gems = cc.Balance(DebitableItem.DebitalbeItemType.GEMS);
		TrackingEngine te = TrackingEngine.te;
		// Coins and score finish two missions but the set stays at 0. Collecting a shield and
		// wings finishes the third, which moves to set 1 and pays GEMS_ON_SET_COMPLETE. The new
		// period keeps the coin Total of 30 and resets LastPeriod to 0. A further Update does not
		// advance the set again.
		te.CoinsCollected(30);
		te.ScoreProgress(200);
		mc.Update();
		Assert.Equal(0, mc.GetCurrentMissionSet());
		te.ShieldCollected();
		te.WingsCollected();
		mc.Update();
		Assert.Equal(1, mc.GetCurrentMissionSet());
		Assert.Equal(gems + MissionController.GEMS_ON_SET_COMPLETE, cc.Balance(DebitableItem.DebitalbeItemType.GEMS));
		Assert.Equal(new[] { 30, 0 }, new[] { te.GetTrackedItem(TI.COINS).Total, te.GetTrackedItem(TI.COINS).LastPeriod });
		Assert.Equal("GEMS 3|DAILY_LETTER 3|NEW_SP_GAME 3", Key(mc.GetCurrentMission(0)) + "|" + Key(mc.GetCurrentMission(1)) + "|" + Key(mc.GetCurrentMission(2)));
		mc.Update();
		Assert.Equal(1, mc.GetCurrentMissionSet());
	}
}
