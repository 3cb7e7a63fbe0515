using UnityEngine;

/// <summary>
/// The info dialog. Its labels are set by SimpleResourceTextSetter; the banner is hidden while it
/// is open.
/// </summary>
public class InfoDialogController : MonoBehaviour {

	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			HideInfoDialog();
		}
	}

	public void ShowInfoDialog() {
		gameObject.SetActive(true);
		PlayerController.p.IsDialogVisible = true;
		if (Controller.c.MustShowAds()) {
			AdsController.ac.HideBanner();
		}
	}

	public void HideInfoDialog() {
		gameObject.SetActive(false);
		PlayerController.p.IsDialogVisible = false;
		if (Controller.c.MustShowAds()) {
			AdsController.ac.ShowBanner();
		}
	}
}
