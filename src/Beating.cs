/*
 * Pulses the object's x and y scale back and forth between minScale and maxScale. The speed
 * follows the controller's tile update factor.
 */
using UnityEngine;

public class Beating : MonoBehaviour {

	private Controller c;
	private Vector3 currentScale;
	public float beatUpTime = 2f;
	public float beatDownTime = 2f;
	public float minScale = 1f;
	public float maxScale = 2f;
	private bool isBeatingUp = true;

	private void Awake() {
		currentScale = new Vector3 (minScale, minScale, 1f);
		c = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Controller> ();
		transform.localScale = currentScale;
	}

	void Update () {
		float s = 1f;
		if (isBeatingUp) {
			// Rate per second is beatUpTime × factor × range, so with 2, 1 and a range of 1 a full
			// rise takes 0.5 s. A larger value gives a faster beat.
			s = currentScale.x + (beatUpTime * (c.GetTileUpdateFactor()) * (maxScale - minScale) * Time.deltaTime);
			if (s > maxScale) {
				s = maxScale;
				isBeatingUp = false;
			}
		} else {
			s = currentScale.x - (beatDownTime * (c.GetTileUpdateFactor()) * (maxScale - minScale) * Time.deltaTime);
			if (s < minScale) {
				s = minScale;
				isBeatingUp = true;
			}
		}
		currentScale.x = s;
		currentScale.y = s;
		transform.localScale = currentScale;
	}
}
