/*
 * Runs the game loop as the scene's single controller: Awake builds the helper controllers, finds
 * the play view, player and tile parent, and lays out a first line of five tiles. Each frame,
 * Update either scrolls the tile line down by a speed-scaled step and recycles the lowest tile to
 * the top through the cache, or, after game over, steps a screen state machine. That machine moves
 * through the continue dialogs, the rewarded video and the gems store, and ends in a continue or
 * the game-over menu. Collected items, coins, score and missions report back through its public
 * methods. In-game coins reach the store only when NewGame runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour {

	/**
	 * All game screens
	 **/
	private enum GameScreens {
		/// <summary>
		/// GameOverMenu is set by ShowGameOverMenu and left by HideGameOverMenu. InFreeStuffVideo
		/// is polled by GameRunningUpdate. GameOverUpdate's switch has no case for either of them.
		/// </summary>
		InGame, GameOverMenu, InRewardedVideoDialog, InPlayingRewardedVideo, InContinueWithGemsDialog,
		InBuySomeGemsToContinueDialog, InFreeStuffVideo
	};

	/**
	 * Controller of singleton instance
	 **/
	public static Controller c;

	/**
	 * Player shield and wings activation time on game continue
	 **/
	private const float CONTINUE_GAME_SHIELD_AND_WINGS_TIME = 3.0f;

	/// <summary>
	/// Dialog shown from Start when the app was launched by a notification.
	/// </summary>
	[SerializeField]
	private ReengagementRewardDialog rrd;

	/**
	 * Various game controllers
	 **/
	public CollectibleUIController collectibleUIController;
	private CurrencyController currencyController;
	private AdsController adsController;
	public DravodexAnalytics analytics;
	public CookiesConsentDialogController ccdc;
	public ContinueGameDialogController cgDialogController;
	public RewardedVideoAdsController rewardedVideoAdsController;
	private GemsController gemController;
	private CharsConroller charController;
	private CollectibleGenerator collectibleGenerator;
	private CoinsController coinsController;
	public IAPController storeController;
	public StoreGUIController storeGUIController;
	
	/**
	 * Different states of the game
	 * (this game has three different states)
	 **/
	public const bool isFreeVersion = true;
	/// <summary>
	/// In demo mode a new game starts at distance 300, and GetNextLevelAtDistance is fixed at 400.
	/// </summary>
	public bool isDemoMode; // bacckground demo, which happens when game menu is loaded
	public bool isScalableMode; // the speed of the player increases over time
	
	/**
	 * Hooks for the player controller and audio source component on the same parent object
	 **/
	private PlayerController pc;
	private AudioController ac;

	/**
	 * Current game screen
	 **/
	private GameScreens currentScreen;

	/**
	 * Game elements and cache object
	 **/
	private GameObject playView;
	[SerializeField]
	private GameObject gameOverView;
	private Cache cache;
	private GameObject tilesParent;
	private GameObject player;
	/// <summary>
	/// Used as a ring: ctile holds the topmost, last placed slot, and the slot after it (wrapping
	/// to 0) holds the lowest tile.
	/// </summary>
	private GameObject[] tiles = new GameObject[5];

	/**
	 * Index of the last tile holder on the line
	 **/
	private int ctile;

	/**
	 * Is player moving
	 **/
	private bool isMoving;
	
	/**
	 * Current running speed
	 **/
	private float speed = 2f;

	/**
	 * Important state variables of the game controller
	 **/
	private const float GAME_OVER_WAIT_TIME = 2.0f;
	/// <summary>
	/// Cached position of tilesParent. Its y drops by each frame's step and is raised by 50
	/// whenever it passes -50.
	/// </summary>
	private Vector3 cpos;
	private float distance;
	/// <summary>
	/// Distance at the last GameOver. IsContinueGameNotStarted compares it with distance to see
	/// that the player has not moved since a continue.
	/// </summary>
	private float gameOverDistance;
	private float speedFactor = 1;
	private float tileUpdateFactor = 1;
	private bool isGameOver;
	/// <summary>
	/// Seconds spent on the InGame screen after game over. ContinueGame and ShowGameOverMenu set it
	/// back to 0.
	/// </summary>
	private float gameOverElapsedTime;

	// We need to create new tiles on demand based on players progress - distance
	private NewTileController ntc; 
	private GameStats gameStats;

	// How many times player continues the game, if by some chance this is the second continue, never show video
	private int currentGameTimesContinued;

	// Indicates when rewarded video start
	private bool isRewardedVideoStarted;
	/// <summary>
	/// Update clears it after loading the entry ad once. Start clears it on a notification launch,
	/// so that path loads a regular ad instead.
	/// </summary>
	private bool mustLoadAd = true;

	// Indicates that the daily challenge progress must be saved
	private bool mustSaveDC;

	public MissionController missionController { get; private set; }

	public void Awake() {
		c = this;	// fast way to register the controller
		
		currencyController = new CurrencyController();
		collectibleUIController.NewGame();
		gemController = new GemsController(this);
		charController = new CharsConroller(this);
		collectibleGenerator = new CollectibleGenerator();
		coinsController = new CoinsController(this);
		ac = GetComponent<AudioController>();
		adsController = GetComponent<AdsController>();
		gameStats = GameStats.GetGameStats(isDemoMode);

		playView = GameObject.FindGameObjectWithTag(Tags.PLAY_VIEW);
		adsController.gameOverGUI = gameOverView.GetComponent<GameOverGUI>();
		gameOverView.SetActive(false);
		player = GameObject.FindGameObjectWithTag(Tags.PLAYER);
		pc = player.GetComponent<PlayerController>();

		rewardedVideoAdsController = GetComponent<RewardedVideoAdsController>();
		cgDialogController.rewardedVAdsController = rewardedVideoAdsController;
		
		tilesParent = GameObject.FindGameObjectWithTag(Tags.TILES);
		cache = GetComponent<Cache>();
		ntc = new NewTileController(cache, gameStats);
		// Clamps the saved level so that Level + 1 never exceeds ntc.MaxTiles(). For example,
		// MaxTiles 4 with a saved Level 6 becomes Level 3.
		if (gameStats.Level + 1 > ntc.MaxTiles())
		{
			gameStats.Level = ntc.MaxTiles() - 1;
		}
		// Needs ntc, cache and the gem, char, collectible and coin generators created above,
		// because SetTileAt asks them to place items on each tile.
		CreateInitialLine();
		cpos = tilesParent.transform.position;

		// Game started event
		analytics.LogEvent("Game", "Started", "New Game", gameStats.Level);

		// Spells today's word as two rows of cached char objects at x = 10 + i, one row at y 10
		// and one at y 0. Each object is pushed onto initObjects, and DestroyInitObjects returns
		// them to the cache after about a second.
		char[] dayChars = Texts.GetWordForDayOfYear (DateTime.Now.DayOfYear).Trim().ToCharArray();
		for (int i = 0; i < dayChars.Length; i++) {
			var obj = cache.GetObject (Tags.CHAR);
			obj.transform.position = new Vector2 (10 + i, 10);
			obj.GetComponent<CollectableCharactersController> ().SetText (dayChars [i].ToString());
			initObjects.Push (obj);
			obj = cache.GetObject (Tags.PROG_CHAR);
			obj.transform.position = new Vector2 (10 + i, 0);
			obj.GetComponent<CollectableCharactersController> ().SetText (dayChars [i].ToString());
			initObjects.Push (obj);
		}

		// The consent dialog appears only while the run count is at most 1.
		if (1 >= gameStats.RunCount) {
			ccdc.Show();
		}
			
		missionController = new MissionController();
		if (charController.challengeDay == 0) {
			TrackingEngine.te.DailyChallengeCompleted (0);
			missionController.Update ();
		}

		DOTween.Init();
	}

	private bool isNotReengagement = true;

	public void FirstAdLoaded() {
		// Shows the entry ad only when the app was not opened from a notification, no distance has
		// been run yet, and this is not the first run. In every other case it only loads an ad.
		if (isNotReengagement && (0.0 == distance) && (1 < gameStats.RunCount)) {
			adsController.ShowEntryAd();
		} else {
			adsController.LoadAd();
		}
	}

	public void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (LocRetNot.LrnManager.WasLaunchedByNotification.Value) {
			isNotReengagement = false;
			rrd.ShowDialog();
			mustLoadAd = false;
			adsController.LoadAd();
		}
	}

	private float destroyTimer = 0;
	private const float DESTROY_INIT_OBJECT_TIME = 1.0f;
	private bool areInitObjectsNotDestroyed = true;

	/// <summary>
	/// Adds up frame time. Once past one second it clears the flag, so Update stops calling it, and
	/// pops every init object back into the cache.
	/// </summary>
	private void DestroyInitObjects() {
		destroyTimer += Time.deltaTime;
		if (DESTROY_INIT_OBJECT_TIME < destroyTimer) {
			areInitObjectsNotDestroyed = false;
			while (0 < initObjects.Count) {
				cache.PutObject(initObjects.Pop());
			}
		}
	}

	Stack<GameObject> initObjects = new Stack<GameObject>();

	public void Update () {
		// Each frame runs in this order: init-object cleanup, the one-time entry ad load, then
		// either the game-over state machine or the running update, and finally missions.
		if (areInitObjectsNotDestroyed) {
			DestroyInitObjects();
		}

		/* Load the entry ad on the first update */
		if (mustLoadAd) {
			mustLoadAd = false;
			adsController.LoadEntryAd();
		}

		if (isGameOver) {
			GameOverUpdate();
		} else {
			GameRunningUpdate();
		}
		missionController.Update ();

		/* ---------------------------------- Keyboard debug inputs ---------------------------------- */
		if (Input.GetKeyDown("1")) {
			// Keys 1 to 4 move the challenge start or end time by a day and cut it to midnight.
			// Keys 5 to 8 step challengeDay and nextChar.
			charController.challengeStartedTime = charController.challengeStartedTime.AddDays (-1).Date;
			print ("challenge started time: " + charController.challengeStartedTime);
		}
		if (Input.GetKeyDown("2")) {
			charController.challengeStartedTime = charController.challengeStartedTime.AddDays (1).Date;
			print ("challenge started time: " + charController.challengeStartedTime);
		}
		if (Input.GetKeyDown("3")) {
			charController.challengeEndedTime = charController.challengeEndedTime.AddDays (-1).Date;
			print ("challenge ended time: " + charController.challengeEndedTime);
		}
		if (Input.GetKeyDown("4")) {
			charController.challengeEndedTime = charController.challengeEndedTime.AddDays (1).Date;
			print ("challenge ended time: " + charController.challengeEndedTime);
		}
		if (Input.GetKeyDown("5")) {
			charController.challengeDay--;
			print ("challenge day: " + charController.challengeDay);
		}
		if (Input.GetKeyDown("6")) {
			charController.challengeDay++;
			print ("challenge day: " + charController.challengeDay);
		}
		if (Input.GetKeyDown("7")) {
			charController.nextChar--;
			print ("next char: " + charController.nextChar);
		}
		if (Input.GetKeyDown("8")) {
			charController.nextChar++;
			print ("next char: " + charController.nextChar);
		}
		if (Input.GetKeyDown("r")) {
			// The r key resets stats and chars. The d key wipes all PlayerPrefs and stored
			// transactions. The n key starts a new game.
			gameStats.ResetAll();
			charController.Reset ();
		}
		if (Input.GetKeyDown("d")) {
			PlayerPrefs.DeleteAll ();
			Unibiller.clearTransactions();
			PlayerPrefs.Save();
		}
		if (Input.GetKeyDown("n")) {
			StartNewGame ();
		}

		if (Input.GetKeyDown("+") || Input.GetKeyDown("l")) {
			// The +, l and - keys step the level, and . and , move the current progress by 0.1.
			gameStats.Level ++;
		}
		if (Input.GetKeyDown("-")) {
			gameStats.Level --;
		}
		if (Input.GetKeyDown(".")) {
			gameStats.CurrentProgress += 0.1f;
		}
		if (Input.GetKeyDown(",")) {
			gameStats.CurrentProgress -= 0.1f;
		}
		if (Input.GetKeyDown("c")) {
			DropDown.dd.ShowDCProgress ();
		}
		if (Input.GetKeyDown("y")) {
			currencyController.CreditAmmount (DebitableItem.DebitalbeItemType.GEMS, 15);
		}
		if (Input.GetKeyDown("z")) {
			currencyController.CreditAmmount (DebitableItem.DebitalbeItemType.COINS, 100);
		}
		if (Input.GetKeyDown("t")) {
			print (TrackingEngine.te.ToJson ());
		}
	}

	private float score = 0;
	private float lastScoreDistance = 0;

	/**
	 * Updates the total score if the player is alive and running
	 **/
	private void UpdateScore() {
		// Update the score if the player is moving (not dead yet)
		if (pc.IsMooving()) {
			float lastScore = score;
			// The added score is the distance moved since the last update times the score factor,
			// which doubles while score x2 is active. For example, at factor 1 without x2, moving 0.5
			// adds 0.5.
			score += (distance - lastScoreDistance) * GetScoreFactor();
			// Reports only the whole points crossed this frame. A score going from 2.4 to 2.6
			// reports 3 - 2 = 1, while 2.6 to 2.9 reports 0, so the reported total follows the
			// rounded score.
			int iscore = Mathf.RoundToInt(score) - Mathf.RoundToInt(lastScore);
			TrackingEngine.te.ScoreProgress(iscore);
			lastScoreDistance = distance;
		}
	}

	private void GameOverUpdate() {
		// Dispatches one handler per screen. Nothing runs here while the game-over menu is shown.
		switch (currentScreen) {
		case GameScreens.InGame:
			GameOverInGameUpdate();
			break;
		case GameScreens.InRewardedVideoDialog:
			RewardedVideoDialogUpdate();
			break;
		case GameScreens.InPlayingRewardedVideo:
			InRewardedVideoPlayingUpdate();
			break;
		case GameScreens.InContinueWithGemsDialog:
			ContinueGameWithGemsDialogUpdate();
			break;
		case GameScreens.InBuySomeGemsToContinueDialog:
			InBuySomeGemsToContinueStoreUpdate();
			break;
		}
	}

	private void GameOverInGameUpdate() {
		gameOverElapsedTime += Time.deltaTime;
		// After two seconds, the first game over of a run with a video ready opens the
		// rewarded-video dialog. A later game over, or one with no video, opens the gems dialog.
		// Because the screen changes, this fires only once.
		if (GAME_OVER_WAIT_TIME < gameOverElapsedTime) {
			if ((0 == currentGameTimesContinued) && rewardedVideoAdsController.CanPlayVideoAd()) {
				isRewardedVideoStarted = false;
				currentScreen = GameScreens.InRewardedVideoDialog;
				cgDialogController.ShowDialog(true);
			} else {
				currentScreen = GameScreens.InContinueWithGemsDialog;
				cgDialogController.ShowDialog(false);
			}
		}
	}

	/**
	 * Checks wether rewarded video is loaded
	 **/
	public bool IsVideoAvailable() {
		return rewardedVideoAdsController.IsVideoAvailable();
	}

	private void InBuySomeGemsToContinueStoreUpdate() {
		if (!storeGUIController.IsVisible()) {
			// Runs once the store closes: it tries to spend the continue cost again, and ends the
			// game if the player still cannot pay.
			if (storeController.SpendGems(GetGemsForContinue())) {
				ContinueGame();
			} else {
				ShowGameOverMenu();
			}
		}
	}

	private void RewardedVideoDialogUpdate() {
		if (!cgDialogController.IsDialogVisible()) {
			// With the dialog closed, a playing video means the player picked the video. Music is
			// muted only on the first such frame.
			if (rewardedVideoAdsController.IsVideoPlaying()) {
				if (!isRewardedVideoStarted) {
					isRewardedVideoStarted = true;
					GetAudioController().MuteMusic();
				}
				currentScreen = GameScreens.InPlayingRewardedVideo;
			} else if (cgDialogController.MustContinue) {
				ContinueWithGems();
			} else {
				ShowGameOverMenu();
			}
		}
	}

	private void ContinueGameWithGemsDialogUpdate() {
		if (!cgDialogController.IsDialogVisible()) {
			if (cgDialogController.MustContinue) {
				ContinueWithGems();
			} else {
				ShowGameOverMenu();
			}
		}
	}

	private void ContinueWithGems() {
		// The cost is 2 to the power of the continues so far: 1 gem, then 2, then 4. If the player
		// cannot pay, the free version opens the store and waits in InBuySomeGemsToContinueDialog.
		currentScreen = GameScreens.InGame;
		if (storeController.SpendGems(GetGemsForContinue())) {
			ContinueGame();
			if (MustShowAds()) {
				AdsController.ac.ShowBanner();
			}
		} else {
			if (IsFreeVersion()) {
				currentScreen = GameScreens.InBuySomeGemsToContinueDialog;
				storeGUIController.ShowStoreDialog();
			} else {
				ShowGameOverMenu();
			}
		}
	}

	private void InRewardedVideoPlayingUpdate() {
		// The player continues only if the video was fully watched. Stopping early leads to the
		// game-over menu.
		if (!rewardedVideoAdsController.IsVideoPlaying()) {
			GetAudioController().UnmuteMusic();
			if (rewardedVideoAdsController.IsVideoFullyWatched()) {
				currentScreen = GameScreens.InGame;
				ContinueGame();
			} else {
				ShowGameOverMenu();
			}
		}
	}

	public void MissionCompleted (int num) {
		DropDown.dd.MissionCompleted (num);
	}

	public void MissionSkipped (int num) {
		// Shows the same drop-down as a completed mission, then logs a skip event with the mission
		// set and mission number in its names.
		DropDown.dd.MissionCompleted (num);
		DravodexAnalytics.LogEvent ("Mission_" + missionController.GetCurrentMissionSet() + "_m_" + num + "_skipped", "MissionSkipped", "Mission_set_" + missionController.GetCurrentMissionSet() + "_m_" + num);
	}

	public void MissionSetCompleted () {
		// Completing a set grants MissionController.GEMS_ON_SET_COMPLETE gems.
		currencyController.CreditAmmount (DebitableItem.DebitalbeItemType.GEMS, MissionController.GEMS_ON_SET_COMPLETE);
		DropDown.dd.MissionSetCompleted ();
		DravodexAnalytics.LogEvent ("MissionSetCompleted_" + missionController.GetCurrentMissionSet(), "SetCompleted", missionController.GetCurrentMissionSet());
	}

	public void StartNewGame() {
		HideGameOverMenu();
		NewGame();
	}

	private void NewGame() {
		// Banks last run's coins into the store and saves before zeroing them. It then resets
		// score and distance, every helper controller and the tile line.
		TrackingEngine.te.NewSPGame();
		PauseMenuGui.pmgui.NewGame();
		if (0 != InGameCoins) {
			storeController.AddCoins(InGameCoins);
			InGameCoins = 0;
			storeController.Save();
			PlayerPrefs.Save();
		}
		score = 0;
		lastScoreDistance = 0;

		// New game started event
		analytics.LogEvent("Game", "Started", "New Game", gameStats.Level);

		ac.SetMusicVolumeToPlayLevel();
		if (isDemoMode) {
			distance = 300;
		} else {
			distance = 0;
		}
		collectibleUIController.NewGame();
		pc.NewGame();
		gemController.NewGame();
		charController.NewGame();
		collectibleGenerator.NewGame();
		coinsController.NewGame();
		// Returns all five tiles to the cache before CreateInitialLine takes a fresh set.
		ResetTiles();
		CreateInitialLine();
		isGameOver = false;
		currentGameTimesContinued = 0;
		// Recomputes speedFactor from the new distance, so a demo run starting at 300 begins at
		// factor 2.5.
		UpdateSpeedFactor ();
		mustSaveDC = false;
	}

	private void ContinueGame() {
		// Keeps distance and score. It counts the continue, which raises the next gem cost, and
		// grants shield and wings for 3 seconds before the player resumes.
		ac.PlayContinueGame();
		currentScreen = GameScreens.InGame;

		// Continue game event
		analytics.LogEvent("Game", "Rewarded", "Continue Game", gameStats.Level);

		ac.SetMusicVolumeToPlayLevel();
		gameOverElapsedTime = 0;
		currentGameTimesContinued++;
		collectibleUIController.ActivateShield(CONTINUE_GAME_SHIELD_AND_WINGS_TIME);
		collectibleUIController.ActivateWings(CONTINUE_GAME_SHIELD_AND_WINGS_TIME);
		pc.ContinueGame();
		isGameOver = false;
	}

	private void ShowGameOverMenu() {
		// Saves char progress and reports the larger of this run's score and the stored high
		// score. A coroutine updates and saves missions two seconds later.
		ac.SetMusicVolumeToGameOverLevel();
		gameOverElapsedTime = 0;
		currentScreen = GameScreens.GameOverMenu;
		playView.SetActive(false);
		gameOverView.SetActive(true);
		gameOverView.GetComponent<GameOverGUI>().Reset ();
		mustSaveDC = false;
		charController.SaveAll ();
		TrackingEngine.te.SPGameOver ();
		TrackingEngine.te.UpdateHighScore (GetScore () > GameStats.GetGameStats (false).Highscore ? GetScore () : GameStats.GetGameStats (false).Highscore);
		StartCoroutine (UpdateAndSaveMissions ());
	}

	private IEnumerator UpdateAndSaveMissions() {
		yield return new WaitForSeconds (2.0f);
		c.missionController.Update();
		c.missionController.Save();
	}

	private void HideGameOverMenu() {
		currentScreen = GameScreens.InGame;
		playView.SetActive(true);
		gameOverView.SetActive(false);
	}

	private void GameRunningUpdate() {
		// Score is updated before this frame's step is added to distance, so each frame scores the
		// movement up to the previous frame. When the player stops, pending daily-challenge
		// progress is saved once.
		isMoving = pc.IsMooving();
		if (isMoving) {
			UpdateScore();
			UpdateSpeedFactor();
			float ds = GetDS();
			distance += ds;
			cpos.y -= ds;
			tilesParent.transform.position = cpos;
		} else if (mustSaveDC) {
			mustSaveDC = false;
			charController.SaveAll ();
		}
		if (GameScreens.InFreeStuffVideo == currentScreen) {
			InFreeStuffVideoUpdate();
		}

		int firstTile = GetFirstTileIndex();
		// Recycles the lowest tile once its y plus twice its height drops below 0. For example,
		// height 10 at y -21 gives -1. A new tile from ntc goes into the freed slot, sits on top
		// of the old top tile, and that slot becomes ctile.
		if ((tiles[firstTile].transform.position.y  + tiles[firstTile].gameObject.GetComponent<TileProp>().GetHeight() * 2) < 0) {
			cache.PutObject(tiles[firstTile]);
			SetTileAt(ntc.GetNextTile(), firstTile, ctile);
			ctile = firstTile;
		}
		// Moves the parent up 50 and every tile down 50 locally, so world positions stay the same
		// while coordinates stay small.
		if (-50 > tilesParent.transform.position.y) {
			cpos.y += 50;
			tilesParent.transform.position = cpos;
			foreach (GameObject tile in tiles) {
				tile.transform.localPosition = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y - 50, tile.transform.localPosition.z);
			}
		}
	}

	public float GetDS() {
		// Step for one frame: speed 2, factor 1.5 and 0.02 seconds give 0.06.
		return speed * speedFactor * Time.deltaTime;
	}

	private void UpdateSpeedFactor() {
		// Grows by 1 per 200 distance and is capped at 2.5. Distance 100 gives 1.5, and 300 or
		// more gives 2.5. An active snail then multiplies the result by its own factor.
		speedFactor = Mathf.Min(2.5f, 1.0f + distance / 200);
		if (collectibleUIController.snail.ItemActive ()) {
			speedFactor *= ((SnailCollectibleProgressController)collectibleUIController.snail).GetSpeedFactor ();
		}
	}

	/**
	 * Returns the index of the first tile on the tiles line
	 **/
	private int GetFirstTileIndex() {
		// For example, ctile 4 wraps to 0, and ctile 2 gives 3.
		return ctile == tiles.Length - 1 ? 0 : ctile + 1;
	}

	/**
	 * Puts the current tiles line back to the cache for further use
	 **/
	private void ResetTiles() {
		for (int ix = 0; ix < tiles.Length; ix++) {
			cache.PutObject(tiles[ix]);
		}
	}

	/**
	 * Creates the initial line of tiles (every time new game is started)
	 **/
	private void CreateInitialLine() {
		// Slot 0 is always a TILE_0 object. Slots 1 to 4 come from ntc, each stacked on the one
		// before, and ctile ends at 4, the topmost.
		tiles[0] = cache.GetObject(Tags.TILE_0);
		tiles[0].transform.parent = tilesParent.transform;
		for (int ix = 1; ix < tiles.Length; ix++) {
			SetTileAt(ntc.GetNextTile(), ix, ix - 1);
		}
		ctile = tiles.Length - 1;
	}

	/**
	 * Helper function that constructs the game level line tiles from unit image
	 **/
	private void CreateInitialLineAtlas() {
		// Lays out every tile ntc knows in rows of 11, spaced 10 apart across and 15 apart down
		// from (-4, 10), and puts the player at that corner.
		tiles = new GameObject[ntc.tiles.Length];
		int k = 0;
		int l = 0;
		float xloc = 10f;
		float yloc = 15f;
		for (int i = 0; i < tiles.Length; i++) {
			tiles[i] = cache.GetObject(ntc.TileAt(i));
			tiles[i].transform.parent = tilesParent.transform;
			tiles[i].transform.localPosition = new Vector2(-4 + l * xloc, 10 - k * yloc);
			l++;
			if (11 <= l) {
				l = 0;
				k++;
			}
		}
		player.transform.position = new Vector2(-4, 10);
	}

	/**
	 * Constructs the individual tile
	 **/
	private void SetTileAt (GameObject tile, int pos, int lpos) {
		tiles[pos] = tile;
		TileProp tp = tile.GetComponent<TileProp>();
		bool forceCoins = true;
		// Only one item type goes on a tile, in this order: gem, daily-challenge char, then
		// another collectible. Coins are tried only if none of these was placed, or if the tile
		// cannot carry collectables.
		if (tp.CanHaveCollectables) {
			if (gemController.GenerateGem(distance)) {
			//there is a gem in this block
			tp.EnableCollectible(Tags.GEM);
			forceCoins = false;
			} else if (charController.GenerateChar(distance)) {
				tp.EnableChar(charController.GetNextChar());
				forceCoins = false;
			} else {
				string otherCollectible = collectibleGenerator.GenerateCollectible(distance);
				if (null != otherCollectible) {
					tp.EnableCollectible(otherCollectible);
					forceCoins = false;
				}
			}
		}
		if (forceCoins) {
			float[] coins = coinsController.GenerateCoin(distance);
			if (null != coins) {
				tp.EnableAllCommonCollectibles(coins[0], coins[1]);
			}
		}
		tiles[pos].transform.parent = tilesParent.transform;
		// Keeps x and z and sets y to the previous tile's y plus its height, so tiles stack
		// without gaps.
		tiles[pos].transform.position = new Vector3(tiles[pos].transform.position.x, tiles[lpos].transform.position.y + tiles[lpos].gameObject.GetComponent<TileProp>().GetHeight(), tiles[pos].transform.position.z);
	}

	/**
	 * Handles the game over event
	 **/
	public void GameOver () {
		// Repeated calls while the game is already over do nothing. The stored distance lets
		// IsContinueGameNotStarted spot a continued run that has not moved yet.
		if (!isGameOver) {
			// Game ended event
			analytics.LogEvent("Game", "Ended", "Game Over", GetScore());
			
			GetComponent<AudioController>().PlayGameOver();
			currencyController.Save ();
			isGameOver = true;
			gameOverDistance = distance;

			pc.OffLine();
		}
	}

	/**
	 * Getters
	 **/
	public float GetCurrentSpeed() {
		return speed * speedFactor;
	}

	public float GetSpeedFactor() {
		return speedFactor;
	}

	public float GetTileUpdateFactor() {
		return tileUpdateFactor;
	}

	// We support four levels with difficulties
	public int GetScoreFactor() {
		// The level factor, doubled while score x2 is active. Level FIRST gives 1, and level FIRST
		// + 2 with x2 gives 6.
		int x2ScoreFactor = collectibleUIController.scoreX2.ItemActive() ? 2 : 1;
		return x2ScoreFactor * (gameStats.Level - NewTileController.FIRST + 1);
	}

	public int GetGems() {
		return storeController.GetGems();
	}

	public int GetGemsForContinue() {
		// 2 to the power of this game's continues: 0 gives 1, 1 gives 2, 2 gives 4.
		return Mathf.RoundToInt(Mathf.Pow(2, currentGameTimesContinued));
	}

	// In game coins collected
	private int InGameCoins{ get; set; }

	public void GenericItemCollected(string tag) {
		// Timed items get -1 here, while ContinueGame passes 3 seconds. Any tag not listed has no
		// effect.
		switch (tag) {
		case Tags.GEM:
			TrackingEngine.te.GemCollected (1);
			PlayGemCollected();
			storeController.AddGems(1);
			break;
		case Tags.GOLD_COIN:
		case Tags.RED_COIN:
		case Tags.BLUE_COIN:
			CoinPickedUp (tag);
			break;
		case Tags.SHIELD:
			TrackingEngine.te.ShieldCollected ();
			ac.PlayShieldCollected();
			collectibleUIController.ActivateShield(-1);
			break;
		case Tags.WINGS:
			TrackingEngine.te.WingsCollected ();
			ac.PlayWingsCollected();
			collectibleUIController.ActivateWings(-1);
			break;
		case Tags.SNAIL:
			TrackingEngine.te.SnailCollected ();
			ac.PlaySnailCollected();
			collectibleUIController.ActivateSnail(-1);
			break;
		case Tags.SCORE_X2:
			TrackingEngine.te.ScoreDoublerCollected ();
			ac.PlayScoreX2Collected();
			collectibleUIController.ActivateScore(-1);
			break;
		}
	}

	private void CoinPickedUp (string type) {
		ac.PlayCoinCollected();
		int incoins = 0;
		// Gold is worth 1, red 2 and blue 3. The total stays in InGameCoins until the next NewGame
		// banks it.
		switch (type) {
		case Tags.GOLD_COIN:
			incoins = 1;
			break;
		case Tags.RED_COIN:
			incoins = 2;
			break;
		case Tags.BLUE_COIN:
			incoins = 3;
			break;
		}
		InGameCoins += incoins;
		TrackingEngine.te.CoinsCollected (incoins);
	}

	public void DCCharCollected (char c) {
		TrackingEngine.te.DaillyLetterCollected ();
		charController.CharCollected();
		// The collect sound plays only while today's challenge is not yet completed. The progress
		// drop-down shows either way.
		if (!charController.IsDailyChallengeCompletedForToday()) {
			ac.PlayCharCollected();
		}
		DropDown.dd.ShowDCProgress ();
	}

	public void PlayGemCollected() {
		ac.PlayGemCollected();
	}

	public int GetScore() {
		return (int)score;
	}

	public float GetCurrentProgress() {
		return distance / GetNextLevelAtDistance ();
	}

	public float GetNextLevelAtDistance() {
		if (isDemoMode) {
			return 400.0f;
		}
		// The level's factor, not doubled by score x2. Factors 1 to 3 give 100, 200 and 300. Any
		// other factor, including 0 or negative, scales 300 by 20% per step from 1: factor 4 gives
		// 480, factor 0 gives 240.
		int levelFactor = gameStats.Level - NewTileController.FIRST + 1;
		switch (levelFactor) {
		case 1:
			return 100.0f;
		case 2:
			return 2 * 100.0f;
		case 3:
			return 3 * 100.0f;
		default:
			return 3 * 100.0f * (1.0f + (levelFactor - 1.0f) * 0.2f); // 20% increase per factor step
		}
	}

	public float GetDistance() {
		return distance;
	}

	public bool IsGameStarted() {
		return 0.0f < distance;
	}

	public bool IsContinueGameNotStarted() {
		// True after a continue until the player moves again: distance still equals the game-over
		// distance and the game is no longer over.
		return 0.0f < distance && gameOverDistance == distance && !isGameOver;
	}

	public GameStats GetGameStats() {
		return gameStats;
	}

	public NewTileController GetNewTileController() {
		return ntc;
	}

	public Cache GetCache() {
		return cache;
	}

	public bool IsFreeVersion() {
		return Controller.isFreeVersion;
	}

	public const int FREE_COINS_COUNT_ON_VIDEO = 50;
	public const int FREE_GEMS_COUNT_ON_VIDEO = 2;

	public bool MustShowAds() {
		return Controller.isFreeVersion && !gameStats.AreAdsRemoved;
	}

	public AudioController GetAudioController() {
		return ac;
	}
	
	public void HideAds() {
		// The banner is hidden only while the player is not moving.
		if (!pc.IsMooving()) {
			adsController.HideBanner();
		}
	}
		
	public void DailyChallengeCompleted () {
		TrackingEngine.te.DailyChallengeCompleted (charController.challengeDay);
		mustSaveDC = true;
		ac.PlayDCComplete ();
		// The reward in gems equals the challenge day number.
		storeController.AddGems (charController.GetChallengeDay());
	}

	public CharsConroller GetCharsController() {
		return charController;
	}

	public CurrencyController GetCurrencyController() {
		return currencyController;
	}

	/**
	 * The 'Free Stuff' video effects
	 **/
	public void StartGiveFreeStuffVideo() {
		rewardedVideoAdsController.PlayVideoAd();
		isRewardedVideoStarted = true;
		GetAudioController().MuteMusic();
		if (c.MustShowAds()) {
			AdsController.ac.HideBanner();
		}
		// GameRunningUpdate polls this screen and calls InFreeStuffVideoUpdate.
		currentScreen = GameScreens.InFreeStuffVideo;
	}
	private void InFreeStuffVideoUpdate() {
		// Once the video stops, it rewards only a fully watched video. It always returns to InGame
		// and saves the store and the free-stuff video state.
		if (!rewardedVideoAdsController.IsVideoPlaying()) {
			GetAudioController().UnmuteMusic();
			if (rewardedVideoAdsController.IsVideoFullyWatched()) {
				RewardFreeStuff();
			} 
			currentScreen = GameScreens.InGame;
			storeController.Save();
			gameStats.SaveFreeSTuffVideo();
		}
	}
	private void RewardFreeStuff() {
		analytics.LogEvent("Video", "FreeStuff", gameStats.CanHaveFreeDiamond ? "Gems" : "Coins", 0);
		ac.PlayGemCollected();
		// Gives FREE_GEMS_COUNT_ON_VIDEO gems while a free diamond is allowed, and
		// FREE_COINS_COUNT_ON_VIDEO coins otherwise.
		if (gameStats.CanHaveFreeDiamond) {
			gameStats.FreeDiamondCollected();
			storeController.AddGems(FREE_GEMS_COUNT_ON_VIDEO);
		} else {
			storeController.AddCoins(FREE_COINS_COUNT_ON_VIDEO);
		}
	}

	public int GetCurrentCoins() {
		// During a run it shows the coins collected this run. Otherwise it shows the store
		// balance.
		return IsGameStarted() ? InGameCoins : storeController.GetCoins();
	}


	private static Dictionary<string, int> rz;
}
