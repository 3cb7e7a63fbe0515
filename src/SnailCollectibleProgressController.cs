/*
 * Gives the snail's speed factor: it eases from 1 to 0.5 over the first second, holds 0.5, then
 * eases back to 1 over the last second. Half a second in, it returns 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnailCollectibleProgressController : CollectibleProgressController
{
	private const float TRANSITION_TIME = 1;
	private const float FACTOR = 0.5f;

	public float GetSpeedFactor() {
		if (duration - TimeLeft < TRANSITION_TIME) {
			return Mathf.Lerp (FACTOR, 1, (TRANSITION_TIME - (duration - TimeLeft)) / TRANSITION_TIME);
		}
		if (TimeLeft < TRANSITION_TIME) {
			return Mathf.Lerp (1, FACTOR, TimeLeft / TRANSITION_TIME);
		}
		return FACTOR;
	}
}
