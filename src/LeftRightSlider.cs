/*
 * Moves the object left and right at a fixed local height, easing toward a target past each limit
 * and turning back near it; the speed scales with the controller's tile update factor.
 */
using UnityEngine;

public class LeftRightSlider : MonoBehaviour {

	private Controller c;
	private Vector3 cp = Vector3.zero;
	private Vector3 sp = Vector3.zero;
	private Vector3 ep = Vector3.zero;
	public float minx = -0.9f;
	public float maxx = 0.9f;
	private bool isMovingRight = true;
	private float delta = 0.5f;

	// Use this for initialization
	void Start () {
		c = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<Controller>();
		cp.x = minx;
		cp.y = transform.localPosition.y;
		sp.y = cp.y;
		// Targets sit delta beyond each limit, so the turn check fires near the limit: with maxx
		// 0.9, ep.x is 1.4, and the object turns back once past 0.9.
		sp.x = minx - delta;
		ep.y = cp.y;
		ep.x = maxx + delta;

		transform.localPosition = cp;
	}
	
	// Update is called once per frame
	void Update () {

		if (isMovingRight) {
			cp = Vector3.Lerp (cp, ep, 1.5f * c.GetTileUpdateFactor () * Time.deltaTime);
			if (Vector3.Distance (cp, ep) < delta) {
				isMovingRight = false;
			}
		} else {
			cp = Vector3.Lerp (cp, sp, 1.5f * c.GetTileUpdateFactor () * Time.deltaTime);
			if (Vector3.Distance (cp, sp) < delta) {
				isMovingRight = true;
			}
		}
		transform.localPosition = cp;
	
	}
}
