/*
 * Shakes this transform for 0.3 s by offsetting x with a sine and y with a cosine of amplitude
 * 0.15, then restores the starting local position. ShakeTheCamera starts the coroutine.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class CameraShaker : MonoBehaviour {

	public void ShakeTheCamera () {
		StartCoroutine (Shake ());
	}

	IEnumerator Shake() {
		Vector3 originalPos = transform.localPosition;

		float shakeDuration = 0.3f;
		// The two periods differ, so x and y drift out of phase. In 0.3 s x completes about 4.3
		// cycles and y about 3.75.
		float periodX = 0.07f;
		float periodY = 0.08f;

		float elapsed = 0.0f;
		float intensity = 0.15f;

		Vector3 newPos = transform.localPosition;
		while (elapsed < shakeDuration) {
			elapsed += Time.deltaTime;
			float dx = intensity * Mathf.Sin (2 * Mathf.PI * elapsed / periodX);
			float dy = intensity * Mathf.Cos (2 * Mathf.PI * elapsed / periodY);
			newPos.x = originalPos.x + dx;
			newPos.y = originalPos.y + dy;
			transform.position = newPos;
			yield return null;
		}

		transform.localPosition = originalPos;
	}
}
