/*
 * Shows one letter of the daily word in a found or not-found style. Both texts hold the letter,
 * and SetFound picks which one is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyChallengeDialogCharFoundController : MonoBehaviour {

	public Text charFGFound;
	public Text charFGNotFound;

	public void SetFound(bool found){
		charFGFound.gameObject.SetActive (found);
		charFGNotFound.gameObject.SetActive (!found);
	}
	
	public void SetChar(char c){
		charFGFound.text = c+"";
		charFGNotFound.text = c+"";
	}
}
