/*
 * Ends the game when the player leaves the opaque part of this sprite while inside its vertical
 * band. The sprite is treated as spanning from transform.position upward by twice its scaled y
 * extent, and ±x extent around its centre. Inside that box the player's position maps to a texture
 * pixel, and a nearly transparent pixel counts as a crash. Active wings skip the check.
 */
using UnityEngine;

public class ColorPerPixelDetection : MonoBehaviour {

	private Controller c;
	private GameObject player;
	private Sprite sprite;
	private Texture2D texture;

	private void Awake () {
		c = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Controller> ();
		player = GameObject.FindGameObjectWithTag (Tags.PLAYER);
		sprite = GetComponent<SpriteRenderer> ().sprite;
		texture = sprite.texture;
	}

	private void Update () {
		// dimezije u svetu
		float ex = sprite.bounds.extents.x * transform.localScale.x;
		float ey = sprite.bounds.extents.y * transform.localScale.y;

		if (CheckNoPlayer ()) {
			return;
		}

		if (c.collectibleUIController.wings.ItemActive ()) {
			return;
		}

		Vector2 pp = new Vector2 (player.transform.position.x, player.transform.position.y);

		// Players above or below the band are ignored.
		if (transform.position.y < pp.y && transform.position.y + ey * 2 > pp.y) {
			if (transform.position.x - ex > pp.x || transform.position.x + ex < pp.x) {
				GameOver ();
			} else {
				//deo texture
				float texturePercentX = (pp.x - transform.position.x + ex) / (2 * ex);
				float texturePercentY = (pp.y - transform.position.y) / (2 * ey);

				int texturex = (int)(texturePercentX * texture.width);
				int texturey = (int)(texturePercentY * texture.height);

				// GetPixel needs the texture to be readable.
				if (texture.GetPixel (texturex, texturey).a < 0.05f) { // CRASH
					GameOver();
				}
			}
		}				
	}

	private void GameOver() {
		// The crash is tracked only once, before the controller marks the game as over.
		if (!PlayerController.p.IsGameOver ()) {
			TrackingEngine.te.CrashInLine ();
		}
		c.GameOver ();
	}

	private bool CheckNoPlayer()
	{
		if (null == player) {
			player = GameObject.FindGameObjectWithTag (Tags.PLAYER);
		}
		return null == player;
	}
}
