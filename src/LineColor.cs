/*
 * Tints the sprite with the shared static colour when the object wakes.
 */
using UnityEngine;

public class LineColor : MonoBehaviour {

	public static Color color = new Color(1f, 1f, 1f);

	void Awake () {
		GetComponent<SpriteRenderer> ().color = color;
	}

}
