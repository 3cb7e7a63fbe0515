/*
 * Checks the rules for currency, the daily letter challenge, the gem, coin and power-up spawn
 * schedules, tile order and level clamping. The constructor runs World.Fresh, and xUnit builds a
 * new instance for every test, so each test starts from empty saves. The spawn tests feed rising
 * distances to one generator, record which calls produce something, and rely on NewGame to restart
 * the schedule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using DT = DebitableItem.DebitalbeItemType;
using TI = TrackingEngine.TItems;

namespace Rules;

[Collection("Rules")]
public class CurrencyAndCollectiblesTests {
	public CurrencyAndCollectiblesTests() {
		World.Fresh();
	}

	/// <summary>
	/// Spent is the all-time Total of a tracked item, used to check that spending is recorded.
	/// </summary>
	static int Spent(TI item) {
		return TrackingEngine.te.GetTrackedItem(item).Total;
	}

	[Fact]
	public void DebitsNeedTheWholeBalanceAndOnlyDoneOnesAreTracked() {
		CurrencyController cc = new CurrencyController();
		cc.CreditAmmount(DT.COINS, 10);
		// An overdraft fails as a whole: the balance stays at 10 and nothing is tracked. Only the
		// successful debits count, giving 10 coins and 2 gems.
		Assert.False(cc.DebitAmmount(DT.COINS, 11));
		Assert.Equal(10, cc.Balance(DT.COINS));
		Assert.Equal(0, Spent(TI.SPEND_COINS));
		Assert.True(cc.DebitAmmount(DT.COINS, 10));
		Assert.Equal(0, cc.Balance(DT.COINS));
		cc.CreditAmmount(DT.GEMS, 3);
		Assert.True(cc.DebitAmmount(DT.GEMS, 2));
		Assert.Equal(new[] { 10, 2 }, new[] { Spent(TI.SPEND_COINS), Spent(TI.SPEND_GEMS) });
	}

	[Fact]
	public void BalancesSurviveARestartAndResetChangesMemoryOnly() {
		CurrencyController cc = new CurrencyController();
		Assert.True(cc.IsFirstTimeUsed);
		cc.CreditAmmount(DT.GEMS, 7);
		cc.Save();
		// Reset clears only memory. A controller built afterwards still loads the saved 7 gems and
		// is no longer a first use.
		cc.Reset();
		Assert.Equal(0, cc.Balance(DT.GEMS));
		CurrencyController loaded = new CurrencyController();
		Assert.False(loaded.IsFirstTimeUsed);
		Assert.Equal(7, loaded.Balance(DT.GEMS));
	}

	/// <summary>
	/// Saves a challenge state with dates at midnight a number of days back, then returns a newly
	/// built controller. The assertions therefore see what the load-time day checks leave behind.
	/// </summary>
	static CharsConroller Saved(int startedDaysAgo, int endedDaysAgo, int nextChar, int day) {
		CharsConroller ch = new CharsConroller(null);
		ch.challengeStartedTime = DateTime.Now.Date.AddDays(-startedDaysAgo);
		ch.challengeEndedTime = DateTime.Now.Date.AddDays(-endedDaysAgo);
		ch.nextChar = nextChar;
		ch.challengeDay = day;
		ch.SaveAll();
		return new CharsConroller(null);
	}

	[Theory]
	[InlineData(0, 5, 2, 3)] // started today: letters and streak kept
	[InlineData(2, 1, 0, 3)] // finished yesterday: letters cleared, streak kept
	[InlineData(3, 2, 0, 0)] // a day missed: both cleared
	public void ChallengeProgressAndStreakOverDays(int startedDaysAgo, int endedDaysAgo, int nextChar, int day) {
		// Every case saves letter 2 and streak 3; only the ages of the start and end dates change.
		CharsConroller ch = Saved(startedDaysAgo, endedDaysAgo, 2, 3);
		Assert.Equal(new[] { nextChar, day }, new[] { ch.GetCharProgress(), ch.GetChallengeDay() });
	}

	[Fact]
	public void LettersFromAnEarlierDayAreDroppedBeforeTheNextIsPicked() {
		CharsConroller ch = Saved(0, 5, 2, 0);
		Assert.Equal(ch.NextWord()[2], ch.GetNextChar());
		// Moving the start back a day in memory, with no reload, already makes GetNextChar drop
		// the letters and return the word's first letter. The day check therefore also runs when
		// the next letter is read.
		ch.challengeStartedTime = DateTime.Now.Date.AddDays(-1);
		Assert.Equal(ch.NextWord()[0], ch.GetNextChar());
		Assert.Equal(0, ch.GetCharProgress());
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(5, 5)]
	public void AFullWordExtendsTheStreakUpToFiveAndPaysItInGems(int day, int newDay) {
		World.Scene();
		CharsConroller ch = Controller.c.GetCharsController();
		int gems = Controller.c.storeController.GetGems();
		ch.challengeDay = day;
		ch.challengeStartedTime = DateTime.Now.Date;
		// Setting nextChar to the last index means one CharCollected finishes the word. The streak
		// goes from 1 to 2, but 5 stays 5. The gem reward equals the new streak, and no letter
		// spawns for the rest of the day, even at distance 1000.
		ch.nextChar = ch.NextWord().Length - 1;
		ch.CharCollected();
		Assert.Equal(newDay, ch.GetChallengeDay());
		Assert.Equal(gems + newDay, Controller.c.storeController.GetGems());
		Assert.True(ch.IsDailyChallengeCompletedForToday());
		Assert.False(ch.GenerateChar(1000f));
	}

	[Fact]
	public void LettersComeAt20ThenGapsGrowBy20AndRestartWithEachRun() {
		CharsConroller ch = new CharsConroller(null);
		// Letters come at 20, 60 and 120, so the gaps grow from 40 to 60. A distance just short of
		// each mark, such as 19.9 or 59.9, gives none.
		bool[] got = new[] { 19.9f, 20f, 59.9f, 60f, 119.9f, 120f }.Select(ch.GenerateChar).ToArray();
		Assert.Equal(new[] { false, true, false, true, false, true }, got);
		ch.NewGame();
		Assert.True(ch.GenerateChar(20f));
	}

	[Fact]
	public void GemRollsOncePerMarkCrossed() {
		GemsController g = new GemsController(World.Sleeping());
		// Draws counts the random rolls made during a call. A roll happens only on the call that
		// passes a mark, here between 24 and 26 and between 40 and 51, and never again until the
		// next mark.
		int[] draws = new[] { 24f, 26f, 40f, 51f, 60f }.Select(d => World.Draws(() => g.GenerateGem(d))).ToArray();
		Assert.Equal(new[] { 0, 1, 0, 1, 0 }, draws);
	}

	[Fact]
	public void PastTheLastMarkGemsRollEvery250AndANewRunStartsOver() {
		GemsController g = new GemsController(World.Sleeping());
		float[] run = { 400f, 421f, 600f, 671f, 900f, 921f };
		// Rolls at 421, 671 and 921 are 250 apart, while 600 and 900 fall short. After NewGame the
		// same distances give exactly the same rolls.
		int[] first = run.Select(d => World.Draws(() => g.GenerateGem(d))).ToArray();
		g.NewGame();
		int[] second = run.Select(d => World.Draws(() => g.GenerateGem(d))).ToArray();
		Assert.Equal(new[] { 1, 1, 0, 1, 0, 1 }, first);
		Assert.Equal(first, second);
	}

	[Fact]
	public void GemChanceIs015AtMarksAnd004BeyondTimesOneAndAHalfInTheFreeVersion() {
		GemsController g = new GemsController(World.Sleeping());
		// At a mark the chance is 0.15 × 1.5 = 0.225, so a roll in 0.2–0.225 gives a gem and one
		// in 0.225–0.3 does not. Beyond the last mark it is 0.04 × 1.5 = 0.06. The call at 421
		// uses up that mark's roll, so the next pinned value is spent at 671.
		World.NextValueIn(0.2f, 0.225f);
		Assert.True(g.GenerateGem(26f));
		g.NewGame();
		World.NextValueIn(0.225f, 0.3f);
		Assert.False(g.GenerateGem(26f));
		g.GenerateGem(421f);
		World.NextValueIn(0.05f, 0.06f);
		Assert.True(g.GenerateGem(671f));
		World.NextValueIn(0.06f, 0.1f);
		Assert.False(g.GenerateGem(921f));
	}

	[Fact]
	public void CoinRowsNeedMoreThanTheGapOfTheirDistanceBand() {
		CoinsController cc = new CoinsController(null);
		// A new row needs strictly more than the band's gap. Near the start, 41.5 − 1.5 = 40 is
		// refused and 41.6 is accepted. Near 500 the gap is 18, so 518 is refused and 518.5 is
		// accepted.
		bool[] got = new[] { 1f, 1.5f, 41.5f, 41.6f, 500f, 518f, 518.5f }.Select(d => cc.GenerateCoin(d) != null).ToArray();
		Assert.Equal(new[] { false, true, false, true, true, false, true }, got);
		cc.NewGame();
		Assert.NotNull(cc.GenerateCoin(1.5f));
	}

	[Theory]
	[InlineData(50f, 1f, 0f)]
	[InlineData(162.5f, 0.5f, 1f)]
	[InlineData(600f, 0f, 0.5f)]
	[InlineData(1200f, 0f, 0f)]
	public void CoinColoursShiftFromGoldToRedToBlueWithDistance(float distance, float gold, float red) {
		// The returned pair is the gold and red shares. At 162.5 the two are half and half; at 600
		// red is down to 0.5, and at 1200 both are 0.
		Assert.Equal(new[] { gold, red }, new CoinsController(null).GenerateCoin(distance));
	}

	[Fact]
	public void PowerUpsComeAfter30ThenMoreThan60ApartNeverTheSameTwice() {
		CollectibleGenerator g = new CollectibleGenerator();
		Assert.Null(g.GenerateCollectible(30f));
		// The first power-up needs more than 30. The next needs more than 60 after that, so 90.5,
		// exactly 60 after 30.5, is refused and 91 is accepted.
		Assert.NotNull(g.GenerateCollectible(30.5f));
		Assert.Null(g.GenerateCollectible(90.5f));
		Assert.NotNull(g.GenerateCollectible(91f));
		g.NewGame();
		List<string> got = Enumerable.Range(0, 40).Select(i => g.GenerateCollectible(31f + 61f * i)).ToList();
		// Zipping the list with itself shifted by one pairs each power-up with the one before it.
		// Over 40 draws all four kinds appear.
		Assert.All(got.Skip(1).Zip(got), p => Assert.NotEqual(p.First, p.Second));
		Assert.Equal(new[] { "SCORE_X2", "SHIELD", "SLOWER", "WINGS" }, got.Distinct().OrderBy(s => s));
	}

	[Fact]
	public void TilesComeFromTheFirstLevelPlusOneAndNeverRepeatTheLastTwo() {
		World.Scene();
		GameStats gs = Controller.c.GetGameStats();
		gs.Level = 2;
		NewTileController ntc = new NewTileController(Controller.c.GetCache(), gs);
		// At level 2 the pool is three tiles. Since a tile may not repeat either of the last two,
		// every window of three in a row is all different.
		string[] tags = Enumerable.Range(0, 12).Select(i => ntc.GetNextTile().tag).ToArray();
		Assert.All(tags, t => Assert.Contains(t, new[] { "TILE_3", "MTILE_1", "TILE_6" }));
		for (int i = 2; i < tags.Length; i++) {
			Assert.Equal(3, new[] { tags[i], tags[i - 1], tags[i - 2] }.Distinct().Count());
		}
		Assert.Null(ntc.TileAt(-1));
		Assert.Null(ntc.TileAt(ntc.MaxTiles()));
		Assert.Equal("TILE_35", ntc.TileAt(ntc.MaxTiles() - 1));
	}

	[Fact]
	public void ScoreX2DoesNotMoveTheLevelTarget() {
		World.Scene();
		Controller.c.GetGameStats().Level = 5;
		// Sets the private distance to 100 by reflection. Progress is 0.5 both before and after
		// the score boost, which raises the factor to 4, so the level target follows distance and
		// not score.
		typeof(Controller).GetField("distance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Controller.c, 100f);
		float without = Controller.c.GetCurrentProgress();
		Controller.c.collectibleUIController.ActivateScore();
		Assert.Equal(4, Controller.c.GetScoreFactor());
		Assert.Equal(new[] { 0.5f, 0.5f }, new[] { without, Controller.c.GetCurrentProgress() });
	}

	[Fact]
	public void AStoredLevelBeyondTheTilesIsClampedOnStart() {
		// A stored level of 100 lies past the last tile index, so it is clamped to MaxTiles − 1
		// when the game starts.
		World.Scene(() => SecurePlayerPrefs.SetInt("current_level", 100));
		Assert.Equal(Controller.c.GetNewTileController().MaxTiles() - 1, Controller.c.GetGameStats().Level);
	}
}
