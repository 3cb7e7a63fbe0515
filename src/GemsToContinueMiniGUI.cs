using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the gem price of the next continue.
/// </summary>
public class GemsToContinueMiniGUI : MonoBehaviour {

	[SerializeField]
	private Text gemsText;

	public void Recalc() {
		gemsText.text = Controller.c.GetGemsForContinue().ToString();
	}
}
