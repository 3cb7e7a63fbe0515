/*
 * Draws the pause menu with Unity's immediate-mode GUI. It has a bottom bar of round icon buttons
 * and two cards that sit level with each other: a cross-promotion icon on the left and a
 * reward-video offer on the right. DrawGUI builds every rect lazily through Init. Each frame it
 * slides the bar and both cards by one step toward their shown or hidden positions before drawing
 * them. HideAnim and ShowAnim only flip isHiding, which steers those slides, and MustDeactivate
 * reports when the bar has fully left the screen. The Facebook button runs a callback chain of
 * init, login and feed share, with flags that drop presses while a step is pending.
 */
using UnityEngine;
using System;



public class PauseMenuGui : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static PauseMenuGui pmgui;

	[SerializeField] private SettingsDialogController sdc;

	public DravodexAnalytics analytics;

	public bool AMAZON_STORE = false;
	public bool SLIDE_ME_STORE = false;

	public IAPController storeController;
	public StoreGUIController storeGUIController;
	public DailyChallengeDialogController daillyChallengeDialogController;
	[SerializeField] private MissionDialogController missionDialogController;

	private Leaderboard leaderboard;
	private AudioController audioController;
	private PlayerController player;
	private Controller c;

	public Font font;

	private GUIStyle houseAdsButtonTextStyle;
	private GUIStyle dravodexHouseAdsTextStyle;

	public Texture settingsIcon;
	public Texture leaderboardIcon;
	public Texture infoIcon;
	public Texture fbIcon;
	public Texture storeIcon;
	public Texture dailyChallengeIcon;
	public Texture missionIcon;
	public Texture circle;
	public Texture closeHouseAdsIcon;
	public Texture coin;
	public Texture gem;
	public Texture houseAdIconBG;

	public InfoDialogController idc;

	public Texture bg;
	private Rect bgRect;
	private Rect settingsButtonRect;
	private Rect leaderboardButtonRect;
	private Rect storeButtonRect;
	private Rect dcRect;
	private Rect missionsRect;
	private Rect infoButtonRect;
	private Rect fbButtonRect;

	private Rect houseAdIconRect;
	private Rect houseAdIconBGRect;
	private Rect houseAdTopTextRect;
	private Rect houseAdBottomTextRect;
	private Rect dravodexHouseAdsRect;
	private Rect closeHouseAdsRect;

	private Rect freeStuffVideoBGRect;
	private Rect freeStuffVideoRect;
	private Rect freeStuffTitleTextRect;
	private Rect freeStuffMultiplierTextRect;
	private Rect freeStuffFreeTextRect;
	private Rect freeStuffIconRect;
	private GUIStyle freeStuffTitleTextStyle;
	private GUIStyle freeStuffMultTextStyle;
	/// <summary>
	/// Built once when the object is created: the reward count followed by "x".
	/// </summary>
	private string coinsMult = Controller.FREE_COINS_COUNT_ON_VIDEO.ToString () + "x";
	private string gemsMult = Controller.FREE_GEMS_COUNT_ON_VIDEO.ToString () + "x";


	/// <summary>
	/// Set by the card's close button and cleared only by NewGame, so a closed card stays slid off
	/// the left edge until the next game.
	/// </summary>
	private bool houseIconAdClose = false;
	private bool freeStuffButtonClose = false;

	/// <summary>
	/// Rest positions for the slide: "In" is on screen, and "Out" puts the bar's top edge at the
	/// bottom of the screen, fully hidden. Init recomputes them.
	/// </summary>
	private bool isNotInit = true;
	private float hideSpeed = 3.0f;
	private float barOutY;
	private float iconsOutY;
	private float barInY;
	private float iconsInY;
	private bool isHiding = false;
	/// <summary>
	/// Starts at the DateTime default, so the first leaderboard press always passes the five-second
	/// check.
	/// </summary>
	private DateTime lastLBTime = new DateTime();
	private bool isFBInitializing;
	private bool isFBLogingIn;
	/// <summary>
	/// Starts at zero, so the first visible frame plays the touch-me sound at once.
	/// </summary>
	private float timeOut;

	private bool isFBNotInitialized = true;
	private bool isNotIconBgColorInitialized = true;

	private HouseAdsController houseAdsController;

	/// <summary>
	/// One scratch rect shared by every DrawCircle call. Its contents are only meaningful during
	/// that call.
	/// </summary>
	private Rect circleRect = new Rect();




	public void Awake() {

		pmgui = this;
		isFBInitializing = false;

		leaderboard = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Leaderboard> ();
		audioController = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<AudioController> ();
		player = GameObject.FindGameObjectWithTag (Tags.PLAYER).GetComponent<PlayerController> ();
		c = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Controller> ();
		houseAdsController = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<HouseAdsController> ();


	}

	/// <summary>
	/// Plays the touch-me sound every 10 seconds while the menu is shown. The countdown pauses
	/// during hiding and resumes from where it stopped.
	/// </summary>
	public void Update() {
		if (!isHiding) {
			timeOut -= Time.deltaTime;
			if (0.0f >= timeOut) {
				timeOut = 10.0f;
				audioController.PlayTouchMe ();
			}
		}
	}

	public void DrawGUI () {

		// In scalable mode every rect and style is rebuilt when the screen size changes, so the
		// layout follows it. This also puts every rect back at its shown position before the slide
		// step below.
		if (isNotInit || (c.isScalableMode && (barOutY != Screen.height || bgRect.width != Screen.width))) {
			isNotInit = false;
			Init ();
		}
		// barOutY - barInY equals ySize, so everything moves hideSpeed bar heights per second.
		// Example: a 1000 px tall screen gives ySize 100 and 300 px/s, so a full slide takes about
		// a third of a second.
		float d = Time.deltaTime * hideSpeed * (barOutY - barInY);

		// Each slide runs before the element it moves is drawn. The bar background is drawn before
		// the icons, so the icons appear on top of it.
		RecalcFreeStuffVideoButtonPos (d);
		HouseAdButton ();
		RecalcHouseAdsButtonPos (d);

		FreeStuffVideoButton ();

		// The bar is tinted with ColorChanger.c, and the previous GUI.color is restored so the
		// icons drawn later are not tinted.
		Color col = GUI.color;
		GUI.color = ColorChanger.c;
		GUI.DrawTexture (bgRect, bg);
		GUI.color = col;

		RecalcBottomMenuPos (d);


		SettingsButton();
		DailyChallengeButton ();
		MissionsButton ();

		// Leaderboard, store and Facebook buttons appear only over a carrier or LAN connection,
		// and the store also needs the free version.
		if (IsInternetReachable()) {
			LeaderboardButton();
			if (c.IsFreeVersion()) {
				StoreButton();
			}
			FBButton();
		}
		InfoButton ();


	}

	/// <summary>
	/// Bar and icons move by the same delta and are clamped separately. Their out and in targets
	/// both differ by bSep, so the icons stay fixed inside the bar during the slide.
	/// </summary>
	private void RecalcBottomMenuPos(float delta) {
		float barY = bgRect.y;
		float iconsY = settingsButtonRect.y;

		if (isHiding) {
			barY = Mathf.Min (barY + delta, barOutY);
			iconsY = Mathf.Min (iconsY + delta, iconsOutY);
		} else {
			barY = Mathf.Max (barY - delta, barInY);
			iconsY = Mathf.Max (iconsY - delta, iconsInY);
		}
		bgRect.y = barY;
		settingsButtonRect.y = iconsY;
		leaderboardButtonRect.y = iconsY;
		dcRect.y = iconsY;
		missionsRect.y = iconsY;
		storeButtonRect.y = iconsY;
		fbButtonRect.y = iconsY;
		infoButtonRect.y = iconsY;
	}

	/// <summary>
	/// diff is the frame margin, which equals houseAdFrameSep. Example: bSize 60 gives a 120 px
	/// icon, a 24 px frame and a 168 px frame width. The clamp at -168 puts the frame's right edge
	/// at -24, fully off screen, while 0 puts the icon flush with the left edge.
	/// </summary>
	private void RecalcHouseAdsButtonPos(float delta) {
		
		float diff = (houseAdIconBGRect.width - houseAdIconRect.width) / 2.0f;
		float min = -houseAdIconBGRect.width;
		float x = houseAdIconRect.x;
		if (isHiding || houseIconAdClose) {
			x = Mathf.Max (x - delta, min);
		} else {
			x = Mathf.Min (x + delta, 0.0f);
		}
		houseAdIconRect.x = x;
		houseAdIconBGRect.x = x - diff;
		houseAdTopTextRect.x = x;
		houseAdBottomTextRect.x = x;
		dravodexHouseAdsRect.x = x;
		// Equals x + icon width, the same top-right corner that Init computes, so the close button
		// tracks the frame.
		closeHouseAdsRect.x = houseAdIconBGRect.x + houseAdIconBGRect.width - diff;
	}

	/// <summary>
	/// min places the icon flush with the right edge. max makes the frame's left edge (x - diff)
	/// equal Screen.width, fully off screen. The card slides out whenever the menu hides or no
	/// video is available.
	/// </summary>
	private void RecalcFreeStuffVideoButtonPos(float delta) {

		float diff = (freeStuffVideoBGRect.width - freeStuffVideoRect.width) / 2.0f;
		float max = Screen.width + diff;
		float min = Screen.width - freeStuffVideoRect.width;
		float x = freeStuffVideoRect.x;
		if (isHiding || !Controller.c.IsVideoAvailable ()) {
			x = Mathf.Min (x + delta, max);
		} else {
			x = System.Math.Max (x - delta, min);
		}

		freeStuffVideoRect.x = x;
		freeStuffVideoBGRect.x = x - diff;
		freeStuffTitleTextRect.x = x;
		freeStuffMultiplierTextRect.x = x;
		freeStuffFreeTextRect.x = x;
		freeStuffIconRect.x = x;
	}

	/// <summary>
	/// Every size derives from a tenth of the screen height. Example, 1000 px tall: ySize 100,
	/// buttons 60, gaps 20, right gap 15. The bar sits at 900 and the icons at 920, leaving 20 px
	/// above and below. Left buttons step by 80 from x 20 (settings 20, challenge 100, missions
	/// 180, leaderboard 260, store 340). Info sits at width-75 and Facebook at width-150.
	/// </summary>
	private void Init() {

		if (isNotIconBgColorInitialized) {
			isNotIconBgColorInitialized = false;
		}

		float ySize = Screen.height / 10.0f;
		float bSize = ySize * 0.6f;
		float bSep = ySize * 0.2f;
		float rSep = ySize * 0.15f;

		barOutY = Screen.height;
		iconsOutY = Screen.height + bSep;
		barInY = Screen.height - ySize;
		iconsInY = Screen.height - ySize + bSep;

		bgRect = new Rect(0.0f, barInY, Screen.width, ySize);
		settingsButtonRect = new Rect(bSep, iconsInY, bSize, bSize);

		dcRect = new Rect(settingsButtonRect.x + bSize + bSep, settingsButtonRect.y, bSize, bSize);
		missionsRect = new Rect(dcRect.x + bSize + bSep, dcRect.y, bSize, bSize);
		leaderboardButtonRect = new Rect(missionsRect.x + bSize + bSep, missionsRect.y, bSize, bSize);
		storeButtonRect = new Rect(leaderboardButtonRect.x + bSize + bSep, leaderboardButtonRect.y, bSize, bSize);

		infoButtonRect = new Rect(Screen.width - rSep - bSize, settingsButtonRect.y, bSize, bSize);
		fbButtonRect = new Rect(infoButtonRect.x - rSep - bSize, infoButtonRect.y, bSize, bSize);

		var houseAdScale = 2.0f;
		float houseAdSize = bSize * houseAdScale;
		var houseAdFrameSep = houseAdSize * 0.2f;
		// The card's top sits four bar heights above the bottom, at 600 on a 1000 px screen.
		houseAdIconRect = new Rect (0.0f, Screen.height - 4.0f * ySize, houseAdSize, houseAdSize);
		// The frame extends houseAdFrameSep (20% of the icon) on every side, so the texts fit into
		// the bands above and below the icon.
		houseAdIconBGRect = new Rect (houseAdIconRect.x - houseAdFrameSep, houseAdIconRect.y - houseAdFrameSep, houseAdSize + 2 * houseAdFrameSep, houseAdSize + 2 * houseAdFrameSep);
		houseAdTopTextRect = new Rect (houseAdIconBGRect.x + houseAdFrameSep, houseAdIconBGRect.y, houseAdIconBGRect.width - 1.8f * houseAdFrameSep, houseAdFrameSep);
		houseAdBottomTextRect = new Rect (houseAdTopTextRect.x, houseAdIconBGRect.y + houseAdIconBGRect.height - houseAdFrameSep, houseAdTopTextRect.width, houseAdTopTextRect.height);
		// Fitted to one more frame margin less than the label width, which leaves side padding
		// around the text.
		InitHouseAdButtonText (houseAdTopTextRect.width - 1 * houseAdFrameSep);

		// The third label sits in the band just above the bottom band and is 70% of the frame's
		// inner width.
		dravodexHouseAdsRect = new Rect (houseAdIconBGRect.x + houseAdFrameSep, houseAdIconBGRect.y + houseAdIconBGRect.height - houseAdFrameSep * 2.0f, (houseAdIconBGRect.width - houseAdFrameSep) * 0.7f, houseAdFrameSep);
		InitDravodexHouseAd (dravodexHouseAdsRect.width);
		// The close button is a 0.9-margin square in the frame's top-right band.
		closeHouseAdsRect = new Rect (houseAdIconBGRect.x + houseAdIconBGRect.width - houseAdFrameSep, houseAdIconBGRect.y + houseAdFrameSep * 0.1f, houseAdFrameSep * 0.9f, houseAdFrameSep * 0.9f);

		var closeAdsSep = 0.1f * houseAdFrameSep;

		// The video card mirrors the house-ad card at the right edge, with the same size and
		// vertical position.
		freeStuffVideoRect = new Rect (Screen.width - houseAdIconRect.width, houseAdIconRect.y, houseAdIconRect.width, houseAdIconRect.height);
		freeStuffVideoBGRect = new Rect (freeStuffVideoRect.x - houseAdFrameSep, freeStuffVideoRect.y - houseAdFrameSep, houseAdSize + 2 * houseAdFrameSep, houseAdSize + 2 * houseAdFrameSep);
		freeStuffTitleTextRect = new Rect (freeStuffVideoRect.x, freeStuffVideoBGRect.y + closeAdsSep, freeStuffVideoRect.width, houseAdFrameSep - 2.0f * closeAdsSep);
		// The multiplier takes the top third of the inner square and the icon the remaining two
		// thirds. The title and the free label use the frame bands above and below.
		freeStuffMultiplierTextRect = new Rect (freeStuffVideoRect.x, freeStuffVideoRect.y + closeAdsSep, freeStuffVideoRect.width, freeStuffVideoRect.height * 0.33f - closeAdsSep);
		freeStuffFreeTextRect = new Rect (freeStuffVideoRect.x, freeStuffVideoRect.y + freeStuffVideoRect.height + closeAdsSep, freeStuffVideoRect.width, houseAdFrameSep - 2.0f * closeAdsSep);
		freeStuffIconRect = new Rect (freeStuffVideoRect.x, freeStuffMultiplierTextRect.y + freeStuffMultiplierTextRect.height + closeAdsSep, freeStuffVideoRect.width, freeStuffVideoRect.height * 0.67f - 2.0f * closeAdsSep);

		InitFreeStuffTextStyles ();


	}

	/// <summary>
	/// Each style is measured at a known font size and then scaled proportionally. Example: if the
	/// coin text measures 120 px tall at size 100 and its rect is 36 px tall, the size becomes 30.
	/// The gem text reuses this style.
	/// </summary>
	private void InitFreeStuffTextStyles() {
		freeStuffMultTextStyle = new GUIStyle(GUI.skin.label);
		freeStuffMultTextStyle.fontSize = 100;
		freeStuffMultTextStyle.alignment = TextAnchor.MiddleCenter;
		freeStuffMultTextStyle.normal.textColor = Color.white;
		var contentMult = new GUIContent(coinsMult);
		var multScale = freeStuffMultiplierTextRect.height / freeStuffMultTextStyle.CalcSize(contentMult).y;
		freeStuffMultTextStyle.fontSize = Mathf.RoundToInt (freeStuffMultTextStyle.fontSize * multScale);

		freeStuffTitleTextStyle = new GUIStyle(GUI.skin.label);
		freeStuffTitleTextStyle.fontSize = 10;
		freeStuffTitleTextStyle.alignment = TextAnchor.MiddleCenter;
		freeStuffTitleTextStyle.wordWrap = false;
		freeStuffTitleTextStyle.normal.textColor = Color.white;
		var contentTitle = new GUIContent(Texts.FreeStuffVideoLabel);
		// The title style is sized from FreeStuffVideoLabel and shared by both band labels. It
		// takes the smaller ratio so the text fits both height and width.
		var scaleH = freeStuffTitleTextRect.height / freeStuffTitleTextStyle.CalcSize(contentTitle).y;
		var scaleW = freeStuffTitleTextRect.width / freeStuffTitleTextStyle.CalcSize(contentTitle).x;
		multScale = Mathf.Min (scaleH, scaleW);
		freeStuffTitleTextStyle.fontSize = Mathf.RoundToInt (freeStuffTitleTextStyle.fontSize * multScale);

	}

	private void InitHouseAdButtonText(float width) {
		houseAdsButtonTextStyle = new GUIStyle(GUI.skin.label);
		houseAdsButtonTextStyle.fontSize = 100; // Has to be extraordinarily large for inital calc size and gets scaled down.
		houseAdsButtonTextStyle.font = font;
		houseAdsButtonTextStyle.alignment = TextAnchor.MiddleCenter;
		houseAdsButtonTextStyle.normal.textColor = Color.white;
		// Picks the longer string by character count and sizes to it. Both labels share the style,
		// so the shorter one fits too.
		var text = Texts.HouseAdButtonTop.Length > Texts.HouseAdButtonBottom.Length ? Texts.HouseAdButtonTop : Texts.HouseAdButtonBottom;
		var content = new GUIContent(text);
		var scale = (width) / houseAdsButtonTextStyle.CalcSize(content).x;
		// CeilToInt rounds up, so the result can exceed the target width by up to one font step.
		houseAdsButtonTextStyle.fontSize = Mathf.CeilToInt (houseAdsButtonTextStyle.fontSize * scale);
	}



	private void InitDravodexHouseAd(float width) {
		dravodexHouseAdsTextStyle = new GUIStyle(GUI.skin.label);
		dravodexHouseAdsTextStyle.fontSize = 100; // Has to be extraordinarily large for inital calc size and gets scaled down.
		dravodexHouseAdsTextStyle.font = font;
		dravodexHouseAdsTextStyle.alignment = TextAnchor.LowerCenter;
		dravodexHouseAdsTextStyle.normal.textColor = new Color (0.7f, 0.7f, 1.0f);
		var content = new GUIContent(Texts.DravodexHouseAd);
		var scale = (width) / dravodexHouseAdsTextStyle.CalcSize(content).x;
		// After fitting the width, the size is reduced by a further 10% for margin.
		dravodexHouseAdsTextStyle.fontSize = Mathf.RoundToInt (dravodexHouseAdsTextStyle.fontSize * scale * 0.9f);

	}

	/// <summary>
	/// Draws the circle texture 10% of the rect's width larger on every side. A 60 px icon gets a
	/// 72 px circle offset by 6. Callers draw it before the icon so the icon lies on top.
	/// </summary>
	private void DrawCircle(Rect rect) {
		var sep = rect.width * 0.1f;

		circleRect.x = rect.x - sep;
		circleRect.y = rect.y - sep;
		circleRect.width = rect.width + sep + sep;
		circleRect.height = rect.height + sep + sep;


		GUI.DrawTexture (circleRect, circle);
	}

	/// <summary>
	/// Any other reachability value, including NotReachable, counts as offline.
	/// </summary>
	private bool IsInternetReachable() {
		return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || 
		        Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
	}

	/// <summary>
	/// The card is drawn only while an icon is loaded and no dialog is open. It is still drawn
	/// after closing, so it visibly slides out.
	/// </summary>
	private void HouseAdButton() {
		if (houseAdsController.HasHouseAdsIcon) {
			if (!player.IsDialogVisible) {

				GUI.DrawTexture (houseAdIconBGRect, houseAdIconBG);
				GUI.DrawTexture (houseAdIconRect, houseAdsController.houseAdIconTex);
				GUI.Label (houseAdTopTextRect, Texts.HouseAdButtonTop, houseAdsButtonTextStyle);
				GUI.Label (houseAdBottomTextRect, Texts.HouseAdButtonBottom, houseAdsButtonTextStyle);
				GUI.Label (dravodexHouseAdsRect, Texts.DravodexHouseAd, dravodexHouseAdsTextStyle);

				// An invisible button laid over the icon. GUIStyle.none leaves only the textures
				// visible.
				if (GUI.Button (houseAdIconRect, "", GUIStyle.none)) {
					audioController.PlayButtonPressed ();
					analytics.LogEvent ("HouseAds", "DownloadIcon", houseAdsController.HouseAd.BundleId, 0);
					Application.OpenURL (houseAdsController.HouseAd.StoreURLIcon);
				}

				GUI.DrawTexture (closeHouseAdsRect, closeHouseAdsIcon);
				if (GUI.Button (closeHouseAdsRect, "", GUIStyle.none)) {
					houseIconAdClose = true;
					print ("closing house ad button");
				}
			}
		}
	}

	/// <summary>
	/// Hidden entirely while no video is available or a dialog is open. The frame texture is reused
	/// for the inner square as well.
	/// </summary>
	private void FreeStuffVideoButton() {
		if (Controller.c.IsVideoAvailable ()) {
			if (!player.IsDialogVisible) {
				GUI.DrawTexture (freeStuffVideoBGRect, houseAdIconBG);
				GUI.DrawTexture (freeStuffVideoRect, houseAdIconBG);
				GUI.Label (freeStuffTitleTextRect, Texts.FreeStuffVideoTitle, freeStuffTitleTextStyle);
				GUI.Label (freeStuffFreeTextRect, Texts.FreeStuffVideoLabel, freeStuffTitleTextStyle);

				// Offers gems when the stats allow a free diamond, and coins otherwise.
				if (Controller.c.GetGameStats().CanHaveFreeDiamond) {
					GUI.Label (freeStuffMultiplierTextRect, gemsMult, freeStuffMultTextStyle);
					GUI.DrawTexture (freeStuffIconRect, gem, ScaleMode.ScaleToFit);
				} else {
					GUI.Label (freeStuffMultiplierTextRect, coinsMult, freeStuffMultTextStyle);
					GUI.DrawTexture (freeStuffIconRect, coin, ScaleMode.ScaleToFit);
				}


				if (GUI.Button (freeStuffVideoRect, "", GUIStyle.none)) {

					Controller.c.StartGiveFreeStuffVideo ();
				}


			}
		}
	}
	
	/// <summary>
	/// GUI Button zum Triggern des Daily Challenge Dialogs.
	/// </summary>
	private void DailyChallengeButton() {
		DrawCircle (dcRect);
		GUI.DrawTexture(dcRect, dailyChallengeIcon);
		if(GUI.Button(dcRect, "", GUIStyle.none)) {
			audioController.PlayButtonPressed();
			daillyChallengeDialogController.ShowDailyChallengeDialog();
		}
	}

	private void MissionsButton() {
		DrawCircle (missionsRect);
		GUI.DrawTexture (missionsRect, missionIcon);
		if(GUI.Button(missionsRect, "", GUIStyle.none)) {
			audioController.PlayButtonPressed();
			missionDialogController.Show ();
		}
	}
	
	private void SettingsButton() {
		DrawCircle (settingsButtonRect);
		GUI.DrawTexture(settingsButtonRect, settingsIcon);
		if(GUI.Button(settingsButtonRect, "", GUIStyle.none)) {
			audioController.PlayButtonPressed();
			sdc.ShowSettingsDialog();
		}
	}


	private void LeaderboardButton() {
		DrawCircle (leaderboardButtonRect);
		GUI.DrawTexture(leaderboardButtonRect, leaderboardIcon);

		// The icon is always drawn, but it only responds to presses outside demo mode.
		if (!c.isDemoMode) {
			if (GUI.Button (leaderboardButtonRect, "", GUIStyle.none)) {
				analytics.LogEvent ("Pause Menu", "Show Leaderboard", "Leaderboard", 0);
				audioController.PlayButtonPressed ();
				DateTime now = DateTime.Now;
				// Analytics and the click sound fire on every press. The leaderboard opens only if
				// more than 5 seconds have passed since it last opened, because lastLBTime changes
				// only then.
				if (5 < (now - lastLBTime).TotalSeconds) {
					leaderboard.ShowTheLeaderboard ();
					lastLBTime = now;
				}
			}
		}
	}

	private void StoreButton() {
		// The button is not drawn at all until the store controller reports it is initialized.
		if (storeController.IsInitialized()) {
			DrawCircle (storeButtonRect);
			GUI.DrawTexture(storeButtonRect, storeIcon);
			if(GUI.Button(storeButtonRect, "", GUIStyle.none)) {
				analytics.LogEvent ("Pause Menu", "Open Store", "Store", 0);
				audioController.PlayButtonPressed();
				storeGUIController.ShowStoreDialog();
			}
		}
	}

	private void InfoButton() {
		GUI.DrawTexture(infoButtonRect, infoIcon);
		if(GUI.Button(infoButtonRect, "", GUIStyle.none)) {
			analytics.LogEvent ("Pause Menu", "Show Info Dialog", "Info Dialog", 0);
	        audioController.PlayButtonPressed();
			idc.ShowInfoDialog();
	    }
	}
	
	private void FBButton() {
		GUI.DrawTexture(fbButtonRect, fbIcon);
		if(GUI.Button(fbButtonRect, "", GUIStyle.none)) {
			analytics.LogEvent ("Pause Menu", "Share on Facebook", "Facebook", 0);
			// The press is logged first, even when it is then ignored because an init or login is
			// still pending.
			if (isFBInitializing || isFBLogingIn) {
				return;
			}

			// The first press starts init, and OnInitComplete continues to login or posting. Later
			// presses log in if needed, otherwise they post.
			if (isFBNotInitialized) {
				isFBInitializing = true;
				CallFBInit ();
			} else if (!Facebook.Unity.FB.IsLoggedIn) {
				CallFBLogin ();
			} else {
				PostHSToFB ();
			}
		}
	}

	private void LogCallback(Facebook.Unity.IShareResult response)
	{
		Debug.Log(response.ToString());
	}
	private void PostHSToFB()
	{

		if (Facebook.Unity.FB.IsLoggedIn) {
			// A zero highscore selects the no-score text. Otherwise the score is placed between
			// the pre and post texts.
			string content = c.GetGameStats ().Highscore == 0 ? Texts.FBFeedNoScore : Texts.FBFeedScorePre + c.GetGameStats ().Highscore + Texts.FBFeedScorePost;
			Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.CurrentAccessToken;
			Facebook.Unity.FB.FeedShare (
				toId: token.UserId,
				link: new System.Uri ("https://play.google.com/store/apps/details?id=com.dravodex.followthelinefree"),
				linkName: Texts.FBFeedLinkName,
				linkCaption: Texts.FBFeedLinkCap,
				linkDescription: content,
				picture: new System.Uri ("http://www.game-assets.example/followtheline/icon_256.png"),
				mediaSource: string.Empty,
				callback: LogCallback);
		}
		

	}

	private void CallFBInit() {
		// Cleared before FB.Init, so a later press goes down the login or post branch instead of
		// initializing again.
		isFBNotInitialized = false;
		Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity);
	}

	void OnInitComplete()
	{
		isFBInitializing = false;
		Debug.Log("FB.Init completed: Is user logged in? " + Facebook.Unity.FB.IsLoggedIn);
		if(!Facebook.Unity.FB.IsLoggedIn) {
			isFBLogingIn = true;
			CallFBLogin();
		} else {
			PostHSToFB ();
		}
	}

	void OnHideUnity(bool isGameShown)
	{
		// Runs whenever the SDK reports the game being hidden or shown, whatever the value. The
		// next press then calls FB.Init again.
		isFBNotInitialized = true;
		Debug.Log("Is game showing? " + isGameShown);
	}	

	private void CallFBLogin()
	{
		// Requests a single publish permission. The result arrives in LoginCallback.
		Facebook.Unity.FB.LogInWithPublishPermissions(new System.Collections.Generic.List<string>() { "publish_actions" }, LoginCallback);
	}

	/// <summary>
	/// The login callback.
	/// </summary>
	/// <param name="result">Result.</param>
	void LoginCallback(Facebook.Unity.ILoginResult result)
	{
		Debug.Log("res err: " + result.ToString());
		// Cleared on success and on cancel alike, so the button works again either way.
		isFBLogingIn = false;
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			// AccessToken class will have session details
			Facebook.Unity.AccessToken accesstoken = Facebook.Unity.AccessToken.CurrentAccessToken;
			// The user id is logged as the event action.
			analytics.LogEvent ("Pause Menu", accesstoken.UserId, "Logged in to Facebook", 0);

			PostHSToFB ();

			Debug.Log("Login was successful!");
		} else {
			Debug.Log("Login cancelled by Player");
		}
	}

	/// <summary>
	/// Only sets the direction. The actual movement happens over the following DrawGUI frames at
	/// hideSpeed.
	/// </summary>
	public void HideAnim() {
		isHiding = true;
	}

	public void ShowAnim() {
		isHiding = false;
	}

	/// <summary>
	/// The exact comparison holds because the bar position is clamped to exactly barOutY.
	/// </summary>
	public bool MustDeactivate() {
		return bgRect.y == barOutY;
	}

	/// <summary>
	/// Lets a closed house-ad card slide back in.
	/// </summary>
	public void NewGame() {
		houseIconAdClose = false;
	}
}
