/*
 * Keeps a trail particle system in the player's colour, emitting at the game's current speed while
 * the player moves and at zero speed otherwise. Start finds the player and the game controller by
 * tag, so both tagged objects must exist at that point. The particles draw on the "player" sorting
 * layer at order 1.
 */
using UnityEngine;

public class TrailController : MonoBehaviour {

	private ParticleSystem ps;
	private PlayerController pc;

	private Controller c;
	
	public void Start () {
		pc = GameObject.FindGameObjectWithTag (Tags.PLAYER).GetComponent<PlayerController> ();
		c = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Controller>();
		ps = GetComponent<ParticleSystem> ();
		ps.GetComponent<Renderer> ().sortingOrder = 1;
		ps.GetComponent<Renderer>().sortingLayerName = "player";

		ps.startColor = PlayerColor.color;

	}
	
	// Update is called once per frame
	public void Update () {
		// The colour is reapplied every frame, so a change to PlayerColor.color shows up without
		// calling UpdateColor.
		ps.startColor = PlayerColor.color;
		if (pc.IsMooving ()) {
			ps.startSpeed = c.GetCurrentSpeed();
		} else {
			ps.startSpeed = 0;
		}
	}

	public void UpdateColor(){
		ps.startColor = PlayerColor.color;
	}

	public void RemoveAllParticles(){
		ps.Clear ();
	}
}
