/*
 * Checks SecurePlayerPrefs, which keeps each value encrypted in PlayerPrefs under the MD5 of its
 * key and falls back to plain prefs and then to a default, and the encrypted save files of
 * IOUtils. TrackingTests then checks how TrackingEngine keeps counters for the running game, the
 * period and all time, how it saves and restores them as JSON, and its streak, highscore, enum and
 * text rules.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;
using TI = TrackingEngine.TItems;

namespace Rules;

[Collection("Rules")]
public class SavesTests {
	public SavesTests() {
		World.Fresh();
	}

	/// <summary>
	/// Upper-case hex of the MD5 of the UTF-8 key. Raw prefs are looked up under this name, so it
	/// must match the key the store uses.
	/// </summary>
	static string Md5(string s) {
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s)));
	}

	[Fact]
	public void SecureValuesSurviveARestartEncryptedUnderTheirMd5Key() {
		SecurePlayerPrefs.SetString("name", "line");
		SecurePlayerPrefs.SetInt("count", -42);
		SecurePlayerPrefs.SetFloat("ratio", 0.25f);
		SecurePlayerPrefs.SetBool("flag", true);
		SecurePlayerPrefs.Save();
		World.Restart();
		Assert.Equal("line", SecurePlayerPrefs.GetString("name"));
		Assert.Equal(-42, SecurePlayerPrefs.GetInt("count"));
		Assert.Equal(0.25f, SecurePlayerPrefs.GetFloat("ratio"));
		Assert.True(SecurePlayerPrefs.GetBool("flag"));
		Assert.False(PlayerPrefs.HasKey("name"));
		// Using "line" as the default means the assertion fails both if the hashed entry is
		// missing and if it holds the plain text.
		Assert.NotEqual("line", PlayerPrefs.GetString(Md5("name"), "line"));
	}

	[Fact]
	public void ValuesWrittenByEarlierInstallsStillDecrypt() {
		// Written with the fixed password; a change of the key formula breaks every saved game.
		const string cipher = "LnQPrH4h5Tb4pYH6JbU4XA==";
		Assert.Equal("follow", Encrypter.DecryptString(cipher));
		PlayerPrefs.SetString(Md5("word"), cipher);
		// The same ciphertext placed under the hashed key is read back through the normal getter.
		Assert.Equal("follow", SecurePlayerPrefs.GetString("word"));
	}

	[Fact]
	public void MissingEntriesFallBackToPlainPrefsThenToTheDefault() {
		PlayerPrefs.SetString("s", "plain");
		// The plain-prefs fallback applies only when no default is passed. With a default, the
		// default wins even though a plain value exists.
		Assert.Equal("plain", SecurePlayerPrefs.GetString("s"));
		Assert.Equal("dflt", SecurePlayerPrefs.GetString("s", "dflt"));
		Assert.Equal(3, SecurePlayerPrefs.GetInt("none", 3));
		Assert.Equal(2f, SecurePlayerPrefs.GetFloat("none", 2f));
		Assert.True(SecurePlayerPrefs.GetBool("none", true));
	}

	[Fact]
	public void UndecryptableEntriesReadAsMissingAndOnlyTrueIsTrue() {
		PlayerPrefs.SetString(Md5("i"), "not base64!");
		// Text that isn't base64 reads as missing: an empty string, or the given default for an
		// int.
		Assert.Equal("", SecurePlayerPrefs.GetString("i"));
		Assert.Equal(5, SecurePlayerPrefs.GetInt("i", 5));
		Assert.Equal("", Encrypter.DecryptString(Convert.ToBase64String(new byte[16])));
		SecurePlayerPrefs.SetString("b", "yes");
		// A stored string other than the one SetBool(true) writes reads as false, and the default
		// true is ignored because the entry exists.
		Assert.False(SecurePlayerPrefs.GetBool("b", true));
	}

	[Fact]
	public void SaveFilesAreEncryptedAndMissingOrBrokenFilesReadAsNullOrEmpty() {
		Assert.Null(IOUtils.LoadMissions());
		IOUtils.SaveMissions("{\"M\":1}");
		string file = Path.Combine(Application.persistentDataPath, "data", "file3");
		// The file on disk doesn't contain the JSON text. A missing file reads as null, while one
		// that cannot be decrypted reads as an empty string.
		Assert.DoesNotContain("\"M\"", File.ReadAllText(file));
		Assert.Equal("{\"M\":1}", IOUtils.LoadMissions());
		File.WriteAllText(file, "garbage");
		Assert.Equal("", IOUtils.LoadMissions());
	}
}

[Collection("Rules")]
public class TrackingTests {
	public TrackingTests() {
		World.Fresh();
	}

	static TrackItem Item(TI i) {
		return TrackingEngine.te.GetTrackedItem(i);
	}

	[Fact]
	public void CountersSurviveARestartWithoutTheRunningGameAndThePeriodStartsAtMidnight() {
		TrackingEngine te = TrackingEngine.te;
		// After 5 coins, a new period and 3 more, the restart keeps a Total of 8 and a LastPeriod
		// of 3. The running game's count is not restored. The period start comes back as that
		// day's midnight.
		te.CoinsCollected(5);
		te.StartNewPeriod();
		te.CoinsCollected(3);
		DateTime started = te.periodStartedTime;
		te.Save();
		World.Restart();
		TrackItem c = Item(TI.COINS);
		Assert.Equal(new[] { 8, 0, 3 }, new[] { c.Total, c.LastGame, c.LastPeriod });
		Assert.Equal(started.Date, TrackingEngine.te.periodStartedTime);
	}

	[Fact]
	public void JsonIsStrictWithStringCountersAndItemsMissingFromAnOlderFileLoadAsZero() {
		TrackingEngine.te.GemCollected(2);
		JsonElement root = JsonDocument.Parse(TrackingEngine.te.ToJson()).RootElement;
		// Counters are written as JSON strings, with one property per item plus one more for the
		// period start. An older file holding only COINS still loads: its LG of 2 comes back as 0,
		// and the missing GEMS loads as 0.
		Assert.Equal("2", root.GetProperty("GEMS").GetProperty("T").GetString());
		Assert.Equal(Enum.GetValues<TI>().Length + 1, root.EnumerateObject().Count());
		IOUtils.SaveTracker("{\"PST\":\"" + DateTime.UtcNow.ToBinary() + "\",\"COINS\":{\"T\":\"4\",\"LG\":\"2\",\"LP\":\"1\"}}");
		World.Restart();
		Assert.Equal(new[] { 4, 0, 1 }, new[] { Item(TI.COINS).Total, Item(TI.COINS).LastGame, Item(TI.COINS).LastPeriod });
		Assert.Equal(0, Item(TI.GEMS).Total);
	}

	[Fact]
	public void StreakRestartsAtOneGrowsAndBreaksOnZero() {
		TrackingEngine te = TrackingEngine.te;
		te.DailyChallengeCompleted(2);
		te.DailyChallengeCompleted(3);
		// Two completions give a streak of 2, a completion for day 1 restarts it at 1, and 0
		// breaks it.
		Assert.Equal(2, Item(TI.DAILY_CHALLENGE_IN_A_ROW).LastPeriod);
		te.DailyChallengeCompleted(1);
		Assert.Equal(1, Item(TI.DAILY_CHALLENGE_IN_A_ROW).LastPeriod);
		te.DailyChallengeCompleted(0);
		Assert.Equal(0, Item(TI.DAILY_CHALLENGE_IN_A_ROW).LastPeriod);
		Assert.Equal(3, Item(TI.DAILY_CHALLENGE_IN_A_ROW).Total);
		Assert.Equal(3, Item(TI.DAILY_CHALLENGE).Total);
	}

	[Fact]
	public void HighscoreKeepsTheBestOfAllTimeAndOfThePeriod() {
		TrackingEngine te = TrackingEngine.te;
		te.ScoreProgress(40);
		// Score progress sets both the game's best and the period score to 40. The highscore keeps
		// the larger value, so 300 after 500 changes nothing until a new period resets the period
		// best.
		Assert.Equal(40, Item(TI.HIGHSCORE).LastGame);
		Assert.Equal(40, Item(TI.SCORE).LastPeriod);
		te.UpdateHighScore(500);
		te.UpdateHighScore(300);
		Assert.Equal(500, Item(TI.HIGHSCORE).LastPeriod);
		te.StartNewPeriod();
		te.UpdateHighScore(300);
		Assert.Equal(new[] { 500, 300 }, new[] { Item(TI.HIGHSCORE).Total, Item(TI.HIGHSCORE).LastPeriod });
	}

	[Fact]
	public void GameOverSavesWithoutTheGameNewPeriodKeepsTotalsAndResetClearsAll() {
		TrackingEngine te = TrackingEngine.te;
		te.ShieldCollected();
		te.CrashInLine();
		// A shield also counts as a power-up, and a crash in line also counts as a death.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Item(TI.COLLECT_POWER_UP).LastGame, Item(TI.DIE).Total, Item(TI.CRASH_IN_LINE).Total });
		// Game over clears the per-game counts and writes the tracker file.
		te.SPGameOver();
		Assert.Equal(0, Item(TI.COLLECT_SHIELD).LastGame);
		Assert.NotNull(IOUtils.LoadTracker());
		te.StartNewPeriod();
		Assert.Equal(new[] { 1, 0 }, new[] { Item(TI.COLLECT_SHIELD).Total, Item(TI.COLLECT_SHIELD).LastPeriod });
		te.Reset();
		Assert.Equal(0, Item(TI.COLLECT_SHIELD).Total);
	}

	[Fact]
	public void EnumNamesMatchIgnoringCaseAndUnknownNamesThrow() {
		Assert.Equal(TI.SPEND_GEMS, TrackingEngine.FromString<TI>("spend_Gems"));
		// "GEM" matches no item name, even ignoring case, so parsing throws.
		Assert.Throws<ArgumentException>(() => TrackingEngine.FromString<TI>("GEM"));
	}

	[Fact]
	public void ItemNamesAreSingularOnlyForOne() {
		TrackingEngine te = TrackingEngine.te;
		// A count of exactly 1 gives the singular, 0 gives the plural, and an item without a text
		// falls back to its enum name.
		Assert.Equal(Texts.Coin, te.GetI18nStringForTItem(TI.SPEND_COINS, 1));
		Assert.Equal(Texts.Coins, te.GetI18nStringForTItem(TI.COINS, 0));
		Assert.Equal("DIE", te.GetI18nStringForTItem(TI.DIE));
	}
}
