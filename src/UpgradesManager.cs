/*
 * Stores the shield, wings, snail and score upgrade levels. They are loaded in Awake and saved
 * through SecurePlayerPrefs as one JSON string. Each setter saves at once. Each level indexes a
 * seven-entry duration table, so the valid levels are 0 to 6.
 */
using SimpleJSON;
using System.Text;
using UnityEngine;

public class UpgradesManager : MonoBehaviour {

	private const string UPGRADES = "UPGRADES";
	private const string SHIELD = "SH";
	private const string WINGS = "W";
	private const string SNAIL = "SN";
	private const string SCORE = "SC";

	private int shieldLevel = 0;
	private int wingsLevel = 0;
	private int snailLevel = 0;
	private int scoreLevel = 0;

	/// <summary>
	/// Seconds per level. For example, shield level 3 gives 13 s.
	/// </summary>
	private int[] shieldDurations = { 6, 8, 10, 13, 16, 18, 22 };
	private int[] wingsDurations = { 5, 7, 9, 12, 15, 17, 21 };
	private int[] snailDurations = { 6, 8, 11, 14, 17, 20, 24 };
	private int[] scoreDurations = { 6, 8, 11, 14, 17, 20, 24 };

	public int ShieldLevel { 
		get {return shieldLevel;}
		set {
			shieldLevel = value;
			Save ();
		} 
	}

	public int WingsLevel { 
		get {return wingsLevel;}
		set {
			wingsLevel = value;
			Save ();
		} 
	}

	public int SnailLevel { 
		get {return snailLevel;}
		set {
			snailLevel = value;
			Save ();
		} 
	}

	public int ScoreLevel { 
		get {return scoreLevel;}
		set {
			scoreLevel = value;
			Save ();
		} 
	}

	public int GetShieldDurationInSeconds() {
		// A level outside 0 to 6 throws IndexOutOfRangeException here and in the other getters.
		return shieldDurations [shieldLevel];
	}

	public int GetWingsDurationInSeconds() {
		return wingsDurations [wingsLevel];
	}

	public int GetSnailDurationInSeconds() {
		return snailDurations [snailLevel];
	}

	public int GetScoreDurationInSeconds() {
		return scoreDurations [scoreLevel];
	}

	public void Awake () {
		Load ();
	}

	private void Load()
	{
		string ser = SecurePlayerPrefs.GetString (UPGRADES);
		// An empty stored string leaves every level at 0.
		if (0 < ser.Length) {
			FromJson (ser);
		}
	}

	private void FromJson(string json)
	{
		JSONNode d = JSON.Parse (json);
		// The levels are stored as strings, and AsInt converts them back to numbers.
		shieldLevel = d[SHIELD].AsInt;
		wingsLevel = d[WINGS].AsInt;
		snailLevel = d[SNAIL].AsInt;
		scoreLevel = d[SCORE].AsInt;
	}

	private void Save()
	{
		SecurePlayerPrefs.SetString(UPGRADES, ToJson ());
	}

	private string ToJson()
	{
		// Builds, for example, {"SH":"2","W":"0","SN":"1","SC":"0",} with the values quoted as
		// strings.
		StringBuilder s = new StringBuilder();
		s.Append("{");
		s.Append("\"").Append(SHIELD).Append("\":\"").Append(shieldLevel.ToString()).Append("\",");
		s.Append("\"").Append(WINGS).Append("\":\"").Append(wingsLevel.ToString()).Append("\",");
		s.Append("\"").Append(SNAIL).Append("\":\"").Append(snailLevel.ToString()).Append("\",");
		s.Append("\"").Append(SCORE).Append("\":\"").Append(scoreLevel.ToString()).Append("\",");
		s.Append("}");

		return s.ToString ();
	}
}
