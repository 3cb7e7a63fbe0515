using UnityEngine;
using DG.Tweening;

/// <summary>
/// While the store dialog is open it sets the player's dialog flag and hides the banner when ads
/// apply.
/// </summary>
public class StoreGUIController : MonoBehaviour {

	public RectTransform panelRT;

	public PlayerController player;
	private AudioController audioController;
	public StoreTabsController storeTabsController;

	public void Awake() {
		audioController = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<AudioController> ();
	}

	public void Update() {
		// Escape is also the Android back key.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			HideStoreDialog ();
		}
		if (Input.GetMouseButtonDown (0)) {
			
			// The panel is taken as centred. The box is symmetric, so mousePosition's bottom-left
			// origin needs no flip. Its size is in canvas units, scaled here to screen pixels.
			Rect inputRect = panelRT.rect;
			float scale = GetComponentInParent<Canvas>().scaleFactor;
			inputRect.width *= scale;
			inputRect.height *= scale;
			inputRect.x = (Screen.width - inputRect.width) / 2.0f;
			inputRect.y = (Screen.height- inputRect.height) / 2.0f;
			if (!inputRect.Contains(Input.mousePosition)) {
				HideStoreDialog ();
			}
		}
	}

	public bool IsVisible() {
		return gameObject.activeSelf;
	}

	public void ShowStoreDialog() {

		gameObject.SetActive (true);
		player.IsDialogVisible = true;
		storeTabsController.ShowStoreTab();
		// The banner is hidden only when ads apply, matching the show on close.
		if (Controller.c.MustShowAds ()) {
			AdsController.ac.HideBanner ();
		}
	}


	public void HideStoreDialog() {
		gameObject.SetActive (false);
		player.IsDialogVisible = false;
		if (Controller.c.MustShowAds ()) {
			AdsController.ac.ShowBanner ();
		}
	}


}
