/*
 * Shows one character on a collectable in a "yes" label and an optional "no" label, and switches
 * which of the two variants is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectableCharactersController : MonoBehaviour {

	public Text fgTextYes;
	public Text fgTextNo;
	public GameObject yes;
	public GameObject no;

	private char c;

	public void SetChar(char c) {
		this.c = c;
		string txt = c.ToString();
		fgTextYes.text = txt;
		// fgTextNo may be unassigned, so it is only written when set.
		if (null != fgTextNo) {
			fgTextNo.text = txt;
		}
	}

	public char GetChar() {
		return c;
	}

	public void SetText(string text) {
		fgTextYes.text = text;
		if (null != fgTextNo) {
			fgTextNo.text = text;
		}
	}

	public CollectableColorPerPixelDetection GetCCPPD() {
		// Expects the distance-detection component on the first child.
		return transform.GetChild (0).GetComponent<CollectableColorPerPixelDetection> ();
	}

	public void SetYesOrNo(bool isYes) {
		yes.SetActive (isYes);
		no.SetActive (!isYes);
	}
}
