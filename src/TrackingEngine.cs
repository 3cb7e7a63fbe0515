/*
 * Lazily created singleton that counts gameplay statistics. Each TItems value has a TrackItem with
 * three counters: lifetime total, current game and current period. The constructor creates one
 * TrackItem per enum value, loads saved JSON through IOUtils, then zeroes the per-game counters.
 * Event methods add to the counters through UpdateTI. SPGameOver clears the game counters and
 * saves, StartNewPeriod clears the game and period counters, and Reset clears everything without
 * saving. Serialization is hand-built JSON, with the period start stored as DateTime.ToBinary.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class TrackingEngine {
	public enum TItems{
		COINS, 
		GEMS, 
		SPEND_COINS, 
		SPEND_GEMS, 
		DAILY_CHALLENGE,
		DAILY_CHALLENGE_IN_A_ROW,
		DAILY_LETTER,
		COLLECT_SHIELD,
		COLLECT_WINGS,
		COLLECT_HASTE,
		COLLECT_SNAIL,
		COLLECT_SCORE_DOUBLER,
		COLLECT_POWER_UP,
		DIE,
		CRASH_IN_LINE,
		CRASH_IN_DYN_TILE,
		RESURRECT,
		SCORE,
		HIGHSCORE,
		NEW_SP_GAME,
		CONTINUE_GAME,
		UPGRADE_SHIELD_TO_LVL,
        UPGRADE_WINGS_TO_LVL,
		UPGRADE_SCORE_DOUBLER_TO_LVL,
		UPGRADE_SNAIL_TO_LVL,
		UPGRADE_ALL_POWER_UPS_TO_LVL,
	}

	public const string PERIOD_STARTED_TIME = "PST";

	/// <summary>
	/// Created the first time te is read; building it reads the tracker file from disk.
	/// </summary>
	static TrackingEngine tracking;

	public DateTime periodStartedTime = DateTime.UtcNow;
	/// <summary>
	/// CreateTrackedItems adds an entry for every enum value, so indexing by any TItems value finds
	/// an item.
	/// </summary>
	Dictionary<TItems,TrackItem> trackedItems = new Dictionary<TItems, TrackItem>();
	public static TrackingEngine te {
		get { if (tracking == null) {tracking = new TrackingEngine();} return tracking;}
	}

    /// <summary>
    /// A count of exactly 1 picks the singular text and any other count, 0 included, picks the
    /// plural. DIE, the two crash items, RESURRECT and CONTINUE_GAME have no case and fall back to
    /// the enum name.
    /// </summary>
    public string GetI18nStringForTItem(TItems item, int count = 1)
    {
        switch (item)
        {
            case TItems.COINS:
            case TItems.SPEND_COINS: return count == 1 ? Texts.Coin : Texts.Coins;
            case TItems.GEMS:
            case TItems.SPEND_GEMS: return count == 1 ? Texts.Gem : Texts.Gems;
            case TItems.DAILY_CHALLENGE:
            case TItems.DAILY_CHALLENGE_IN_A_ROW: return count == 1 ? Texts.DailyChallenge : Texts.DailyChallenges;
            case TItems.DAILY_LETTER: return count == 1 ? Texts.DailyLetter : Texts.DailyLetters;
            case TItems.SCORE: return Texts.ScoreLC;
            case TItems.HIGHSCORE: return Texts.HighscoreLC;
            case TItems.COLLECT_POWER_UP: return count == 1 ? Texts.PowerUp : Texts.PowerUps;
            case TItems.COLLECT_SHIELD: return count == 1 ? Texts.ShieldPU : Texts.ShieldPUs;
            case TItems.COLLECT_WINGS: return count == 1 ? Texts.WingsPU : Texts.WingsPUs;
            case TItems.COLLECT_HASTE: return count == 1 ? Texts.HastePU : Texts.HastePUs;
            case TItems.COLLECT_SNAIL: return count == 1 ? Texts.SnailPU : Texts.SnailPUs;
            case TItems.COLLECT_SCORE_DOUBLER: return count == 1 ? Texts.ScoreDPU : Texts.ScoreDPUs;
            case TItems.NEW_SP_GAME: return count == 1 ? Texts.NewSPGame : Texts.NewSPGames;
            case TItems.UPGRADE_SHIELD_TO_LVL: return Texts.UpgradeShieldToLvl;
            case TItems.UPGRADE_WINGS_TO_LVL: return Texts.UpgradeWingsToLvl;
            case TItems.UPGRADE_SCORE_DOUBLER_TO_LVL: return Texts.UpgradeScoreDoublerToLvl;
            case TItems.UPGRADE_SNAIL_TO_LVL: return Texts.UpgradeSnailToLvl;
            case TItems.UPGRADE_ALL_POWER_UPS_TO_LVL: return Texts.UpgradeAllPowerUpsToLvl;
            default: return item.ToString();
        }
    }

    /// <summary>
    /// Matches names without regard to case, so "coins" returns COINS. Throws ArgumentException
    /// when no name matches, and a null str throws at ToLowerInvariant.
    /// </summary>
    public static T FromString<T>(string str) where T : struct
    {
        var values = GetEnumValues<T>();
        foreach (var value in values)
        {
            if (value.ToString().ToLowerInvariant().Equals(str.ToLowerInvariant()))
            {
                return value;
            }
        }
        throw new ArgumentException("FromString<T> can not find an enum valur for the string: " + str, "T");
    }

    public static T[] GetEnumValues<T>() where T : struct
    {
        // The struct constraint alone still admits non-enum types, so the enum check has to happen
        // at runtime.
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("GetValues<T> can only be called for types derived from System.Enum", "T");
        }
        return (T[])Enum.GetValues(typeof(T));
    }

	/// <summary>
	/// The items must exist before Load, because FromJson writes into existing entries.
	/// </summary>
	private TrackingEngine(){
		CreateTrackedItems ();
		Load ();
	}

	public TrackItem GetTrackedItem(TItems item){
		return trackedItems [item];
	}

	public void Resurrect(){
		UpdateTI (TItems.RESURRECT, 1);
	}

	public void ContinueGame()
	{
		UpdateTI(TItems.CONTINUE_GAME, 1);
	}

	public void CrashInLine(){
		UpdateTI (TItems.DIE, 1);
		UpdateTI (TItems.CRASH_IN_LINE, 1);
	}

	public void CrashInDynTile(){
		UpdateTI (TItems.DIE, 1);
		UpdateTI (TItems.CRASH_IN_DYN_TILE, 1);
	}


	/// <summary>
	/// SCORE gets the amount on all three counters. HIGHSCORE only accumulates the current game's
	/// running score in LastGame; its Total and LastPeriod change only through UpdateHighScore.
	/// </summary>
	public void ScoreProgress(int ammount){
		UpdateTI (TItems.SCORE, ammount);
		trackedItems [TItems.HIGHSCORE].LastGame += ammount;
	}
		
	public void CoinsSpend(int ammount){
		UpdateTI (TItems.SPEND_COINS, ammount);
	}

	public void GemsSpend(int ammount){
		UpdateTI (TItems.SPEND_GEMS, ammount);
	}

	/// <summary>
	/// challengeDay 0 breaks the streak, 1 starts it at 1, and any other value extends the current
	/// period streak by one.
	/// </summary>
	public void DailyChallengeCompleted(int challengeDay){
		var t = trackedItems [TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW];

		if (challengeDay == 0) {
			t.LastPeriod = 0;
			return;
		} 

        // Total counts every completion and LastGame marks one for this game. Day 0 returns before
        // this point, so a broken streak adds nothing.
        t.Total++;
        t.LastGame = 1;
        // Example: LastPeriod 3 and challengeDay 4 give 4, while challengeDay 1 restarts the
        // streak at 1 whatever it was before.
        t.LastPeriod = challengeDay == 1 ? 1 : (t.LastPeriod + 1);

        UpdateTI (TItems.DAILY_CHALLENGE, 1);
	}

	public void DaillyLetterCollected(){
		UpdateTI (TItems.DAILY_LETTER, 1);
	}

	public void ShieldCollected(){
		UpdateTI (TItems.COLLECT_SHIELD, 1);
		UpdateTI (TItems.COLLECT_POWER_UP, 1);

		
	}

	public void WingsCollected(){
		UpdateTI (TItems.COLLECT_WINGS, 1);
		UpdateTI (TItems.COLLECT_POWER_UP, 1);

	
	}

	public void SnailCollected(){
		UpdateTI (TItems.COLLECT_SNAIL, 1);
		UpdateTI (TItems.COLLECT_POWER_UP, 1);
	
	}

	public void HasteCollected(){
		UpdateTI (TItems.COLLECT_HASTE, 1);
		UpdateTI (TItems.COLLECT_POWER_UP, 1);
				
	}

	public void ScoreDoublerCollected(){
		UpdateTI (TItems.COLLECT_SCORE_DOUBLER, 1);
		UpdateTI (TItems.COLLECT_POWER_UP, 1);
				
	}

	public void CoinsCollected(int ammount){
		UpdateTI (TItems.COINS, ammount);
	}

	/// <summary>
	/// Defaults to one gem when no amount is passed.
	/// </summary>
	public void GemCollected(int ammount=1){
		UpdateTI (TItems.GEMS, ammount);
	}

	/// <summary>
	/// Only changes memory; Save has to be called to make the reset persist.
	/// </summary>
	public void Reset(){
		periodStartedTime = DateTime.UtcNow;
		foreach (var item in trackedItems) {
			ResetTrackingInfo(item.Key);
		}
	}

	private void ResetTrackingInfo(TItems item){
		var t = trackedItems [item];
		t.Total = 0;
		t.LastGame = 0;
		t.LastPeriod = 0;
	}

	/// <summary>
	/// Keeps the best value ever in Total and the best in this period in LastPeriod. For example,
	/// with Total 500, LastPeriod 200 and an amount of 300, Total stays 500 and LastPeriod becomes
	/// 300.
	/// </summary>
	public void UpdateHighScore(int ammount){
		var hs = trackedItems [TItems.HIGHSCORE];
		if (hs.Total < ammount) {
			hs.Total = ammount;
		}

		if (hs.LastPeriod < ammount) {
			hs.LastPeriod = ammount;
		}
	}

	/// <summary>
	/// Adds the same amount to all three counters, so every event counts toward the lifetime, game
	/// and period totals at once.
	/// </summary>
	private void UpdateTI(TItems item, int ammount = 1){
		var t = trackedItems [item];
		t.Total += ammount;
		t.LastGame += ammount;
		t.LastPeriod += ammount;
	}
	
	private void Load(){
		var json = IOUtils.LoadTracker ();

		if (json != null) {
			FromJson(json);
		} 

		// Runs whether or not a file was found, so a new session always starts with every per-game
		// counter at 0.
		ResetOnGameOver ();
	}

	private void CreateTrackedItems(){
		periodStartedTime = DateTime.UtcNow;

		var tEnum = GetEnumValues<TItems>();
		for (int i = 0; i < tEnum.Length; i++) {
			trackedItems.Add(tEnum[i], new TrackItem());
		}
	}

	/// <summary>
	/// Output has the form {"PST":"&lt;binary time&gt;","COINS":{"T":"5","LG":"0","LP":"5"},...},
	/// with one entry per tracked item in dictionary order.
	/// </summary>
	public string ToJson(){
		var sb = new StringBuilder ();
		//count until we reach  last item of dictionary
		int count = trackedItems.Count;

		//start object
		sb.Append ("{");
		sb.Append ("\"" + PERIOD_STARTED_TIME + "\":").Append("\"" + periodStartedTime.ToBinary ().ToString () + "\",");

		foreach (var item in trackedItems) {
			sb.Append("\"" + item.Key.ToString() + "\":").Append(item.Value.ToJson());
			
			//decrement until we reach  last item of dictionary
			if(--count > 0){
				sb.Append(",");
			}
		}
		//end of object
		sb.Append ("}");
		return sb.ToString ();
	}

	private void FromJson(string json){
		var tracked = JSON.Parse (json);
		// .Date drops the time of day, so a loaded period start is midnight of the saved day,
		// while a freshly set one keeps the full UtcNow time.
		periodStartedTime = DateTime.FromBinary (Convert.ToInt64 (tracked [PERIOD_STARTED_TIME].Value)).Date;
		
		var tEnum = GetEnumValues<TItems>();
		for (int i = 0; i < tEnum.Length; i++) {
			var item = tracked [tEnum[i].ToString ()];
			// Only entries with at least one child are copied; any other item keeps the zero
			// counters it was created with.
			if (0 < item.Count) {
				trackedItems [tEnum[i]].FromJson (item);
			}
		}
	}

	public void NewSPGame(){
		UpdateTI (TItems.NEW_SP_GAME, 1);
	}

	private void ResetOnGameOver(){
		foreach (var ti in trackedItems.Values) {
			ti.LastGame = 0;
		}
	}

	public void SPGameOver(){
		ResetOnGameOver ();
		Save ();
	}

	/// <summary>
	/// Clears the game and period counters but keeps each Total, and does not save.
	/// </summary>
	public void StartNewPeriod(){
		periodStartedTime = DateTime.UtcNow;

		ResetOnGameOver ();

		foreach (var ti in trackedItems.Values) {
			ti.LastPeriod = 0;
		}
	}

	public void Save (){
		IOUtils.SaveTracker (ToJson ());
	}
}

/// <summary>
/// Holds the three counters for one tracked item and converts them to and from JSON under the short
/// keys T, LG and LP.
/// </summary>
public class TrackItem{
	public const string TOTAL = "T";
	public const string LAST_GAME = "LG";
	public const string LAST_PERIOD = "LP";

	public int Total{get; set;}
	
	public int LastGame{get; set;}
	
	public int LastPeriod{get; set;}
	
	public string ToJson(){
		var sb = new StringBuilder ();
		// Numbers are written as quoted strings, and FromJson reads them back with AsInt.
		sb.Append ("{\"").Append (TOTAL).Append ("\":\"").Append (Total).Append ("\",\"");

		sb.Append (LAST_GAME).Append ("\":\"").Append (LastGame).Append ("\",\"");

		sb.Append (LAST_PERIOD).Append ("\":\"").Append (LastPeriod).Append ("\"}");
		return sb.ToString ();
	}
		
	public void FromJson(JSONNode n){
		Total = n [TOTAL].AsInt;
		LastGame = n [LAST_GAME].AsInt;
		LastPeriod = n [LAST_PERIOD].AsInt;
	}
}
