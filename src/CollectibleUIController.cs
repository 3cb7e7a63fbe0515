/*
 * Starts power-up timers with durations taken from the upgrade levels, and stacks the active bars
 * in a column near the top-left of the screen. Each frame drops bars that have expired, then lays
 * out the rest downward in activation order. The UpgradesManager must be on the same GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectibleUIController : MonoBehaviour {

	public CollectibleProgressController shield;
	public CollectibleProgressController wings;
	public CollectibleProgressController snail;
	public CollectibleProgressController scoreX2; 
	private UpgradesManager um;

	private Vector3 current;
	private Vector3 initialPoint = new Vector3();
	private float dy = 1.7f;
	private List<CollectibleProgressController> visible = new List<CollectibleProgressController>();

	public void Awake() {
		// For an orthographic camera this is half the visible width in world units, so the column
		// starts one unit in from the left edge.
		float s = Camera.main.orthographicSize * ((float)Screen.width / (float)Screen.height);
		um = GetComponent<UpgradesManager> ();
		initialPoint.x = -s + 1;
		initialPoint.y = 6;

		shield.gameObject.SetActive (false);
		wings.gameObject.SetActive (false);
	}

	public void Update() {
		// The loop runs backward so that RemoveAt does not skip the element after a removed one.
		for (int i = visible.Count - 1; 0 <= i; i--) {
			if (!visible [i].ItemActive ()) {
				visible.RemoveAt (i);
			}
		}

		current = initialPoint;
		// Three active bars sit at y = 6, 4.3 and 2.6.
		for (int i = 0; i < visible.Count; i++) {
			visible [i].transform.position = current;
			current.y -= dy;
		}
	}

	private void ActivateItem(CollectibleProgressController cpc, float time, float duration) {
		cpc.ActivateItem(time, duration);
		// Starting an active power-up again only resets its timer and keeps its slot in the
		// column.
		if (!visible.Contains (cpc)) {
			visible.Add (cpc);
		}
	}

	public void ActivateShield(float time = -1) {
		// A negative time means the full upgraded duration. A given time restarts partway, with
		// the bar still measured against the full duration.
		ActivateItem (shield, (time < 0) ? um.GetShieldDurationInSeconds () : time, um.GetShieldDurationInSeconds());
	}

	public void ActivateWings(float time = -1) {
		ActivateItem (wings, (time < 0) ? um.GetWingsDurationInSeconds () : time, um.GetWingsDurationInSeconds());
	}

	public void ActivateSnail(float time = -1) {
		ActivateItem (snail, (time < 0) ? um.GetSnailDurationInSeconds () : time, um.GetSnailDurationInSeconds());
	}

	public void ActivateScore(float time = -1) {
		ActivateItem (scoreX2, (time < 0) ? um.GetScoreDurationInSeconds () : time, um.GetScoreDurationInSeconds());
	}

	public void NewGame() {
		shield.NewGame ();
		wings.NewGame ();
		snail.NewGame ();
		scoreX2.NewGame ();
	}
}
