/// <summary>
/// The info dialog. Its labels are set by SimpleResourceTextSetter; the banner is hidden while it
/// is open.
/// </summary>
public class InfoDialogController : DialogController {

	public void ShowInfoDialog() {
		Show();
		if (Controller.c.MustShowAds()) {
			AdsController.ac.HideBanner();
		}
	}

	public override void Hide() {
		base.Hide();
		if (Controller.c.MustShowAds()) {
			AdsController.ac.ShowBanner();
		}
	}
}
