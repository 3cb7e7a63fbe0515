using UnityEngine;

/// <summary>
/// Draws the pause menu while it is on, and switches it off once it has slid out.
/// </summary>
public class MainGUI : MonoBehaviour {

	[SerializeField]
	private PauseMenuGui pauseMenuGui;

	public void ShowPauseGUI() {
		pauseMenuGui.enabled = true;
		pauseMenuGui.ShowAnim();
	}

	public void HidePauseGUI() {
		pauseMenuGui.HideAnim();
	}

	public void OnGUI() {
		if (pauseMenuGui.enabled) {
			pauseMenuGui.DrawGUI();
			if (pauseMenuGui.MustDeactivate()) {
				pauseMenuGui.enabled = false;
			}
		}
	}
}
