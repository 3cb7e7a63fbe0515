/*
 * Decides whether to spawn a gem each time the travelled distance crosses a checkpoint. Each of
 * the first nine checkpoints gets one roll at 0.15 × probFactor, which is 0.225 in the free
 * version and 0.45 otherwise. From 420 on there are extra checkpoints every 250, rolled at 0.04 ×
 * probFactor. lastPosition keeps the previous distance so that crossings are detected between
 * calls.
 */
using UnityEngine;


public class GemsController{

	private float lastGemDistance;
	private float lastPosition;
	private Controller c;

	private float[] dist = { 25f, 50f, 75f, 100f, 135f, 170f, 205f, 255f, 310f, 420f };
	private float[] prob = { 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f };
	private float nextProb = 0.04f;
	private float nextDist = 250f;
	private float factor = 1;
	private float probFactor = 1;

	public GemsController(Controller c) {
		this.c = c;
		lastGemDistance = 0f;
		probFactor = 1.5f;

		if (!this.c.IsFreeVersion()) {
			probFactor *= 2f;
		}
	}

	public void NewGame() {
		lastGemDistance = 0f;
		lastPosition = 0f;
		factor = 1;
	}

	public bool GenerateGem(float distance)
	{
		// Below the first checkpoint only the position is recorded.
		if (distance < dist [0]) {
			lastPosition = distance;
			return false;
		}

		if (distance >= dist [dist.Length - 1]) {
			// This is the first call at or past 420, which makes the last regular roll.
			if (lastPosition < dist[dist.Length - 1]) {
				lastPosition = distance;
				return CreateGemWithProb (prob [dist.Length - 1], distance);
			}
			// factor counts the extra checkpoints reached, so they fall at 670, then 920, and so
			// on.
			if (distance > dist [dist.Length - 1] + factor * nextDist && lastPosition < dist [dist.Length - 1] + factor * nextDist) {
				factor++;
				lastPosition = distance;
				return CreateGemWithProb (nextProb, distance);
			}
			lastPosition = distance;
			return false;
		}

		// Excludes the last entry, which is handled above. If one call crosses several
		// checkpoints, only the first one rolls.
		for (int i = 0; i < dist.Length - 1; i++) {
			if (distance > dist[i] && lastPosition < dist [i]) {
				lastPosition = distance;
				return CreateGemWithProb (prob [i], distance);
			}
		}
		lastPosition = distance;
		return false;
	}

	private bool CreateGemWithProb(float prob, float dist) {
		bool hasGem = UnityEngine.Random.value < (prob * probFactor);
		if (hasGem) {
			lastGemDistance = dist;
		}
		return hasGem;
	}
}
