using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog with a title, shown and hidden under the names its callers use.
/// </summary>
public class GenericDialogGUI : DialogController {

	[SerializeField]
	private Text title;

	public string TitleText {
		set {
			title.text = value;
		}
	}

	public void ShowDialog() {
		Show();
	}

	public void HideDialog() {
		Hide();
	}

	public bool IsDialogVisible() {
		return IsVisible();
	}
}
