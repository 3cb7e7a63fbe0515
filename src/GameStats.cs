/*
 * Loads the player's level, progress, high scores, audio switches, ad purchase state and
 * free-diamond timing from SecurePlayerPrefs, keeps them in one shared instance, and writes them
 * back on request. GetGameStats creates that instance on its first call, so the demo flag passed
 * then decides for the whole run whether stored values or fixed demo values are used. Callers
 * change the properties freely, and must then call SaveAll or one of the single-setting save
 * methods for a change to persist.
 */
using System;

public class GameStats
{
   private const string LEVEL = "current_level";
   private const string PROGRESS = "current_progress";
   private const string HIGHSCORE = "highscore";
   private const string HIGHSCORE_IN_GP = "gp_highscore";
   private const string MUSIC_ON = "music_on";
   private const string AUDIO_ON = "audio_on";
   private const string RUN_COUNT = "run_count";
   private const string NOT_FIRST_GEMS = "not_first_gems";
   private const string ADS_REMOVED = "ads_removed";
   private const string LAST_FREE_VIDEO_DIAMONDS_TIME = "LFVDT"; 
   private DateTime lastFreeVideoDimondsTime;

   private static GameStats gameStats = null;
   private bool isDemoMode;
   public int RunCount { get; set; }

   private GameStats(bool isDemoMode)
   {
       this.isDemoMode = isDemoMode;
       Level = this.isDemoMode ? 29 : SecurePlayerPrefs.GetInt(LEVEL, 0);
       IsMusicOn = 1 == SecurePlayerPrefs.GetInt(MUSIC_ON, 0);
       IsSoundOn = 1 == SecurePlayerPrefs.GetInt(AUDIO_ON, 0);
       // A stored level of 0 means there is no saved game yet, so the first run starts at the
       // first tile level with music and sound on; demo mode never reaches this because its level
       // is 29.
       if (Level == 0) {
           Level = NewTileController.FIRST;
           IsMusicOn = true;
           IsSoundOn = true;
       }
       // Each construction counts as one launch: a stored count of 4 loads as 5, and SaveAll
       // writes it back.
       RunCount = SecurePlayerPrefs.GetInt(RUN_COUNT, 0) + 1;
       CurrentProgress = this.isDemoMode ? 0.8f : SecurePlayerPrefs.GetFloat(PROGRESS, 0f);
       Highscore = this.isDemoMode ? 100 : SecurePlayerPrefs.GetInt(HIGHSCORE, 0);
       HighscoreGP = this.isDemoMode ? 100 : SecurePlayerPrefs.GetInt(HIGHSCORE_IN_GP, 0);
       AreAdsRemoved = SecurePlayerPrefs.GetBool(ADS_REMOVED);

       // Setting this 100 days back makes the free diamond available when no time is stored.
       lastFreeVideoDimondsTime = DateTime.Now.AddDays(-100);
       string storedTime = SecurePlayerPrefs.GetString(LAST_FREE_VIDEO_DIAMONDS_TIME, string.Empty);
       if (0 < storedTime.Trim().Length) {
           // The stored time is cut to midnight of its day, so availability works by calendar day:
           // collected at 23:00 and loaded at 00:30 the next day gives 24.5 hours, Days 1, and the
           // free diamond is available.
           lastFreeVideoDimondsTime = DateTime.FromBinary(Convert.ToInt64(storedTime)).Date;
       }
       TimeSpan ts = DateTime.Now - lastFreeVideoDimondsTime;
       CanHaveFreeDiamond = 0 < ts.Days;
   }

   public int Level { get; set; }

   public float CurrentProgress { get; set; }

   public int Highscore { get; set; }

   public int HighscoreGP { get; set; }

   public bool IsSoundOn { get; set; }

   public bool IsMusicOn { get; set; }

   public bool AreAdsRemoved { get; set; }

   public bool CanHaveFreeDiamond {
       get; set;
   }

   public static GameStats GetGameStats(bool isDemoMode = false)
   {
      if (gameStats == null)
      {
         gameStats = new GameStats(isDemoMode);
      }
      
      return gameStats;
   }

   /// <summary>
   /// This only updates memory; SaveFreeSTuffVideo or SaveAll must follow for the time to survive a
   /// restart.
   /// </summary>
   public void FreeDiamondCollected() {
       CanHaveFreeDiamond = false;
       lastFreeVideoDimondsTime = DateTime.Now;
   }

   /// <summary>
   /// AreAdsRemoved is left as it is, so a reset keeps the purchase; everything is then written
   /// through SaveAll, which in demo mode skips level, progress and scores.
   /// </summary>
   public void ResetAll()
   {
      Level = NewTileController.FIRST;
      CurrentProgress = 0;
      Highscore = 0;
      HighscoreGP = 0;
      IsSoundOn = true;
      IsMusicOn = true;
      RunCount = 0;
      CanHaveFreeDiamond = true;
      SaveAll();
   }

   public void SaveAll()
   {
      // In demo mode, level, progress and scores are not written, so demo play never replaces
      // real progress or scores.
      if (!isDemoMode)
      {
         SecurePlayerPrefs.SetInt(LEVEL, Level);
         SecurePlayerPrefs.SetFloat(PROGRESS, CurrentProgress);
         SecurePlayerPrefs.SetInt(HIGHSCORE, Highscore);
         SecurePlayerPrefs.SetInt(HIGHSCORE_IN_GP, HighscoreGP);
      }
      SecurePlayerPrefs.SetInt(AUDIO_ON, IsSoundOn ? 1 : 0);
      SecurePlayerPrefs.SetInt(MUSIC_ON, IsMusicOn ? 1 : 0);
      SecurePlayerPrefs.SetInt(RUN_COUNT, RunCount);
      SecurePlayerPrefs.SetBool(NOT_FIRST_GEMS, true);
      SecurePlayerPrefs.SetBool(ADS_REMOVED, AreAdsRemoved);

      SecurePlayerPrefs.SetString(LAST_FREE_VIDEO_DIAMONDS_TIME, lastFreeVideoDimondsTime.ToBinary().ToString());

      SecurePlayerPrefs.Save();
   }

   public void SaveMusicOn() {
       SecurePlayerPrefs.SetInt(MUSIC_ON, IsMusicOn ? 1 : 0);
       SecurePlayerPrefs.Save();
   }

   public void SaveSoundOn() {
       SecurePlayerPrefs.SetInt(AUDIO_ON, IsSoundOn ? 1 : 0);
       SecurePlayerPrefs.Save();
   }

   public void SaveAdsRemoved() {
       SecurePlayerPrefs.SetBool(ADS_REMOVED, AreAdsRemoved);
       SecurePlayerPrefs.Save();
   }

   public void SaveFreeSTuffVideo() {
       SecurePlayerPrefs.SetString(LAST_FREE_VIDEO_DIAMONDS_TIME, lastFreeVideoDimondsTime.ToBinary().ToString());
       SecurePlayerPrefs.Save();
   }

}
