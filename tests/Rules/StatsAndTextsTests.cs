/*
 * Checks the GameStats start values and how they persist across restarts, the daily free diamond,
 * and how Texts loads its language files. The language tests load the game assembly again in its
 * own context under a chosen culture, then read Texts members by reflection from that copy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text.Json;
using Xunit;

namespace Rules;

[Collection("Rules")]
public class StatsAndTextsTests {
	public StatsAndTextsTests() {
		World.Fresh();
	}

	[Fact]
	public void AFirstStartIsLevel4WithSoundOnAndTheFreeDiamond() {
		GameStats gs = GameStats.GetGameStats();
		// The expected values, in order: level, music, sound, run count, free diamond, highscore
		// and ads removed.
		Assert.Equal(new object[] { 4, true, true, 1, true, 0, false }, new object[] { gs.Level, gs.IsMusicOn, gs.IsSoundOn, gs.RunCount, gs.CanHaveFreeDiamond, gs.Highscore, gs.AreAdsRemoved });
	}

	[Fact]
	public void SavedStatsComeBackAndEachStartCountsARun() {
		GameStats gs = GameStats.GetGameStats();
		World.Restart();
		// The first start was never saved, so this start counts as run 1. After SaveAll and a
		// restart the count is 2.
		Assert.Equal(1, GameStats.GetGameStats().RunCount);
		gs = GameStats.GetGameStats();
		gs.Level = 9;
		gs.IsMusicOn = false;
		gs.Highscore = 700;
		gs.SaveAll();
		World.Restart();
		gs = GameStats.GetGameStats();
		Assert.Equal(new object[] { 9, false, true, 700, 2 }, new object[] { gs.Level, gs.IsMusicOn, gs.IsSoundOn, gs.Highscore, gs.RunCount });
		// A demo start saves without replacing them.
		World.Restart();
		GameStats.GetGameStats(true).SaveAll();
		World.Restart();
		gs = GameStats.GetGameStats();
		Assert.Equal(new[] { 9, 700 }, new[] { gs.Level, gs.Highscore });
	}

	[Fact]
	public void TheFreeDiamondComesBackOnTheNextCalendarDay() {
		GameStats gs = GameStats.GetGameStats();
		gs.FreeDiamondCollected();
		Assert.False(gs.CanHaveFreeDiamond);
		// The collection time is saved, and a restart on the same day still refuses the diamond. A
		// stored time one minute before today's midnight counts as the previous day, so it is
		// offered again.
		gs.SaveFreeSTuffVideo();
		World.Restart();
		Assert.False(GameStats.GetGameStats().CanHaveFreeDiamond);
		SecurePlayerPrefs.SetString("LFVDT", DateTime.Now.Date.AddMinutes(-1).ToBinary().ToString());
		SecurePlayerPrefs.Save();
		World.Restart();
		Assert.True(GameStats.GetGameStats().CanHaveFreeDiamond);
	}

	/// <summary>
	/// A Texts of its own, as a new start would load it: the game's assembly loaded again, its
	/// static constructor run under that culture.
	/// </summary>
	static Type FreshTexts(string culture) {
		CultureInfo old = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		try {
			// The context is collectible. Loading the assembly again gives a separate Texts type,
			// whose static state is apart from the one the other tests use.
			Type t = new AssemblyLoadContext(culture, true).LoadFromAssemblyPath(typeof(Texts).Assembly.Location).GetType("Texts");
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return t;
		} finally {
			// Restoring the culture in finally keeps a failing load from changing the culture for
			// later tests.
			CultureInfo.CurrentCulture = old;
		}
	}

	static object Get(Type texts, string name, params object[] args) {
		PropertyInfo p = texts.GetProperty(name);
		// A property is tried first. Otherwise a static method of any visibility is invoked with
		// the arguments.
		return p != null ? p.GetValue(null) : texts.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
	}

	static string Resource(string name) {
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name));
	}

	[Theory]
	[InlineData("de-DE", "de")]
	[InlineData("ja-JP", "en")]
	public void TheDeviceLanguagePicksItsFilesAndAnyOtherGetsEnglish(string culture, string lang) {
		Type t = FreshTexts(culture);
		JsonElement texts = JsonDocument.Parse(Resource("texts_" + lang + ".json")).RootElement;
		string[] words = Resource("words_" + lang + ".txt").Trim().Split('\n');
		Assert.Equal(texts.GetProperty("score").GetString(), Get(t, "Score"));
		Assert.Equal(texts.GetProperty("upgrade_all_powers_to_lvl").GetString(), Get(t, "UpgradeAllPowerUpsToLvl"));
		// The word index wraps around the list: with 10 words, 13 gives words[3].
		Assert.Equal(words[3], Get(t, "GetWordForDayOfYear", words.Length + 3));
	}

	[Fact]
	public void AKeyMissingFromTheLanguageFileKeepsTheEnglishText() {
		Type t = FreshTexts("en-US");
		object english = Get(t, "Close");
		// A JSON without "close" leaves the English text in place. One with "close" replaces it.
		Get(t, "ReadTextForKey", "close", SimpleJSON.JSON.Parse("{\"score\":\"Punkte\"}"));
		Assert.Equal(english, Get(t, "Close"));
		Get(t, "ReadTextForKey", "close", SimpleJSON.JSON.Parse("{\"close\":\"Zu\"}"));
		Assert.Equal("Zu", Get(t, "Close"));
	}
}
