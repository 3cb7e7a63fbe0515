using UnityEngine;

public class LinesControl : MonoBehaviour {
	public float Speed;
	public ParticleSystem VerticalLines;

	private Controller c;
	private float factor = 10f;

	// Use this for initialization
	void Start () {
		// Controller must be on this same object.
		c = GetComponent<Controller>();
	}
	
	// Update is called once per frame
	void Update () {
		Speed = c.GetCurrentSpeed () * factor;
		// Advances the particles by Speed/1000 seconds each frame without restarting them; with
		// speed 2, factor 10 gives 0.02.
		VerticalLines.Simulate(Speed/1000f,true,false);
	}
}
