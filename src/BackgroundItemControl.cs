/*
 * Moves a background item slowly toward random target points inside a camera-derived area, and
 * scrolls it down while the player moves. The first Update reads the camera's world bounds, widens
 * them sideways and places the item at a random point. Every frame after that it steps toward
 * nextPos, picks a new target once it passes the old one, and shifts both item and target down by
 * the controller's scroll step. When the item drops below y = -2 it goes back to the top with a
 * new target.
 */
using UnityEngine;

public class BackgroundItemControl : MonoBehaviour {

	private Camera camera;
	private Controller c;
	private PlayerController pc;

	private Vector3 minp;
	private Vector3 maxp;
	/// <summary>
	/// Total scroll since the last respawn, always zero or negative, added to new targets so they
	/// stay in line with the scrolled item.
	/// </summary>
	private float offset;

	public float runFactor = 1;
	public float randSpeed = 0.5f;
	private bool isNotInitialized = true;

	private Vector3 nextPos;

	public void Awake () {
		camera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
		c = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Controller> ();
		pc = GameObject.FindGameObjectWithTag (Tags.PLAYER).GetComponent<PlayerController> ();
	}
		
	void Update () {
		if (isNotInitialized) {
			isNotInitialized = false;
			minp = camera.ScreenToWorldPoint (Vector3.zero);
			maxp = camera.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));

			minp.x -= (maxp.x - minp.x) / 4;
			maxp.x += (maxp.x - minp.x) / 4;
			transform.position = new Vector3 (Random.value * (maxp.x - minp.x) + minp.x, Random.value * (maxp.y - minp.y) + minp.y, 0);
			randSpeed += Random.value * 0.1f - 0.05f;
		}

		Vector3 dir = (nextPos - transform.position).normalized;
		transform.position = transform.position + dir * randSpeed * Time.deltaTime;	
		// Stepping past nextPos flips the direction, which CheckNextPosReached detects.
		CheckNextPosReached (dir);

		if (pc.IsMooving ()) {
			float s = c.GetDS () * runFactor;
			offset -= s;
			// The target scrolls with the item so the drift keeps its relative heading.
			nextPos.y -= s;
			transform.position = new Vector3 (transform.position.x, transform.position.y - s, 0);
			if (transform.position.y + 2 < 0) {
				transform.position = new Vector3 (Random.value * (maxp.x - minp.x) + minp.x, maxp.y - minp.y, 0);
				offset = 0;
				RandomNextPos ();
			}
		}
	}

	private void RandomNextPos() 
	{
		nextPos = new Vector3 (Random.value * (maxp.x - minp.x) + minp.x, Random.value * (maxp.y - minp.y) + minp.y + offset, 0);
	}

	private void CheckNextPosReached(Vector3 dir)
	{
		Vector3 checkDir = (nextPos - transform.position).normalized;
		// A component change of more than 0.1 means the target is now behind the item, or the item
		// is at it (a zero vector), so a new one is picked.
		if (Mathf.Abs (checkDir.x - dir.x) > 0.1f || Mathf.Abs (checkDir.y - dir.y) > 0.1f) {
			RandomNextPos ();
		}
	}
}
