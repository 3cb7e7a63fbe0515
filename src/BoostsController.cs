/*
 * Fills the store's boosts panel from the UpgradesManager that sits on the same object as the
 * collectible UI controller. UpdateBoostsPanel reads each power-up's current duration and level.
 * It passes them, with a display name from Texts, to SetBoost, which writes three Text fields per
 * boost.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's boosts panel: each power-up's name and its duration at the current upgrade level.
/// </summary>
public class BoostsController : MonoBehaviour {

	/// <summary>
	/// The last index of UpgradesManager's duration tables.
	/// </summary>
	private const int MAX_LEVEL = 6;

	[SerializeField]
	private Text shieldName;
	[SerializeField]
	private Text shieldDuration;
	[SerializeField]
	private Text shieldMax;
	[SerializeField]
	private Text wingsName;
	[SerializeField]
	private Text wingsDuration;
	[SerializeField]
	private Text wingsMax;
	[SerializeField]
	private Text snailName;
	[SerializeField]
	private Text snailDuration;
	[SerializeField]
	private Text snailMax;
	[SerializeField]
	private Text scoreName;
	[SerializeField]
	private Text scoreDuration;
	[SerializeField]
	private Text scoreMax;

	public void UpdateBoostsPanel() {
		// The manager is looked up on every refresh, so the panel shows the levels as they stand
		// when UpdateBoostsPanel is called.
		UpgradesManager um = Controller.c.collectibleUIController.GetComponent<UpgradesManager>();
		SetBoost(shieldName, shieldDuration, shieldMax, Texts.BoostNameShield, um.GetShieldDurationInSeconds(), um.ShieldLevel);
		SetBoost(wingsName, wingsDuration, wingsMax, Texts.BoostNameWings, um.GetWingsDurationInSeconds(), um.WingsLevel);
		SetBoost(snailName, snailDuration, snailMax, Texts.BoostNameSnail, um.GetSnailDurationInSeconds(), um.SnailLevel);
		SetBoost(scoreName, scoreDuration, scoreMax, Texts.BoostNameScore, um.GetScoreDurationInSeconds(), um.ScoreLevel);
	}

	private void SetBoost(Text nameText, Text durationText, Text maxText, string name, int duration, int level) {
		nameText.text = name;
		// For example, a duration of 12 shows as "12s".
		durationText.text = duration + "s";
		// A level of 6 or more shows the max label. Level 5 clears it to an empty string, so a
		// reused panel never keeps a stale label.
		maxText.text = MAX_LEVEL <= level ? Texts.BoostBuyMax : string.Empty;
	}
}
