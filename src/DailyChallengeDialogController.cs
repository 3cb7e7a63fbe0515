using UnityEngine;
using System;

public class DailyChallengeDialogController : MonoBehaviour {

	public DravodexAnalytics analytics;
	public DailyChallengeDialogWordController dcdwc;
	public PlayerController player;
	public DailyChallengeCurrentImageController dccic;
	public DCCurrentController dccc;

	public RectTransform panelRT;

	public void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			HideDailyChallengeDialog ();
		}

		if (Input.GetMouseButtonDown (0)) {
			// The panel is taken to be centred on screen. A click outside it closes the dialog. Its
			// size is in canvas units, scaled here to screen pixels.
			Rect r = panelRT.rect;
			float scale = GetComponentInParent<Canvas>().scaleFactor;
			r.width *= scale;
			r.height *= scale;
			r.x = (Screen.width - r.width) / 2;
			r.y = (Screen.height - r.height) / 2;
			if (!r.Contains (Input.mousePosition)) {
				HideDailyChallengeDialog ();
			}
		}
	}

	public void ShowDailyChallengeDialog(){
		analytics.LogEvent ("DailyChallenge", "Dialog", "Open", 0L);
		gameObject.SetActive (true);
		dcdwc.InitWord ();
		dccic.UpdateChallengeImage ();
		dccc.UpdateTodayChallenge ();
		// Blocks player input while the dialog is open.
		player.IsDialogVisible = true;
		// The banner is hidden while the dialog shows and comes back when it closes.
		if (Controller.c.MustShowAds ()) {
			AdsController.ac.HideBanner ();
		}
	}

	public void HideDailyChallengeDialog(){
		gameObject.SetActive (false);
		player.IsDialogVisible = false;
		if (Controller.c.MustShowAds ()) {
			AdsController.ac.ShowBanner ();
		}
	}
}
