/*
 * Loads the game's localized interface strings and a list of daily words from Unity Resources the
 * first time the class is used. The static constructor asks the Android Java runtime for the
 * device language and maps it to a LANGS value. It then loads the English text JSON and word list,
 * and loads the chosen language's files on top of them. Any key that a translation lacks keeps its
 * English value, and a word list that is too short leaves the English words in place. After that,
 * the static properties and GetWordForDayOfYear only read the shared dictionary and array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Texts
{
	/// <summary>
	/// Only the static constructor uses these values, as switch cases to choose which resource
	/// files to load after English.
	/// </summary>
	public enum LANGS {EN, DE, IT, RU, FR, ES}

	/// <summary>
	/// Only the static constructor writes this. Changing it later does not reload anything, because
	/// ReadTexts and LoadWords are called only from that constructor.
	/// </summary>
	public static LANGS lang = LANGS.EN;

	/// <summary>
	/// Holds key to text pairs. English entries are written first, and the selected language then
	/// overwrites the keys it provides.
	/// </summary>
	private static Dictionary<string, string> texts = new Dictionary<string, string>();
	/// <summary>
	/// Stays null until a LoadWords call finds more than one line. If no file qualifies,
	/// GetWordForDayOfYear throws.
	/// </summary>
	private static string[] words;

	/// <summary>
	/// The runtime runs this once, before the first member access. If it throws, for example
	/// because a resource is missing, the exception is wrapped in a TypeInitializationException and
	/// the class cannot be used afterwards.
	/// </summary>
	static Texts()
	{
		// The result is an English language name such as "German". It is compared with
		// SystemLanguage enum names, which are also English words.
		string sysLang = DetectLang();
		// The match is an exact, case-sensitive string comparison. "German" gives DE, while a name
		// that matches none of the five checked names, such as "Japanese", falls through to EN.
		if (SystemLanguage.German.ToString().Equals(sysLang)) lang = LANGS.DE;
		else if (SystemLanguage.Italian.ToString().Equals(sysLang)) lang = LANGS.IT;
		else if (SystemLanguage.Russian.ToString().Equals(sysLang)) lang = LANGS.RU;
		else if (SystemLanguage.French.ToString().Equals(sysLang)) lang = LANGS.FR;
		else if (SystemLanguage.Spanish.ToString().Equals(sysLang)) lang = LANGS.ES;
		else lang = LANGS.EN;

		// English is always loaded first so it acts as the fallback for every key and for the word
		// list.
		ReadTexts("texts_en");
		LoadWords("words_en");

		// The EN case does nothing because the English files are already loaded. Every other case
		// loads its language's files over the English data.
		switch(lang)
		{
		case LANGS.EN:
			break;
		case LANGS.DE:
			ReadTexts("texts_de");
			LoadWords("words_de");
			break;
		case LANGS.IT:
			ReadTexts("texts_it");
			LoadWords("words_it");
			break;
		case LANGS.RU:
			ReadTexts("texts_ru");
			LoadWords("words_ru");
			break;
		case LANGS.FR:
			ReadTexts("texts_fr");
			LoadWords("words_fr");
			break;
		case LANGS.ES:
			ReadTexts("texts_es");
			LoadWords("words_es");
			break;
		}
	}

	/// <summary>
	/// This runs through Unity's Android JNI bridge. It takes the default java.util.Locale and asks
	/// for its language name as displayed in the US locale, so the name comes back in English
	/// whatever the device language is.
	/// </summary>
	private static string DetectLang()
	{
		AndroidJavaClass javaLocale = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject currentLocale = javaLocale.CallStatic<AndroidJavaObject>("getDefault");
		// Passing Locale.US as the display locale is what keeps the returned name in English,
		// which the SystemLanguage comparisons depend on.
		AndroidJavaObject usLocale = javaLocale.GetStatic<AndroidJavaObject>("US");
		return currentLocale.Call<string>("getDisplayLanguage", usLocale);
	}

	/// <summary>
	/// The file name has no extension, as Resources.Load requires. Only the keys named below are
	/// copied, so other keys in the JSON are ignored. Adding a new accessor property also needs a
	/// matching ReadTextForKey call here, or the property throws KeyNotFoundException.
	/// </summary>
	private static void ReadTexts(string filename)
	{
		// If no TextAsset has this name, Resources.Load returns null and the next line throws a
		// NullReferenceException from inside the static constructor.
		TextAsset textJsonFileInput = (TextAsset)Resources.Load(filename, typeof(TextAsset));
		SimpleJSON.JSONNode textJSON = SimpleJSON.JSON.Parse(textJsonFileInput.text);

		// Each call copies one key. The keys are grouped in the same order as the accessor
		// sections further down.
		ReadTextForKey("score", textJSON);
		ReadTextForKey("highscore", textJSON);
		ReadTextForKey("next_level", textJSON);
		ReadTextForKey("level_unlocked", textJSON);
		ReadTextForKey("hold_the_line", textJSON);
		ReadTextForKey("touch_to_move", textJSON);
		ReadTextForKey("touch_me", textJSON);
		ReadTextForKey("to_play", textJSON);
		ReadTextForKey("to_continue", textJSON);
		ReadTextForKey("close", textJSON);
		ReadTextForKey("copyright", textJSON);
		ReadTextForKey("music_by", textJSON);
		ReadTextForKey("privacy_policy", textJSON);
		ReadTextForKey("exit_game", textJSON);
		ReadTextForKey("exit", textJSON);
		ReadTextForKey("info_title", textJSON);
		ReadTextForKey("check_exit", textJSON);

		// These five keys feed the FBFeed properties.
		ReadTextForKey("fb_feed_no_score", textJSON);
		ReadTextForKey("fb_feed_score_pre", textJSON);
		ReadTextForKey("fb_feed_score_post", textJSON);
		ReadTextForKey("fb_feed_link_name", textJSON);
		ReadTextForKey("fb_feed_link_cap", textJSON);

		// These keys feed the continue-after-crash properties. Note that continue_spend is read by
		// the property named SpendGems.
		ReadTextForKey("you_crashed", textJSON);
		ReadTextForKey("continue_free", textJSON);
		ReadTextForKey("continue_spend", textJSON);

		ReadTextForKey("store", textJSON);
		ReadTextForKey("some_gems", textJSON);
		ReadTextForKey("some_more_gems", textJSON);
		ReadTextForKey("much_more_gems", textJSON);
		ReadTextForKey("lots_of_gems", textJSON);
		ReadTextForKey("some_coins", textJSON);
		ReadTextForKey("some_more_coins", textJSON);
		ReadTextForKey("much_more_coins", textJSON);
		ReadTextForKey("lots_of_coins", textJSON);
		ReadTextForKey("remove_ads", textJSON);
		ReadTextForKey("ads_removed", textJSON);
		ReadTextForKey("restore_purchases", textJSON);

		ReadTextForKey("day", textJSON);
		ReadTextForKey("today", textJSON);
		ReadTextForKey("dc_complete", textJSON);
		ReadTextForKey("daily_challenge", textJSON);
		ReadTextForKey("collect_letters", textJSON);
		ReadTextForKey("time_left", textJSON);
		ReadTextForKey("next_challenge_in", textJSON);
		ReadTextForKey("come_back_and_win", textJSON);

		ReadTextForKey("cookie_consent_title", textJSON);
		ReadTextForKey("cookie_consent_text", textJSON);
		ReadTextForKey("cookie_consent_accept_and_close", textJSON);
		ReadTextForKey("cookie_consent_more_info", textJSON);

        ReadTextForKey("download_game_button", textJSON);

        ReadTextForKey("house_ads_dialog_title", textJSON);
        ReadTextForKey("store_dialog_store_tab_title", textJSON);
        ReadTextForKey("store_dialog_boosts_tab_title", textJSON);
        
		ReadTextForKey("shield_boost_name", textJSON);
		ReadTextForKey("wings_boost_name", textJSON);
		ReadTextForKey("snail_boost_name", textJSON);
		ReadTextForKey("score_boost_name", textJSON);
		ReadTextForKey("boost_buy_max_text", textJSON);

		ReadTextForKey("house_ad_button_top", textJSON);
		ReadTextForKey("house_ad_button_bottom", textJSON);

		ReadTextForKey("dravodex_house_ad", textJSON);

		ReadTextForKey("free_stuff_video_title", textJSON);
		ReadTextForKey("free_stuff_video_label", textJSON);

		ReadTextForKey("unlock_level", textJSON);

		ReadTextForKey("settings_dialog_title", textJSON);
		ReadTextForKey("music_is_on", textJSON);
		ReadTextForKey("music_is_off", textJSON);
		ReadTextForKey("sound_is_on", textJSON);
		ReadTextForKey("sound_is_off", textJSON);

		ReadTextForKey("collect_bonus_title", textJSON);
		ReadTextForKey("collect_bonus_button", textJSON);

		ReadTextForKey("reengagement_title", textJSON);
		ReadTextForKey("reengagement_msg", textJSON);
		ReadTextForKey("reengagement_welcome_bonus", textJSON);

		ReadTextForKey("beat_the_highscore", textJSON);

		ReadTextForKey("play", textJSON);
		ReadTextForKey("upgrade", textJSON);
		ReadTextForKey("continue_game", textJSON);
		ReadTextForKey("continue_games", textJSON);
		ReadTextForKey("continue_game_in_one_run", textJSON);
		ReadTextForKey("collect", textJSON);
		ReadTextForKey("collect_in_one_run", textJSON);
		ReadTextForKey("spend", textJSON);
		ReadTextForKey("complete", textJSON);
		ReadTextForKey("complete_in_one_run", textJSON);
		ReadTextForKey("left", textJSON);

		ReadTextForKey("complete_days_in_a_row", textJSON);
		ReadTextForKey("make_score_points", textJSON);
		ReadTextForKey("make_score_points_in_one_run", textJSON);
		ReadTextForKey("pick_up", textJSON);
		ReadTextForKey("pick_up_in_one_run", textJSON);
		ReadTextForKey("mission_completed_progress", textJSON);
		ReadTextForKey("mission_set_completed_progress", textJSON);
		ReadTextForKey("mission_reward_for", textJSON);
		ReadTextForKey("mission_set", textJSON);

		ReadTextForKey("skip", textJSON);

		ReadTextForKey("coin", textJSON);
		ReadTextForKey("coins", textJSON);
		ReadTextForKey("gem", textJSON);
		ReadTextForKey("gems", textJSON);
		ReadTextForKey("gems_uc", textJSON);
		ReadTextForKey("daily_letter", textJSON);
		ReadTextForKey("daily_letters", textJSON);
		ReadTextForKey("daily_challenges", textJSON);
		
		ReadTextForKey("power_up", textJSON);
		ReadTextForKey("power_ups", textJSON);
		ReadTextForKey("shield_pu", textJSON);
		ReadTextForKey("shield_pus", textJSON);
		ReadTextForKey("wings_pu", textJSON);
		ReadTextForKey("wings_pus", textJSON);
		ReadTextForKey("haste_pu", textJSON);
		ReadTextForKey("haste_pus", textJSON);
		ReadTextForKey("snail_pu", textJSON);
		ReadTextForKey("snail_pus", textJSON);
		ReadTextForKey("score_doubler_pu", textJSON);
		ReadTextForKey("score_doubler_pus", textJSON);
		
		ReadTextForKey("new_sp_game", textJSON);
		ReadTextForKey("new_sp_games", textJSON);
		ReadTextForKey("score_lc", textJSON);
		ReadTextForKey("highscore_lc", textJSON);
		
		ReadTextForKey("upgrade_shield_to_lvl", textJSON);
		ReadTextForKey("upgrade_wings_to_lvl", textJSON);
		ReadTextForKey("upgrade_snail_to_lvl", textJSON);
		ReadTextForKey("upgrade_score_doubler_to_lvl", textJSON);
		ReadTextForKey("upgrade_all_powers_to_lvl", textJSON);
		
		ReadTextForKey("missions", textJSON);
	}

	/// <summary>
	/// The node is indexed by key and converted to string. A value is stored only when that string
	/// is not null, so a key the JSON lacks leaves any earlier entry, usually the English one,
	/// unchanged.
	/// </summary>
	private static void ReadTextForKey(string key, SimpleJSON.JSONNode n)
	{
		string text = n[key];
		if(text != null)
		{
			// Assigning through the indexer adds the key or replaces its value, so reading a
			// second file never throws on keys that already exist.
			texts[key] = text;
		}
	}

	/// <summary>
	/// The modulo wraps the index around the list. For example, with 100 words, day 250 gives index
	/// 50. A negative dayOfYear gives a negative remainder in C#, which is out of range. If words
	/// is null, this throws.
	/// </summary>
	public static string GetWordForDayOfYear(int dayOfYear)
	{
		return words[dayOfYear % words.Length];
	}

	/// <summary>
	/// Trim removes leading and trailing whitespace, so a final newline does not add an empty
	/// entry. The split is on '\n' only, so any '\r' before a line break stays at the end of that
	/// word.
	/// </summary>
	private static void LoadWords(string filename)
	{
		TextAsset wordsFileInput = (TextAsset)Resources.Load(filename, typeof(TextAsset));
		string[] ws = wordsFileInput.text.Trim().Split('\n');
		// The list is stored only when there are at least two lines. For example, "a\nb\n" becomes
		// ["a","b"] and is stored, while an empty file becomes [""] of length 1 and keeps the
		// previous list.
		if (1 < ws.Length) 
		{
			words = ws;
		}
	}

	// Accessors for texts
	// Common
	public static string Score {get{return texts["score"];}}
	/// <summary>
	/// Each property indexes the dictionary directly with a fixed key. If no loaded JSON supplied
	/// that key, reading the property throws KeyNotFoundException; it does not return null.
	/// </summary>
	public static string Highscore {get{return texts["highscore"];}}
	public static string NextLevel {get{return texts["next_level"];}}
	public static string LevelUnlocked {get{return texts["level_unlocked"];}}
	/// <summary>
	/// The property names do not always match their keys. StayOnTheLine reads "hold_the_line" and
	/// KeepTouching reads "touch_to_move", so search by the key string when renaming.
	/// </summary>
	public static string StayOnTheLine {get{return texts["hold_the_line"];}}
	public static string KeepTouching {get{return texts["touch_to_move"];}}
	public static string TouchMe {get{return texts["touch_me"];}}
	public static string ToPlay {get{return texts["to_play"];}}
	public static string ToContinue {get{return texts["to_continue"];}}
	public static string Close {get{return texts["close"];}}
	public static string Copyright {get{return texts["copyright"];}}
	public static string MusicBy {get{return texts["music_by"];}}
	public static string PrivacyPolicy {get{return texts["privacy_policy"];}}
	public static string ExitGame {get{return texts["exit_game"];}}
	public static string Exit {get{return texts["exit"];}}
	/// <summary>
	/// ExitWindowText reads "check_exit", not a key built from its own name.
	/// </summary>
	public static string ExitWindowText {get{return texts["check_exit"];}}
	public static string InfoDialogTitle {get{return texts["info_title"];}}
	
	// Social
	public static string FBFeedNoScore {get{return texts["fb_feed_no_score"];}}
	public static string FBFeedScorePre {get{return texts["fb_feed_score_pre"];}}
	public static string FBFeedScorePost {get{return texts["fb_feed_score_post"];}}
	public static string FBFeedLinkName {get{return texts["fb_feed_link_name"];}}
	public static string FBFeedLinkCap {get{return texts["fb_feed_link_cap"];}}
	
	// Continue
	public static string YouCrashed {get{return texts["you_crashed"];}}
	public static string ContinueForFree {get{return texts["continue_free"];}}
	/// <summary>
	/// SpendGems reads "continue_spend" because it belongs to the continue dialog group.
	/// </summary>
	public static string SpendGems {get{return texts["continue_spend"];}}
	
	// Store
	public static string Store {get{return texts["store"];}}
	public static string SomeGems {get{return texts["some_gems"];}}
	/// <summary>
	/// MoreGems and MoreCoins read the "some_more_..." keys, and MuchMoreGems reads
	/// "much_more_gems".
	/// </summary>
	public static string MoreGems {get{return texts["some_more_gems"];}}
	public static string MuchMoreGems {get{return texts["much_more_gems"];}}
	public static string LotsOfGems {get{return texts["lots_of_gems"];}}
	public static string SomeCoins {get{return texts["some_coins"];}}
	public static string MoreCoins {get{return texts["some_more_coins"];}}
	public static string MuchMoreCoins {get{return texts["much_more_coins"];}}
	public static string LotsOfCoins {get{return texts["lots_of_coins"];}}
	public static string RemoveAds {get{return texts["remove_ads"];}}
	public static string AdsRemoved {get{return texts["ads_removed"];}}
	public static string RestorePurchases {get{return texts["restore_purchases"];}}
	
	// Daily Challenges
	public static string Day {get{return texts["day"];}}
	public static string Today {get{return texts["today"];}}
	public static string DCComplete {get{return texts["dc_complete"];}}
	public static string DailyChallenge {get{return texts["daily_challenge"];}}
	public static string CollectLetters {get{return texts["collect_letters"];}}
	public static string TimeLeft {get{return texts["time_left"];}}
	public static string NextChallengeIn {get{return texts["next_challenge_in"];}}
	public static string ComeBackAndWin {get{return texts["come_back_and_win"];}}
	
	// Consent
	public static string CookieConsentTitle {get{return texts["cookie_consent_title"];}}
	public static string CookieConsentText {get{return texts["cookie_consent_text"];}}
	/// <summary>
	/// The key includes "_and_close", which the property name leaves out.
	/// </summary>
	public static string CookieConsentAccept {get{return texts["cookie_consent_accept_and_close"];}}
	public static string CookieConsentInfo {get{return texts["cookie_consent_more_info"];}}

    // Ads
    public static string DownloadAGameButton {get{return texts["download_game_button"];}}
    /// <summary>
    /// This key is loaded with the store tab titles in ReadTexts but is exposed here in the ads
    /// group.
    /// </summary>
    public static string HouseAdsDialogTitle {get{return texts["house_ads_dialog_title"];}}
	

	// Store boosts tab
	public static string StoreDialogStoreTabTitle {get{return texts["store_dialog_store_tab_title"];}}
	public static string StoreDialogBoostsTabTitle {get{return texts["store_dialog_boosts_tab_title"];}}
	public static string BoostNameShield {get{return texts["shield_boost_name"];}}
	public static string BoostNameWings {get{return texts["wings_boost_name"];}}
	public static string BoostNameSnail {get{return texts["snail_boost_name"];}}
	public static string BoostNameScore {get{return texts["score_boost_name"];}}
	/// <summary>
	/// This reads "boost_buy_max_text", so the key carries a "_text" suffix that the property name
	/// drops.
	/// </summary>
	public static string BoostBuyMax {get{return texts["boost_buy_max_text"];}}

	// House Ad
	public static string HouseAdButtonTop {get{return texts["house_ad_button_top"];}}
	public static string HouseAdButtonBottom {get{return texts["house_ad_button_bottom"];}}
	/// <summary>
	/// The property name repeats its key word for word, so any change to the key has to be made in
	/// ReadTexts and here together.
	/// </summary>
	public static string DravodexHouseAd {get{return texts["dravodex_house_ad"];}}

	public static string FreeStuffVideoTitle {get{return texts["free_stuff_video_title"];}}
	public static string FreeStuffVideoLabel {get{return texts["free_stuff_video_label"];}}

	// Unlock level reward
	public static string UnlockLevel {get{return texts["unlock_level"];}}

	// Settings
	public static string SettingsDialogTitle {get{return texts["settings_dialog_title"];}}
	public static string MusicIsOn {get{return texts["music_is_on"];}}
	public static string MusicIsOff {get{return texts["music_is_off"];}}
	public static string SoundIsOn {get{return texts["sound_is_on"];}}
	public static string SoundIsOff {get{return texts["sound_is_off"];}}

	// Offerwall / Received rewards
	public static string CollectBonusTitle {get{return texts["collect_bonus_title"];}}
	public static string CollectBonusButton {get{return texts["collect_bonus_button"];}}

	// Reengagement
	public static string ReengagementTitle{get{return texts["reengagement_title"];}}
	public static string ReengagementMsg{get{return texts["reengagement_msg"];}}
	public static string ReengagementWelcomeBonus{get{return texts["reengagement_welcome_bonus"];}}
	
	// Leaderboard(s)
	public static string BeatTheHighscore{get{return texts["beat_the_highscore"];}}
	
	// Missions
	public static string Play{get{return texts["play"];}}
	public static string Upgrade{get{return texts["upgrade"];}}
	public static string ContinueGame{get{return texts["continue_game"];}}
	public static string ContinueGames{get{return texts["continue_games"];}}
	public static string ContinueGameInOneRun{get{return texts["continue_game_in_one_run"];}}
	public static string Collect{get{return texts["collect"];}}
	public static string CollectInOneRun{get{return texts["collect_in_one_run"];}}
	public static string Spend{get{return texts["spend"];}}
	public static string Complete{get{return texts["complete"];}}
	public static string CompleteInOneRun{get{return texts["complete_in_one_run"];}}
	public static string Left{get{return texts["left"];}}
	
	public static string CompleteDaysInARow{get{return texts["complete_days_in_a_row"];}}
	public static string MakeScorePoints{get{return texts["make_score_points"];}}
	public static string MakeScorePointsInOneRun{get{return texts["make_score_points_in_one_run"];}}
	public static string PickUp{get{return texts["pick_up"];}}
	public static string PickUpInOneRun{get{return texts["pick_up_in_one_run"];}}
	/// <summary>
	/// MissionXCompleted and MissionSetXCompleted read the "..._completed_progress" keys.
	/// </summary>
	public static string MissionXCompleted{get{return texts["mission_completed_progress"];}}
	public static string MissionSetXCompleted{get{return texts["mission_set_completed_progress"];}}
	public static string MissionRewardFor{get{return texts["mission_reward_for"];}}
	public static string MissionSet{get{return texts["mission_set"];}}
	
	// Missions and Rewards
	public static string Skip{get{return texts["skip"];}}
	
	public static string Coin{get{return texts["coin"];}}
	public static string Coins{get{return texts["coins"];}}
	public static string Gem{get{return texts["gem"];}}
	public static string Gems{get{return texts["gems"];}}
	/// <summary>
	/// GemsUC and Gems are separate keys, so each language file must supply both.
	/// </summary>
	public static string GemsUC{get{return texts["gems_uc"];}}
	public static string DailyLetter{get{return texts["daily_letter"];}}
	public static string DailyLetters{get{return texts["daily_letters"];}}
	public static string DailyChallenges{get{return texts["daily_challenges"];}}
	
	public static string PowerUp{get{return texts["power_up"];}}
	public static string PowerUps{get{return texts["power_ups"];}}
	public static string ShieldPU{get{return texts["shield_pu"];}}
	public static string ShieldPUs{get{return texts["shield_pus"];}}
	public static string WingsPU{get{return texts["wings_pu"];}}
	public static string WingsPUs{get{return texts["wings_pus"];}}
	public static string HastePU{get{return texts["haste_pu"];}}
	public static string HastePUs{get{return texts["haste_pus"];}}
	public static string SnailPU{get{return texts["snail_pu"];}}
	public static string SnailPUs{get{return texts["snail_pus"];}}
	/// <summary>
	/// The ScoreD prefix maps to the "score_doubler_" keys.
	/// </summary>
	public static string ScoreDPU{get{return texts["score_doubler_pu"];}}
	public static string ScoreDPUs{get{return texts["score_doubler_pus"];}}
	
	public static string NewSPGame{get{return texts["new_sp_game"];}}
	public static string NewSPGames{get{return texts["new_sp_games"];}}
	/// <summary>
	/// ScoreLC and HighscoreLC are separate entries from Score and Highscore, with their own keys.
	/// </summary>
	public static string ScoreLC{get{return texts["score_lc"];}}
	public static string HighscoreLC{get{return texts["highscore_lc"];}}
	
	public static string UpgradeShieldToLvl{get{return texts["upgrade_shield_to_lvl"];}}
	public static string UpgradeWingsToLvl{get{return texts["upgrade_wings_to_lvl"];}}
	public static string UpgradeSnailToLvl{get{return texts["upgrade_snail_to_lvl"];}}
	public static string UpgradeScoreDoublerToLvl{get{return texts["upgrade_score_doubler_to_lvl"];}}
	/// <summary>
	/// This reads "upgrade_all_powers_to_lvl". The key has "powers" where the property name has
	/// "PowerUps".
	/// </summary>
	public static string UpgradeAllPowerUpsToLvl{get{return texts["upgrade_all_powers_to_lvl"];}}
	
	/// <summary>
	/// This is the last key copied in ReadTexts, so an entry added at the end of that list pairs
	/// with a property added here.
	/// </summary>
	public static string Missions{get{return texts["missions"];}}
}
