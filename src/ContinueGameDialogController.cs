/*
 * Runs the crash dialog, which offers to continue by spending gems or by watching a rewarded
 * video. ShowDialog picks the one-button or two-button layout, refreshes that layout's gem display
 * and clears MustContinue. SpendGems sets MustContinue and closes the dialog, so whoever checks
 * the dialog afterwards can tell whether the player chose to resume. WatchVideo starts an ad if
 * one can play and closes the dialog either way. rewardedVAdsController must be assigned before
 * WatchVideo runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueGameDialogController : MonoBehaviour {

	private AudioController audioController;

	public GenericDialogGUI gdgui;
	public Text spendGemsText1;
	public Text spendGemsText2;
	public Text watchVideoText;

	public GameObject oneButtonGUI;
	public GameObject twoButtonsGUI;

	public GemsToContinueMiniGUI oneButtonGTCMGUI;
	public GemsToContinueMiniGUI twoButtonsGTCMGUI;

	private RewardedVideoAdsController rVAdsController;
	public RewardedVideoAdsController rewardedVAdsController {
		get {
			return rVAdsController;
		}
		set {
			rVAdsController=value;
		}
	}
	
	private bool mustContinue=false;
	public bool MustContinue{
		get {
			return mustContinue;
		}
		set{
			mustContinue=value;
		}
	}

	public void Awake(){
		gdgui.TitleText = Texts.YouCrashed;
		spendGemsText1.text = Texts.SpendGems;
		spendGemsText2.text = Texts.SpendGems;
		watchVideoText.text = Texts.ContinueForFree;
	}

	public void SpendGems(){
		GetAudioController ().PlayButtonPressed ();
		MustContinue = true;
		gdgui.HideDialog ();
	}

	public void WatchVideo(){
		GetAudioController ().PlayButtonPressed ();
		// If no ad is ready, the dialog still closes and MustContinue stays false.
		if (rewardedVAdsController.CanPlayVideoAd ()) {
			rewardedVAdsController.PlayVideoAd();

			GetAudioController().MuteMusic();
			if (Controller.c.MustShowAds ()) {
				AdsController.ac.HideBanner ();
			}
		}
		gdgui.HideDialog ();
	}

	private AudioController GetAudioController(){
		// Found once by tag and then cached.
		if (null == audioController)
			audioController = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<AudioController> ();
		return audioController;
	}

	public void ShowDialog(bool withVideo=true){
		oneButtonGUI.SetActive (!withVideo);
		twoButtonsGUI.SetActive (withVideo);
		gdgui.ShowDialog ();

		if (withVideo) {
			twoButtonsGTCMGUI.Recalc ();
		} else {
			oneButtonGTCMGUI.Recalc ();
		}
		// Cleared on each show so a choice from an earlier crash does not carry over.
		MustContinue = false;

	}

	public bool IsDialogVisible(){
		return gdgui.IsDialogVisible ();
	}
}
