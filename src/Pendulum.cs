/*
 * Swings the object back and forth about Z between -40 and 40 degrees, starting at -28, at a pace
 * scaled by the controller's tile update factor.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour {
	private Controller c;
	private Quaternion cq;
	private Quaternion startRot = Quaternion.Euler(0, 0, -40),
		endRot = Quaternion.Euler(0, 0, 40),
		initialRot = Quaternion.Euler(0, 0, -28);
	private bool isRotatingRight = true;
	private float delta = 12;

	// Use this for initialization
	void Awake () {
		c = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<Controller>();
		transform.localRotation = initialRot;
		cq = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		if (isRotatingRight) {
			// Lerp covers only a fraction of the remaining angle each frame and never quite
			// arrives, so the swing turns back once it is within 12 degrees of the end.
			cq = Quaternion.Lerp(cq, endRot, c.GetTileUpdateFactor() * Time.deltaTime);
			if (Quaternion.Angle(endRot, cq) < delta) {
				isRotatingRight = false;
			}
		} else {
			cq = Quaternion.Lerp(cq, startRot, c.GetTileUpdateFactor() * Time.deltaTime);
			if (Quaternion.Angle(startRot, cq) < delta) {
				isRotatingRight = true;
			}
		}
		transform.rotation = cq;
	}
}
