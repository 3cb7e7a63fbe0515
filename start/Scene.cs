/*
 * Builds the whole scene in code instead of loading a scene file. Each step creates GameObjects
 * with their components, wires public references and fills private serialized fields by name
 * through Set. Build runs the steps in a fixed order because later steps read the static fields
 * that earlier ones set: pc from Player, canvas, pauseMenu and cui from PlayView, controller,
 * analytics and store from GameControllerObject, and dravodexAds from World. All art is white
 * placeholder textures of the requested size, and all sound is one-second mono clips.
 */
using System;
using System.Reflection;
using LocRetNot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene from the project's classes. Creation order is wake order: the player
/// first (its Update sees an open dialog before the dialog's Escape handler closes it), then the
/// play view with DropDown, then the game controller, then the templates that Cache hides, then the
/// views and dialogs.
/// </summary>
public static class Scene {

	/// <summary>
	/// Every tile is one straight, opaque line 1.28 units wide at x = 0, so the piece (it starts at
	/// (0, 3), screen pixel (540, 576)) stays on the line anywhere between screen x 418 and 662.
	/// Obstacles keep right of x = 0.18: a piece in the middle of the line is never hit, one at
	/// x = 0.45 (screen x 626, still on the line) is.
	/// </summary>
	static Sprite pathSprite = Spr("path", 128, 512);

	/// <summary>
	/// Set by PlayView. GameOverView and every Dialog are parented to it, so those must run after
	/// PlayView.
	/// </summary>
	static Transform canvas;
	/// <summary>
	/// Set by Player and read by PlayView's bars, the game controller wiring, World and the
	/// dialogs, so Player must run first.
	/// </summary>
	static PlayerController pc;
	static Controller controller;
	static PauseMenuGui pauseMenu;
	static DravodexAnalytics analytics;
	static IAPController store;
	static CollectibleUIController cui;
	static DravodexAds dravodexAds;
	/// <summary>
	/// Filled by PlayView and World. Being internal static, these are readable from elsewhere in
	/// the assembly after Build.
	/// </summary>
	internal static GameObject borderFlash;
	internal static Transform[] backgroundItems = new Transform[3];

	public static void Build() {
		GameObject cam = Make("MainCamera", null, typeof(Camera), typeof(CameraShaker));
		cam.tag = "MainCamera";
		// With an orthographic size of 5, the camera at y 5 shows world y 0 to 10, so the player
		// at y 3 sits three tenths of the way up the view.
		cam.transform.position = new Vector3(0f, 5f, -10f);
		cam.GetComponent<Camera>().orthographicSize = 5f;

		Player();
		PlayView();
		GameControllerObject();
		World();
		Collectibles();
		Tiles();
		GameOverView();
		Dialogs();
	}

	static void Player() {
		GameObject player = Make("Player", null, typeof(PlayerController));
		player.tag = "Player";
		player.transform.position = new Vector3(0f, 3f, 0f);
		pc = player.GetComponent<PlayerController>();
		// The dead image, trail, texture and aura are children of the player, so they follow its
		// position.
		pc.deadImage = SpriteObj("DeadImage", player.transform, Spr("dead", 64, 64));
		pc.trail = Make("Trail", player.transform, typeof(ParticleSystem), typeof(TrailController));
		// The piece's colour is set in PlayerColor.Start, which the aura's Start reads, so it comes first.
		pc.playerTextureObject = SpriteObj("PlayerTexture", player.transform, Spr("player", 64, 64), typeof(PlayerColor));
		pc.aura = SpriteObj("Aura", player.transform, Spr("aura", 64, 64), typeof(PlayerAuraController));
		PlayerColor color = pc.playerTextureObject.GetComponent<PlayerColor>();
		// playerSprite is filled by name through Set, while the four colour sprites go into a
		// public array.
		Set(color, "playerSprite", pc.playerTextureObject.GetComponent<SpriteRenderer>());
		color.playerSprites = new Sprite[] { Spr("player_orange", 64, 64), Spr("player_green", 64, 64), Spr("player_rosa", 64, 64), Spr("player_blue", 64, 64) };
	}

	static void PlayView() {
		canvas = Make("Canvas", null, typeof(Canvas)).transform;
		Transform play = Make("PlayView", canvas).transform;
		play.tag = "PLAY_VIEW";
		Text score = TextChild("Score", play, "0");
		// Each HUD updater sits on the Text it drives and starts from "0".
		Set(score.gameObject.AddComponent<ScoreHUDUpdater>(), "scoreText", score);
		Text coins = TextChild("Coins", play, "0");
		Set(coins.gameObject.AddComponent<CoinsHUDUpdater>(), "coinsText", coins);
		Text multiplier = TextChild("Multiplier", play, "0");
		Set(multiplier.gameObject.AddComponent<ScoreMultiplierHUDUpdater>(), "scoreMultiplierText", multiplier);

		// DropDown slides from its anchor above the screen down to local y -1.6.
		Transform anchor = Make("DropDownAnchor", play).transform;
		anchor.position = new Vector3(0f, 11.6f, 0f);
		// The panel and all its badges are children of the anchor, so moving the anchor moves them
		// together.
		DropDown dd = Make("DropDown", anchor, typeof(DropDown)).GetComponent<DropDown>();
		Set(dd, "challengeWon", Make("ChallengeWon", dd.transform, typeof(Image)));
		dd.completed = Make("DCCompleted", dd.transform, typeof(Image));
		dd.dcCompletedText = TextChild("DCCompletedText", dd.completed.transform);
		dd.daysCompleted = new GameObject[5];
		Text[] dayNums = new Text[5];
		for (int i = 0; i < 5; i++) {
			// Days are numbered from 1 in names, while arrays are indexed from 0. DCCompletedDay3
			// is daysCompleted[2] and feeds dcDay3NumText.
			dd.daysCompleted[i] = Make("DCCompletedDay" + (i + 1), dd.completed.transform, typeof(Image));
			dayNums[i] = TextChild("DCCompletedDay" + (i + 1) + "Reward", dd.daysCompleted[i].transform);
		}
		dd.dcDay1NumText = dayNums[0];
		dd.dcDay2NumText = dayNums[1];
		dd.dcDay3NumText = dayNums[2];
		dd.dcDay4NumText = dayNums[3];
		dd.dcDay5NumText = dayNums[4];
		dd.missionCompleted = Make("MissionCompleted", dd.transform, typeof(Image));
		dd.missionCompletedText = TextChild("MissionCompletedText", dd.missionCompleted.transform);
		dd.missionSetCompleted = Make("MissionSetCompleted", dd.transform, typeof(Image));
		dd.missionSetCompletedText = TextChild("MissionSetCompletedText", dd.missionSetCompleted.transform);
		dd.missionSetGemCountText = TextChild("MissionSetCompletedGems", dd.missionSetCompleted.transform);

		// UpgradesManager shares this object with CollectibleUIController. That is how
		// BoostsController finds it through collectibleUIController.
		GameObject bars = Make("PowerUps", play, typeof(UpgradesManager), typeof(CollectibleUIController));
		cui = bars.GetComponent<CollectibleUIController>();
		cui.shield = Bar("ShieldBar", bars.transform, typeof(CollectibleProgressController), "BoostNameShield");
		cui.wings = Bar("WingsBar", bars.transform, typeof(CollectibleProgressController), "BoostNameWings");
		// The snail bar uses its own subclass. Bar creates whatever type it is given and treats it
		// as the base type.
		cui.snail = Bar("SnailBar", bars.transform, typeof(SnailCollectibleProgressController), "BoostNameSnail");
		cui.scoreX2 = Bar("ScoreX2Bar", bars.transform, typeof(CollectibleProgressController), "BoostNameScore");

		// MainGUI and PauseMenuGui share one object, and MainGUI's private pauseMenuGui field is
		// pointed at the component beside it.
		GameObject gui = Make("GUI", play, typeof(MainGUI), typeof(PauseMenuGui));
		gui.tag = "GUI";
		pauseMenu = gui.GetComponent<PauseMenuGui>();
		Set(gui.GetComponent<MainGUI>(), "pauseMenuGui", pauseMenu);
		// Menu icons are 8x8 white textures named after their asset, since Tex's default size is
		// used.
		pauseMenu.settingsIcon = Tex("settings_icon");
		pauseMenu.leaderboardIcon = Tex("leaderboard_icon");
		pauseMenu.infoIcon = Tex("info_icon");
		pauseMenu.fbIcon = Tex("share_icon");
		pauseMenu.storeIcon = Tex("store_icon");
		pauseMenu.dailyChallengeIcon = Tex("daily_challenge_icon");
		pauseMenu.missionIcon = Tex("missions_icon");
		pauseMenu.circle = Tex("circle");
		pauseMenu.closeHouseAdsIcon = Tex("close_house_ad_icon");
		pauseMenu.coin = Tex("coin");
		pauseMenu.gem = Tex("gem");
		pauseMenu.houseAdIconBG = Tex("tile_frame");
		pauseMenu.bg = Tex("pause_bar");

		GameObject underAd = Make("UnderAdView", play, typeof(RectTransform), typeof(UnderAdGuiView));
		Set(underAd.GetComponent<UnderAdGuiView>(), "marginTransform", underAd.GetComponent<RectTransform>());
		GameOverBorderFlash flash = Make("BorderFlash", play, typeof(GameOverBorderFlash)).GetComponent<GameOverBorderFlash>();
		// The flash panel is kept both in the static borderFlash and in the flash component's
		// private gameOverPanel field.
		borderFlash = Make("BorderFlashPanel", flash.transform, typeof(Image));
		Set(flash, "gameOverPanel", borderFlash);
		NewUIAnim anim = Make("NewBadge", play, typeof(Image), typeof(NewUIAnim)).GetComponent<NewUIAnim>();
		anim.img = anim.GetComponent<Image>();
		anim.sprites = new Sprite[] { Spr("new_badge_1", 32, 32), Spr("new_badge_2", 32, 32) };
	}

	static CollectibleProgressController Bar(string name, Transform parent, Type type, string label) {
		// The type must be CollectibleProgressController or a subclass. Any other component type
		// makes this cast throw.
		CollectibleProgressController bar = (CollectibleProgressController)Make(name, parent, type).GetComponent(type);
		// Every bar reads the same player, which is why Player runs before PlayView.
		bar.pc = pc;
		bar.progressBarImg = Make(name + "Fill", bar.transform, typeof(Image)).GetComponent<Image>();
		// The label is filled from the Texts property named by label, for example BoostNameShield.
		ResText(name + "Label", bar.transform, label);
		return bar;
	}

	static void GameControllerObject() {
		// DravodexAnalytics and Cache wake before Controller, Controller before AdsController.
		GameObject gameController = Make("GameController", null, typeof(Cache), typeof(DravodexAnalytics), typeof(GoogleAnalyticsV3), typeof(TapjoyAnalytics),
			typeof(Controller), typeof(AdsController), typeof(AudioController), typeof(RewardedVideoAdsController), typeof(Leaderboard),
			typeof(HouseAdsController), typeof(LinesControl), typeof(IAPController), typeof(LrnManager), typeof(FlurryAnalytics));
		gameController.tag = "GameController";
		// Controller and PauseMenuGui receive the same analytics and store instances, so both
		// report to one place.
		controller = gameController.GetComponent<Controller>();
		analytics = gameController.GetComponent<DravodexAnalytics>();
		store = gameController.GetComponent<IAPController>();
		analytics.googleAnalytics = gameController.GetComponent<GoogleAnalyticsV3>();
		analytics.tapjoyAnalytics = gameController.GetComponent<TapjoyAnalytics>();
		controller.analytics = analytics;
		controller.storeController = store;
		// cui comes from PlayView, which must already have run.
		controller.collectibleUIController = cui;
		// The house-ads controller is kept on pc.hac. World and the exit and interstitial dialogs
		// read it from there, so this step must come before them.
		pc.hac = gameController.GetComponent<HouseAdsController>();
		pauseMenu.analytics = analytics;
		pauseMenu.storeController = store;
		gameController.GetComponent<LrnManager>().Settings = new LrnNotificationConfiguration();
		gameController.GetComponent<FlurryAnalytics>().APIKey = "";
		gameController.GetComponent<LinesControl>().VerticalLines = Make("VerticalLines", gameController.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

		AudioController ac = gameController.GetComponent<AudioController>();
		ac.musicSource = Make("Music", gameController.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		// The music clip loops, and AudioController.Start plays it once the controller starts.
		ac.musicSource.clip = Clip("music");
		ac.musicSource.loop = true;
		ac.effectsSource = Make("Effects", gameController.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		// GetFields with no flags returns public fields only. Every public AudioClip field gets a
		// clip named after the field, so a clip field added to AudioController is filled with no
		// change here. The static ac and the two sources are not AudioClips and are skipped.
		foreach (FieldInfo f in typeof(AudioController).GetFields()) {
			if (typeof(AudioClip) == f.FieldType) {
				f.SetValue(ac, Clip(f.Name));
			}
		}
	}

	static void World() {
		Special special = Make("Special", null, typeof(Special)).GetComponent<Special>();
		Set(special, "playerColor", pc.playerTextureObject.GetComponent<PlayerColor>());
		// Special gets an empty array for every list, so it has no sprites, colours or images to
		// work with.
		Set(special, "specialSprites", new Sprite[0]);
		Set(special, "specialColors", new Color[0]);
		Set(special, "screenLowerSpecials", new Image[0]);
		Set(special, "dialogSpecials", new Image[0]);
		Set(special, "dialogSpecialsSpriteRenderer", new SpriteRenderer[0]);

		// An empty holder found by its TILES tag.
		Make("Tiles", null).tag = "TILES";
		GameObject ads = Make("DravodexAds", null, typeof(DravodexAds));
		ads.tag = "DRAVODEX_ADS";
		dravodexAds = ads.GetComponent<DravodexAds>();
		// Shares the house-ads controller created in GameControllerObject.
		dravodexAds.hac = pc.hac;
		pc.bgObject = SpriteObj("Background", null, Spr("background", 64, 64), typeof(ColorChanger));
		for (int i = 1; i <= 3; i++) {
			// The three items are named 1 to 3 but stored at indexes 0 to 2.
			backgroundItems[i - 1] = SpriteObj("BackgroundItem" + i, null, Spr("background_item", 32, 32), typeof(BackgroundItemControl)).transform;
		}
	}

	static void Collectibles() {
		foreach (string tag in new string[] { "GEM", "GOLD_COIN", "RED_COIN", "BLUE_COIN" }) {
			// The sprite name is the tag in lower case, so GOLD_COIN uses gold_coin. Coins and
			// gems are 32 pixels and power-ups 48.
			SpriteObj(tag, null, Spr(tag.ToLowerInvariant(), 32, 32), typeof(CollectableColorPerPixelDetection)).tag = tag;
		}
		foreach (string tag in new string[] { "SHIELD", "WINGS", "SLOWER", "SCORE_X2" }) {
			SpriteObj(tag, null, Spr(tag.ToLowerInvariant(), 48, 48), typeof(CollectableColorPerPixelDetection)).tag = tag;
		}

		CollectableCharactersController letter = Make("CHAR", null, typeof(CollectableCharactersController)).GetComponent<CollectableCharactersController>();
		letter.tag = "CHAR";
		// The daily letter has a sprite and only a "yes" text. The progress letter below has found
		// and missing texts and no sprite.
		SpriteObj("DailyLetter", letter.transform, Spr("letter", 40, 40), typeof(CollectableColorPerPixelDetection));
		letter.fgTextYes = TextChild("Letter", letter.transform);
		letter.yes = letter.fgTextYes.gameObject;

		CollectableCharactersController prog = Make("PROG_CHAR", null, typeof(CollectableCharactersController)).GetComponent<CollectableCharactersController>();
		prog.tag = "PROG_CHAR";
		prog.fgTextYes = TextChild("LetterFound", prog.transform);
		prog.fgTextNo = TextChild("LetterMissing", prog.transform);
		prog.yes = prog.fgTextYes.gameObject;
		prog.no = prog.fgTextNo.gameObject;
	}

	/// <summary>
	/// Each tile: coin slots under its first child, one PATH child 5.12 high, two item slots on the
	/// line. The k-th moving tile in NewTileController's deal order carries obstacle kind k mod 6,
	/// so the first six moving tiles dealt (up to level 14) show every kind.
	/// </summary>
	static void Tiles() {
		GameObject clueDot = SpriteObj("ClueDot", null, Spr("clue_dot", 8, 8), typeof(MovingObject));
		// Registered before any tile is built, so it is already known when MonsterPath calls
		// InitFromEditor.
		EngineHost.RegisterPrefab("ClueDot", clueDot);

		// TILE_0 gets only coin slots. TILE_2 through TILE_35 also get two item slots each.
		Tile("TILE_0", false);
		for (int i = 2; i <= 35; i++) {
			Tile("TILE_" + i, true);
		}
		int kind = 0;
		// A NewTileController built with nulls is used here only for its list of tile tags.
		foreach (string tag in new NewTileController(null, null).tiles) {
			if (tag.StartsWith("MTILE_")) {
				// The counter runs only over MTILE_ tags. The 1st and 7th get kind 0, a monster
				// path, the 2nd and 8th get kind 1, the hammer, and so on.
				Obstacle(kind++ % 6, Tile(tag, true).transform);
			}
		}
	}

	static GameObject Tile(string tag, bool canHaveItems) {
		TileProp tile = Make(tag, null, typeof(TileProp)).GetComponent<TileProp>();
		tile.tag = tag;
		Transform coins = Make("CoinSlots", tile.transform).transform;
		tile.commonCollectibles = new CollectableController[4];
		for (int i = 0; i < 4; i++) {
			tile.commonCollectibles[i] = Make("CoinSlot", coins, typeof(CollectableController)).GetComponent<CollectableController>();
			// Coin slots sit at local y 1, 2, 3 and 4 on the line's centre, x 0.
			tile.commonCollectibles[i].transform.localPosition = new Vector3(0f, 1f + i, 0f);
		}
		SpriteObj("Path", tile.transform, pathSprite, typeof(LineTileProp), typeof(LineColor), typeof(ColorPerPixelDetection)).tag = "PATH";
		if (canHaveItems) {
			tile.collectibles = new CollectableController[2];
			for (int i = 0; i < 2; i++) {
				tile.collectibles[i] = Make("ItemSlot", tile.transform, typeof(CollectableController)).GetComponent<CollectableController>();
				// Item slots sit at local y 1.5 and 3.5, between the coin slots.
				tile.collectibles[i].transform.localPosition = new Vector3(0f, 1.5f + 2f * i, 0f);
				// isSpecial is a private field, so it is set by name.
				Set(tile.collectibles[i], "isSpecial", true);
			}
		}
		return tile.gameObject;
	}

	static void Obstacle(int kind, Transform tile) {
		switch (kind) {
		case 0:
			MonsterPath(tile);
			break;
		case 1:
			HammerControl hammer = Make("Hammer", tile, typeof(HammerControl)).GetComponent<HammerControl>();
			// Centred at x 0.5, right of the 0.18 limit, with both hammers as children of this
			// point.
			hammer.transform.localPosition = new Vector3(0.5f, 2.5f, 0f);
			hammer.leftHammer = ObstacleSprite("LeftHammer", hammer.transform, 16, 64);
			hammer.rightHammer = ObstacleSprite("RightHammer", hammer.transform, 16, 64);
			break;
		case 2:
			HammerzControl hammerz = Make("Hammerz", tile, typeof(HammerzControl)).GetComponent<HammerzControl>();
			hammerz.transform.localPosition = new Vector3(0.5f, 0f, 0f);
			for (int i = 1; i <= 5; i++) {
				GameObject left = ObstacleSprite("LeftHammer" + i, hammerz.transform, 10, 32);
				GameObject right = ObstacleSprite("RightHammer" + i, hammerz.transform, 10, 32);
				// Pairs sit at local y 0.8, 1.6, 2.4, 3.2 and 4.0. The left and right hammer of a
				// pair share one position.
				left.transform.localPosition = right.transform.localPosition = new Vector3(0f, 0.8f * i, 0f);
				// The numbered fields leftHammer_1 to leftHammer_5 and rightHammer_1 to
				// rightHammer_5 must exist on HammerzControl, or Set throws.
				Set(hammerz, "leftHammer_" + i, left);
				Set(hammerz, "rightHammer_" + i, right);
			}
			break;
		case 3:
			GameObject pendulum = Make("Pendulum", tile, typeof(Pendulum));
			pendulum.transform.localPosition = new Vector3(0.95f, 4f, 0f);
			// The bob hangs one unit below the pivot, at tile-local (0.95, 3).
			ObstacleSprite("PendulumBob", pendulum.transform, 20, 20).transform.localPosition = new Vector3(0f, -1f, 0f);
			break;
		case 4:
			GameObject slider = ObstacleSprite("Slider", tile, 16, 16, typeof(LeftRightSlider));
			slider.transform.localPosition = new Vector3(0.45f, 2.5f, 0f);
			// The slider starts at 0.45 and moves between 0.35 and 0.55, so it stays right of
			// 0.18.
			slider.GetComponent<LeftRightSlider>().minx = 0.35f;
			slider.GetComponent<LeftRightSlider>().maxx = 0.55f;
			break;
		case 5:
			ObstacleSprite("Beater", tile, 16, 16, typeof(Beating)).transform.localPosition = new Vector3(0.45f, 2.5f, 0f);
			break;
		}
	}

	/// <summary>
	/// A closed rectangle 0.2 wide and 4 high with one monster; the editor's rebuild lays its clue dots.
	/// </summary>
	static void MonsterPath(Transform tile) {
		MonsterPath path = Make("MonsterPath", tile, typeof(MonsterPath)).GetComponent<MonsterPath>();
		Transform corners = Make("Corners", path.transform).transform;
		Transform monsters = Make("Monsters", path.transform).transform;
		Transform dots = Make("ClueDots", path.transform).transform;
		Vector3[] at = { new Vector3(0.35f, 0.5f, 0f), new Vector3(0.55f, 0.5f, 0f), new Vector3(0.55f, 4.5f, 0f), new Vector3(0.35f, 4.5f, 0f) };
		PathCorner[] pcs = new PathCorner[at.Length];
		for (int i = 0; i < at.Length; i++) {
			pcs[i] = Make("Corner" + i, corners, typeof(PathCorner)).GetComponent<PathCorner>();
			// Corners run (0.35, 0.5), (0.55, 0.5), (0.55, 4.5), (0.35, 4.5), going round the
			// rectangle in order.
			pcs[i].transform.localPosition = at[i];
		}
		Set(path, "corners", pcs);
		MovingObject monster = ObstacleSprite("Monster", monsters, 32, 32, typeof(MovingObject)).GetComponent<MovingObject>();
		monster.transform.localPosition = at[0];
		// The monster starts on corner 0 and heads first to corner 1.
		monster.nextPoint = 1;
		// Called last, after the corners and the monster are in place.
		path.InitFromEditor();
	}

	static GameObject ObstacleSprite(string name, Transform parent, int w, int h, params Type[] comps) {
		// The sprite name is the object name in lower case with trailing digits 1 to 5 trimmed, so
		// LeftHammer3 and LeftHammer both ask for lefthammer.
		GameObject go = SpriteObj(name, parent, Spr(name.ToLowerInvariant().TrimEnd('1', '2', '3', '4', '5'), w, h), comps);
		// Added after the requested components, so every obstacle gets rotation-aware detection
		// and obstacle colouring.
		go.AddComponent<ColorPerPixelDetectionWithRotation>();
		go.AddComponent<MovingObstacleColor>();
		return go;
	}

	static void GameOverView() {
		GameObject view = Make("GameOverView", canvas, typeof(SpriteRenderer), typeof(GameOverGUI), typeof(GameOverBGColorChanger), typeof(AnimateReplayArrow));
		Set(view.GetComponent<AnimateReplayArrow>(), "arrowRT", Make("ReplayArrow", view.transform, typeof(Image)).transform);
		GameOverGUI gui = view.GetComponent<GameOverGUI>();
		Set(gui, "scoreText", TextChild("GameOverScore", view.transform));
		Set(gui, "highscoreText", TextChild("GameOverHighscore", view.transform));
		Set(gui, "levelText", TextChild("GameOverLevel", view.transform));
		// The replay button calls GameOverGUI.Replay.
		ButtonChild("ReplayButton", view.transform, gui.Replay);
		// Controller's private gameOverView field is filled by name.
		Set(controller, "gameOverView", view);
	}

	static void Dialogs() {
		CookiesConsentDialogController cookies = Dialog("CookieConsentDialog", typeof(CookiesConsentDialogController)).GetComponent<CookiesConsentDialogController>();
		cookies.title = TextChild("CookieConsentTitle", cookies.transform);
		cookies.text = TextChild("CookieConsentText", cookies.transform);
		cookies.buttonAccept = TextChild("CookieAcceptText", ButtonChild("CookieAcceptButton", cookies.transform, cookies.Hide).transform);
		cookies.buttonMore = TextChild("CookieMoreInfoText", ButtonChild("CookieMoreInfoButton", cookies.transform, cookies.ShowMoreInfo).transform);
		// Each dialog controller is handed to the object that opens it: here Controller.
		controller.ccdc = cookies;

		ReengagementRewardDialog rrd = Dialog("ReengagementDialog", typeof(ReengagementRewardDialog)).GetComponent<ReengagementRewardDialog>();
		ResText("ReengagementTitle", rrd.transform, "CollectBonusTitle");
		ResText("ReengagementText", rrd.transform, "ReengagementWelcomeBonus");
		ResText("CollectBonusText", ButtonChild("CollectBonusButton", rrd.transform, rrd.CollectBonus).transform, "CollectBonusButton");
		Set(controller, "rrd", rrd);

		ContinueDialog();
		ExitDialogs();
		SettingsDialog();
		StoreDialog();
		DailyChallengeDialog();
		MissionsDialog();

		InfoDialogController info = Dialog("InfoDialog", typeof(InfoDialogController)).GetComponent<InfoDialogController>();
		ResText("InfoTitle", info.transform, "InfoDialogTitle");
		// Each key is both the object's name suffix and the Texts property, so InfoMusicBy shows
		// MusicBy.
		foreach (string key in new string[] { "Copyright", "MusicBy", "PrivacyPolicy" }) {
			ResText("Info" + key, info.transform, key);
		}
		ResText("InfoCloseText", ButtonChild("InfoCloseButton", info.transform, info.Hide).transform, "Close");
		// The pause menu is what opens the info dialog.
		pauseMenu.idc = info;
	}

	static void ContinueDialog() {
		GameObject dialog = Dialog("ContinueDialog", typeof(GenericDialogGUI), typeof(ContinueGameDialogController));
		GenericDialogGUI gdgui = dialog.GetComponent<GenericDialogGUI>();
		ContinueGameDialogController cg = dialog.GetComponent<ContinueGameDialogController>();
		Set(gdgui, "title", TextChild("ContinueTitle", dialog.transform));
		cg.gdgui = gdgui;
		// One layout at a time is active, so both spend buttons can share a name.
		cg.oneButtonGUI = Make("OneButtonLayout", dialog.transform);
		cg.spendGemsText1 = TextChild("SpendGemsText", ButtonChild("ContinueWithGemsButton", cg.oneButtonGUI.transform, cg.SpendGems).transform);
		cg.oneButtonGTCMGUI = GemsPrice(cg.oneButtonGUI.transform);
		cg.twoButtonsGUI = Make("TwoButtonsLayout", dialog.transform);
		cg.spendGemsText2 = TextChild("SpendGemsText", ButtonChild("ContinueWithGemsButton", cg.twoButtonsGUI.transform, cg.SpendGems).transform);
		cg.twoButtonsGTCMGUI = GemsPrice(cg.twoButtonsGUI.transform);
		cg.watchVideoText = TextChild("WatchVideoText", ButtonChild("WatchVideoButton", cg.twoButtonsGUI.transform, cg.WatchVideo).transform);
		// Close goes to the shared GenericDialogGUI rather than the continue controller.
		ResText("ContinueCloseText", ButtonChild("ContinueCloseButton", dialog.transform, gdgui.HideDialog).transform, "Close");
		// Controller holds the continue dialog.
		controller.cgDialogController = cg;
	}

	static GemsToContinueMiniGUI GemsPrice(Transform parent) {
		GemsToContinueMiniGUI price = Make("GemsPrice", parent, typeof(GemsToContinueMiniGUI)).GetComponent<GemsToContinueMiniGUI>();
		// gemsText is private and is set by name.
		Set(price, "gemsText", TextChild("GemsPriceText", price.transform));
		return price;
	}

	static void ExitDialogs() {
		GameObject dialog = Dialog("ExitDialog", typeof(GenericDialogGUI), typeof(ExitDialogController));
		GenericDialogGUI gdgui = dialog.GetComponent<GenericDialogGUI>();
		ExitDialogController exit = dialog.GetComponent<ExitDialogController>();
		Set(gdgui, "title", TextChild("ExitTitle", dialog.transform));
		ResText("ExitText", dialog.transform, "ExitWindowText");
		exit.gdgui = gdgui;
		exit.analytics = analytics;
		ResText("ExitButtonText", ButtonChild("ExitButton", dialog.transform, exit.ExitButtonPressed).transform, "Exit");
		ResText("ExitCloseText", ButtonChild("ExitCloseButton", dialog.transform, gdgui.HideDialog).transform, "Close");
		// The player opens the plain exit dialog.
		pc.exitDialogController = exit;

		// dialog and gdgui are reused for the house-ad variant. That variant also keeps the plain
		// exit controller.
		dialog = Dialog("HouseAdExitDialog", typeof(GenericDialogGUI), typeof(ExitDialogHouseAdsController));
		gdgui = dialog.GetComponent<GenericDialogGUI>();
		ExitDialogHouseAdsController houseAdExit = dialog.GetComponent<ExitDialogHouseAdsController>();
		Set(gdgui, "title", TextChild("HouseAdExitTitle", dialog.transform));
		ResText("HouseAdExitText", dialog.transform, "ExitWindowText");
		houseAdExit.gdgui = gdgui;
		houseAdExit.analytics = analytics;
		houseAdExit.exitDialogController = exit;
		houseAdExit.hac = pc.hac;
		houseAdExit.icon = Make("HouseAdExitIcon", dialog.transform, typeof(Image)).GetComponent<Image>();
		houseAdExit.downloadButtonText = TextChild("HouseAdDownloadText", ButtonChild("HouseAdDownloadButton", dialog.transform, houseAdExit.DownloadButtonPressed).transform);
		ResText("HouseAdExitButtonText", ButtonChild("HouseAdExitButton", dialog.transform, houseAdExit.ExitButtonPressed).transform, "Exit");
		ResText("HouseAdExitCloseText", ButtonChild("HouseAdExitCloseButton", dialog.transform, gdgui.HideDialog).transform, "Close");
		pc.exitDialogHouseAdsController = houseAdExit;

		HouseAdsInterstitialUIController interstitial = Dialog("HouseAdInterstitial", typeof(HouseAdsInterstitialUIController)).GetComponent<HouseAdsInterstitialUIController>();
		interstitial.hac = pc.hac;
		interstitial.description = TextChild("HouseAdDescription", interstitial.transform);
		interstitial.icon = Make("HouseAdIcon", interstitial.transform, typeof(Image)).GetComponent<Image>();
		interstitial.downloadButtonText = TextChild("HouseAdInterstitialDownloadText", ButtonChild("HouseAdInterstitialDownloadButton", interstitial.transform, interstitial.DownloadButtonPressed).transform);
		ResText("HouseAdInterstitialCloseText", ButtonChild("HouseAdInterstitialCloseButton", interstitial.transform, interstitial.Hide).transform, "Close");
		// dravodexAds comes from World, so World must run before Dialogs.
		dravodexAds.haiuic = interstitial;
	}

	static void SettingsDialog() {
		SettingsDialogController sdc = Dialog("SettingsDialog", typeof(SettingsDialogController)).GetComponent<SettingsDialogController>();
		Set(sdc, "title", TextChild("SettingsTitle", sdc.transform));
		// Each switch shows the current state; a click on it turns it the other way.
		Toggle(sdc, "musicIsOn", "MusicOffButton", sdc.TurnMusicOff, "MusicIsOnText");
		Toggle(sdc, "musicIsOff", "MusicOnButton", sdc.TurnMusicOn, "MusicIsOffText");
		Toggle(sdc, "soundIsOn", "SoundOffButton", sdc.TurnSoundOff, "SoundIsOnText");
		Toggle(sdc, "soundIsOff", "SoundOnButton", sdc.TurnSoundOn, "SoundIsOffText");
		ResText("SettingsCloseText", ButtonChild("SettingsCloseButton", sdc.transform, sdc.HideSettingsDialog).transform, "Close");
		Set(pauseMenu, "sdc", sdc);
	}

	/// <summary>
	/// A switch object named after what a click does, its Text after the state it shows; the text
	/// field's name is that Text's name in camel case.
	/// </summary>
	static void Toggle(SettingsDialogController sdc, string field, string name, UnityAction handler, string textName) {
		Button b = ButtonChild(name, sdc.transform, handler);
		Set(sdc, field, b.gameObject);
		// The first letter is lowered, so MusicIsOnText fills the field musicIsOnText.
		Set(sdc, char.ToLowerInvariant(textName[0]) + textName.Substring(1), TextChild(textName, b.transform));
	}

	static void StoreDialog() {
		GameObject dialog = Dialog("StoreDialog", typeof(RectTransform), typeof(StoreGUIController), typeof(StoreTabsController));
		StoreGUIController sgc = dialog.GetComponent<StoreGUIController>();
		StoreTabsController tabs = dialog.GetComponent<StoreTabsController>();
		sgc.panelRT = dialog.GetComponent<RectTransform>();
		// The store panel is 900 by 1300 UI units.
		sgc.panelRT.sizeDelta = new Vector2(900f, 1300f);
		sgc.player = pc;
		sgc.storeTabsController = tabs;
		ResText("StoreTabText", ButtonChild("StoreTabButton", dialog.transform, tabs.ShowStoreTab).transform, "StoreDialogStoreTabTitle");
		ResText("BoostsTabText", ButtonChild("BoostsTabButton", dialog.transform, tabs.ShowBoostsTab).transform, "StoreDialogBoostsTabTitle");
		ResText("StoreCloseText", ButtonChild("StoreCloseButton", dialog.transform, sgc.HideStoreDialog).transform, "Close");
		tabs.StoreTab = Make("StoreTab", dialog.transform);
		ResText("StoreTabTitle", tabs.StoreTab.transform, "Store");
		tabs.BoostsTab = Make("BoostsTab", dialog.transform, typeof(BoostsController));
		tabs.bc = tabs.BoostsTab.GetComponent<BoostsController>();
		foreach (string boost in new string[] { "shield", "wings", "snail", "score" }) {
			// Capitalises the boost, so shield becomes Shield for the object names.
			string name = char.ToUpperInvariant(boost[0]) + boost.Substring(1);
			Set(tabs.bc, boost + "Name", TextChild(name + "Name", tabs.BoostsTab.transform));
			Set(tabs.bc, boost + "Duration", TextChild(name + "Duration", tabs.BoostsTab.transform));
			// These fill, for example, shieldName, shieldDuration and shieldMax, the Texts that
			// BoostsController.SetBoost writes.
			Set(tabs.bc, boost + "Max", TextChild(name + "Max", tabs.BoostsTab.transform));
		}
		controller.storeGUIController = sgc;
		pauseMenu.storeGUIController = sgc;
	}

	static void DailyChallengeDialog() {
		GameObject dialog = Dialog("DailyChallengeDialog", typeof(RectTransform), typeof(DailyChallengeDialogController), typeof(DCTextSetter));
		DailyChallengeDialogController dc = dialog.GetComponent<DailyChallengeDialogController>();
		dc.analytics = analytics;
		dc.player = pc;
		dc.panelRT = dialog.GetComponent<RectTransform>();
		dc.panelRT.sizeDelta = new Vector2(900f, 1300f);
		DCTextSetter texts = dialog.GetComponent<DCTextSetter>();
		texts.dailyChallengeTitle = TextChild("DailyChallengeTitle", dialog.transform);
		texts.nextChallengeCollectLetters = TextChild("CollectLetters", dialog.transform);

		// Slot sets for words of 3, 4, 5 and 6 letters.
		dc.dcdwc = Make("Word", dialog.transform, typeof(DailyChallengeDialogWordController)).GetComponent<DailyChallengeDialogWordController>();
		GameObject[][] sets = new GameObject[4][];
		GameObject[] all = new GameObject[18];
		int n = 0;
		for (int len = 3; len <= 6; len++) {
			// sets[len - 3] holds the slots for a word of len letters, so sets[0] has 3 slots and
			// sets[3] has 6.
			sets[len - 3] = new GameObject[len];
			for (int i = 0; i < len; i++) {
				DailyChallengeDialogCharFoundController slot = Make("Word" + len + "Slot" + (i + 1), dc.dcdwc.transform, typeof(DailyChallengeDialogCharFoundController)).GetComponent<DailyChallengeDialogCharFoundController>();
				slot.charFGFound = TextChild("Word" + len + "Found" + (i + 1), slot.transform);
				slot.charFGNotFound = TextChild("Word" + len + "Missing" + (i + 1), slot.transform);
				// all collects every slot in order, 3 + 4 + 5 + 6 = 18, which matches its size. n
				// ends at 18.
				all[n++] = sets[len - 3][i] = slot.gameObject;
			}
		}
		dc.dcdwc.all = all;
		dc.dcdwc.three = sets[0];
		dc.dcdwc.four = sets[1];
		dc.dcdwc.five = sets[2];
		dc.dcdwc.six = sets[3];

		dc.dccic = Make("DayImages", dialog.transform, typeof(DailyChallengeCurrentImageController)).GetComponent<DailyChallengeCurrentImageController>();
		GameObject[] images = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			images[i] = Make("DayImage" + (i + 1), dc.dccic.transform, typeof(Image));
		}
		dc.dccic.day1 = images[0];
		dc.dccic.day2 = images[1];
		dc.dccic.day3 = images[2];
		dc.dccic.day4 = images[3];
		dc.dccic.day5 = images[4];

		dc.dccc = Make("Days", dialog.transform, typeof(DCCurrentController)).GetComponent<DCCurrentController>();
		DCTodayController[] days = new DCTodayController[5];
		// Two sprites are shared by all five days. Each starts with the day sprite and keeps the
		// today sprite for its controller.
		Sprite notToday = Spr("day", 64, 64);
		Sprite today = Spr("today", 64, 64);
		for (int i = 0; i < 5; i++) {
			days[i] = Make("Day" + (i + 1), dc.dccc.transform, typeof(Image), typeof(DCTodayController)).GetComponent<DCTodayController>();
			days[i].GetComponent<Image>().sprite = notToday;
			days[i].today = today;
			// day is numbered 1 to 5, while the array is indexed 0 to 4.
			days[i].day = i + 1;
			days[i].dayText = TextChild("Day" + (i + 1) + "Text", days[i].transform);
			days[i].check = TextChild("Day" + (i + 1) + "Check", days[i].transform, "\u2713").gameObject;
		}
		dc.dccc.day1 = days[0];
		dc.dccc.day2 = days[1];
		dc.dccc.day3 = days[2];
		dc.dccc.day4 = days[3];
		dc.dccc.day5 = days[4];
		// One holder for a challenge in progress and one for a completed challenge, each with its
		// own countdown.
		dc.dccc.challengeInProgress = Make("ChallengeInProgress", dialog.transform);
		texts.nextChallengeTimeLeft = TextChild("TimeLeftLabel", dc.dccc.challengeInProgress.transform);
		TextChild("TimeLeft", dc.dccc.challengeInProgress.transform).gameObject.AddComponent<TimeLeft>();
		dc.dccc.challengeCompleted = Make("ChallengeCompleted", dialog.transform);
		texts.nextChallengeIn = TextChild("NextChallengeIn", dc.dccc.challengeCompleted.transform);
		TextChild("NextChallengeTimeLeft", dc.dccc.challengeCompleted.transform).gameObject.AddComponent<TimeLeft>();
		texts.nextChallengeComeBack = TextChild("ComeBackAndWin", dialog.transform);
		ResText("DailyChallengeCloseText", ButtonChild("DailyChallengeCloseButton", dialog.transform, dc.HideDailyChallengeDialog).transform, "Close");
		// The pause menu holds the daily challenge dialog.
		pauseMenu.daillyChallengeDialogController = dc;
	}

	static void MissionsDialog() {
		MissionDialogController mdc = Dialog("MissionsDialog", typeof(MissionDialogController)).GetComponent<MissionDialogController>();
		Set(mdc, "dialogTitleText", TextChild("MissionsTitle", mdc.transform));
		Set(mdc, "missionSet", TextChild("MissionsSet", mdc.transform));
		Set(mdc, "rewardForText", TextChild("MissionsRewardFor", mdc.transform));
		Set(mdc, "gemsCountText", TextChild("MissionsRewardGems", mdc.transform));
		Set(mdc, "rewardText", TextChild("MissionsRewardUnit", mdc.transform));
		for (int i = 1; i <= 3; i++) {
			MissionUIController m = Make("Mission" + i, mdc.transform, typeof(MissionUIController)).GetComponent<MissionUIController>();
			// Each mission row points back at the dialog and is stored in mission1 to mission3 by
			// name.
			Set(m, "mdc", mdc);
			Set(m, "description", TextChild("Mission" + i + "Text", m.transform));
			Set(m, "check", TextChild("Mission" + i + "Done", m.transform, "\u2713").gameObject);
			Button skip = ButtonChild("SkipMission" + i + "Button", m.transform, m.SkipMission);
			Set(m, "skipButton", skip.gameObject);
			Set(m, "skip", TextChild("SkipMission" + i + "Text", skip.transform));
			Set(m, "skipAmmount", TextChild("SkipMission" + i + "Price", skip.transform));
			Set(mdc, "mission" + i, m);
		}
		ResText("MissionsCloseText", ButtonChild("MissionsCloseButton", mdc.transform, mdc.Hide).transform, "Close");
		// The pause menu holds the missions dialog.
		Set(pauseMenu, "missionDialogController", mdc);
	}

	/// <summary>
	/// A dialog under the canvas, inactive until shown.
	/// </summary>
	static GameObject Dialog(string name, params Type[] comps) {
		GameObject go = Make(name, canvas, comps);
		// Inactive from creation, so it stays hidden until its controller shows it.
		go.SetActive(false);
		return go;
	}

	static GameObject Make(string name, Transform parent, params Type[] comps) {
		GameObject go = new GameObject(name, comps);
		if (null != parent) {
			// Passing false keeps the new object's default local position, rotation and scale
			// under the parent instead of adjusting them to hold its world pose.
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	static GameObject SpriteObj(string name, Transform parent, Sprite sprite, params Type[] comps) {
		// The SpriteRenderer goes on first, and the extra components are added after it one at a
		// time.
		GameObject go = Make(name, parent, typeof(SpriteRenderer));
		go.GetComponent<SpriteRenderer>().sprite = sprite;
		foreach (Type t in comps) {
			go.AddComponent(t);
		}
		return go;
	}

	static Text TextChild(string name, Transform parent, string text = "") {
		Text t = Make(name, parent, typeof(Text)).GetComponent<Text>();
		// The default text is empty, and ResText fills it later.
		t.text = text;
		return t;
	}

	/// <summary>
	/// A Text whose SimpleResourceTextSetter fills it from the Texts property named key.
	/// </summary>
	static Text ResText(string name, Transform parent, string key) {
		Text t = TextChild(name, parent);
		Set(t.gameObject.AddComponent<SimpleResourceTextSetter>(), "textToSet", key);
		return t;
	}

	static Button ButtonChild(string name, Transform parent, UnityAction handler) {
		Button b = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
		// The handler is added as a listener and runs on every click.
		b.onClick.AddListener(handler);
		return b;
	}

	/// <summary>
	/// An opaque white placeholder; at 100 pixels per unit its size sets the sprite's bounds.
	/// </summary>
	static Sprite Spr(string name, int w, int h) {
		// At 100 pixels per unit, a 64x64 sprite is 0.64 units across, and the 128x512 path sprite
		// is 1.28 by 5.12.
		return Sprite.Create(Tex(name, w, h), new Rect(0f, 0f, w, h), new Vector2(0.5f, 0.5f));
	}

	static Texture2D Tex(string name, int w = 8, int h = 8) {
		Texture2D tex = new Texture2D(w, h);
		tex.name = name;
		// One colour for each of the w × h pixels, matching the size SetPixels expects.
		Color[] pixels = new Color[w * h];
		for (int i = 0; i < pixels.Length; i++) {
			pixels[i] = Color.white;
		}
		tex.SetPixels(pixels);
		return tex;
	}

	static AudioClip Clip(string name) {
		// 44100 samples at 44100 Hz on one channel make one second, not streamed.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	/// <summary>
	/// Sets a serialized field by name, private ones included, as the scene file would.
	/// </summary>
	static void Set(object target, string field, object value) {
		// Walks from the runtime type up through its base classes, because GetField with these
		// flags does not return private fields declared on a base type.
		for (Type t = target.GetType(); null != t; t = t.BaseType) {
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (null != f) {
				f.SetValue(target, value);
				return;
			}
		}
		// A name that matches no field anywhere in the chain throws, so a misspelt field fails the
		// build at once.
		throw new MissingFieldException(target.GetType().Name, field);
	}
}
