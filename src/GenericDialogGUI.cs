using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog with a title. Its active state is its visibility, kept in step with the player's
/// dialog-visible flag.
/// </summary>
public class GenericDialogGUI : MonoBehaviour {

	[SerializeField]
	private Text title;

	public string TitleText {
		get {
			return title.text;
		}
		set {
			title.text = value;
		}
	}

	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			HideDialog();
		}
	}

	public void ShowDialog() {
		gameObject.SetActive(true);
		PlayerController.p.IsDialogVisible = true;
	}

	public void HideDialog() {
		gameObject.SetActive(false);
		PlayerController.p.IsDialogVisible = false;
	}

	public bool IsDialogVisible() {
		return gameObject.activeSelf;
	}
}
