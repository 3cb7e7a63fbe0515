/*
 * Decides from the distance travelled when to spawn coins and what gold-to-other mix to use.
 * GenerateCoin returns weights or null, and NewGame resets the spacing.
 */
using UnityEngine;

public class CoinsController{

	private Controller c;
	private float lastCoinsDistance = 0f;
	/// <summary>
	/// Paired with afterDist: below each atDist value the matching afterDist is the minimum gap
	/// between coins.
	/// </summary>
	private float[] atDist = {15f, 80f, 140f, 200f, 300f, 450f};
	private float[] afterDist = {1f, 40f, 35f, 29f, 22f, 18f};

	public CoinsController(Controller c) {
		this.c = c;
	}

	public void NewGame() {
		lastCoinsDistance = 0f;
	}

	public float[] GenerateCoin(float distance)
	{
		int di = 0;
		// Past 450 the last gap (18) applies. Otherwise the first larger threshold wins, so
		// distance 100 picks 140 and a gap of 35.
		if (atDist [atDist.Length - 1] < distance) {
			di = afterDist.Length - 1;
		} else {
			for (int i = 0; i < atDist.Length; i++) {
				if (distance < atDist[i]) {
					di = i;
					break;
				}	
			}
		}

		if (afterDist [di] < distance - lastCoinsDistance) {
			lastCoinsDistance = distance;	
			return GetCoinForDistance (distance);
		}
		return null;
	}

	private float[] GetCoinForDistance(float distance) {
		// gold, other (red, blue)
		float[] coins = { 1, 0 };
		float start = 75f;
		float end = 250f;
		float end2 = 1000f;

		// Gold fades linearly, so at 162.5 the result is {0.5, 1}. Between 250 and 1000 the other
		// weight is 1 - (d-200)/800, which gives 0.5 at 600. Beyond 1000 the result is {0, 0}.
		// Exactly 75, 250 or 1000 match no branch and keep {1, 0}.
		if (distance > start && distance < end) {
			coins[0] = 1 - (distance - start)/(end - start);
			coins[1] = 1;
		} else if (distance > end && distance < end2) {
			coins[0] = 0;
			coins[1] = 1 - (distance + 50 - end)/(end2 - end + 50);
		} else if (distance > end2) {
			coins[0] = 0;
		}

		return coins;
	}
}
