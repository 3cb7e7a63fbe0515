/*
 * Spaces power-up drops: the first comes once distance passes 30, then one at least every 60
 * further. Each pick differs from the one before.
 */
using UnityEngine;

public class CollectibleGenerator {

	private const float FIRST_DISTANCE = 30;
	private const float MIN_DISTANCE = 60;
	private float lastPos = 0;
	private string[] collectibles = { Tags.SHIELD, Tags.WINGS, Tags.SNAIL, Tags.SCORE_X2 };

	private int lastChosen = -1;

	public void NewGame() {
		lastPos = 0;
		lastChosen = -1;
	}

	public string GenerateCollectible(float distance) {
		if ((lastPos == 0 && FIRST_DISTANCE < distance - lastPos) || MIN_DISTANCE < distance - lastPos) {
			lastPos = distance;
			int index = -1;
			// Retries until the index differs from the last one. With four entries this ends
			// quickly.
			do {
				index = Random.Range (0, collectibles.Length);
			} while (lastChosen == index);
			lastChosen = index;
			return collectibles [index];
		}
		return null;
	}
}
