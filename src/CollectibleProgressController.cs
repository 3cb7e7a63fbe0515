/*
 * Counts down a power-up timer while the player moves and shows the remaining fraction on a fill
 * bar. The power-up counts as active when this GameObject is active, and it turns itself off at
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectibleProgressController : MonoBehaviour
{
	public PlayerController pc;
	public Image progressBarImg;
	protected float duration = 10;
		
	public void Update() {
		if (ItemActive () && pc.IsMooving ()) {
			TimeLeft -= Time.deltaTime;
			// For example, 5 s left of 10 gives a fill of 0.5.
			progressBarImg.fillAmount = TimeLeft / duration;
			if (0 >= TimeLeft) {
				RemoveItem ();
			}
		}		
	}

	public float TimeLeft { get; private set;}

	public bool ItemActive() {
		return gameObject.activeSelf;
	}

	public void ActivateItem (float time, float duration) {
		TimeLeft = time;
		this.duration = duration;
		// Activating the object also resumes Update, which Unity does not call on inactive
		// objects.
		gameObject.SetActive (true);
		progressBarImg.fillAmount = TimeLeft / this.duration;
	}

	public void RemoveItem () {
		gameObject.SetActive (false);
	}

	public void NewGame() {
		TimeLeft = 0;
		RemoveItem ();
	}
}
