/*
 * Shows the cookie consent text and keeps the player flagged as having a dialog open while it is
 * active. Hide clears that flag, deactivates the dialog and saves the game stats through the
 * Controller. ShowMoreInfo opens the privacy policy page in the browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookiesConsentDialogController : MonoBehaviour {
	
	private PlayerController player;

	public Text title;
	public Text text;
	public Text buttonAccept;
	public Text buttonMore;
	
	public void Start () {
		title.text = Texts.CookieConsentTitle;
		text.text = Texts.CookieConsentText;
		buttonAccept.text = Texts.CookieConsentAccept;
		buttonMore.text = Texts.CookieConsentInfo;
	}

	void Update () {
		// Set again every frame, so the flag stays true for as long as the dialog is active.
		GetPlayer ().IsDialogVisible = true;
	}
	
	public void Hide(){
		GetPlayer ().IsDialogVisible = false;
		gameObject.SetActive (false);
		GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Controller> ().GetGameStats().SaveAll();
	}
	
	public void ShowMoreInfo(){
		Application.OpenURL ("http://www.gamestudio.example/legal/privacy_policy.xhtml");
	}

	public void Show(){
		GetPlayer ().IsDialogVisible = true;
		gameObject.SetActive (true);
	}
	
	private PlayerController GetPlayer(){
		if(null==player){
			player=GameObject.FindGameObjectWithTag(Tags.PLAYER).GetComponent<PlayerController>();
		}
		return player;
	}

}
