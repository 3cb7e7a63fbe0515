/*
 * Fades this sprite's color slowly through a fixed palette while the game is running, and holds it
 * once the game is over. The current color lives in static c, so every instance and later scenes
 * share it until ResetColor runs.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {

	private PlayerController pc;

	private static Color lightOrange = new Color (0.99f, 0.64f, 0.3f);
	private static Color lightBlue = new Color (0, 0.8f, 1);
	private static Color gameOverBgColor = new Color (0, 0.57f, 0.74f);
	private static Color lightGreen = new Color (0.82f, 0.93f, 0.35f);
	private static Color lightMagenta = new Color (1f, 0.35f, 0.81f);

	/// <summary>
	/// Static initializers run in declaration order, so these must stay below the palette colors
	/// they copy, or they would copy all-zero colors.
	/// </summary>
	public static Color DEFAULT_COLOR = lightBlue;
	public static Color GAME_OVER_BG_COLOR = lightBlue;
	public static Color c = DEFAULT_COLOR;

	private float changeColorInSeconds = 15;
	private int targetColorIndex = 1;
	private static Color[] colors = {lightBlue, lightMagenta,  lightOrange, lightGreen};
	private static Color GAME_OVER_COLOR = new Color (0.8f, 0.3f, 0.3f);

	private void NextColor() {
		targetColorIndex++;
		if (targetColorIndex >= colors.Length) {
			targetColorIndex = 0;
		}
	}

	public void ResetColor() {
		// Index 0 is the default color itself, so the next target after a reset is magenta.
		targetColorIndex = 1;
		c = DEFAULT_COLOR;
		GetComponent<SpriteRenderer> ().color = c;
	}

	public void Awake () {
		pc = GameObject.FindGameObjectWithTag (Tags.PLAYER).GetComponent<PlayerController> ();
		GetComponent<SpriteRenderer> ().color = c;
	}
	
	// Update is called once per frame
	void Update () {
		if (pc.IsGameOver ()) {
			
		} else {
			// Each frame closes a deltaTime/15 share of the remaining gap, about 0.11% at 60 fps,
			// so the color approaches the target ever more slowly.
			c = Color.Lerp(c, colors[targetColorIndex], Time.deltaTime / changeColorInSeconds);
			float tolerance = 0.1f;
			// The exponential approach never reaches the target exactly, so it moves on once every
			// channel is within 0.1.
			if (Mathf.Abs (c.r - colors [targetColorIndex].r) < tolerance && Mathf.Abs (c.g - colors [targetColorIndex].g) < tolerance && Mathf.Abs (c.b - colors [targetColorIndex].b) < tolerance) {
				NextColor ();
			}
		}
		GetComponent<SpriteRenderer> ().color = c;
	}
}
