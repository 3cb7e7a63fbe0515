/*
 * Runs a daily word challenge: during runs the player collects the letters of the day's word one
 * at a time, and the progress and a streak counter are stored in SecurePlayerPrefs. The
 * constructor loads the saved dates and progress, then clears the progress or the streak depending
 * on how many calendar days have passed. GenerateChar spaces the letter spawns along the run
 * distance. CharCollected advances the progress and reports a finished word to the Controller.
 * SaveAll writes the state back.
 */
#pragma warning disable 0414, 0219

using UnityEngine;
using System;
using System.Linq;
public class CharsConroller
{
	private const string CHALLENGE_STARTED_TIME = "CHALLENGE_STARTED_TIME";
	private const string CHALLENGE_ENDED_TIME = "CHALLENGE_ENDED_TIME";
	private const string CHALLENGE_NEXT_CHAR= "CHALLENGE_NEXT_CHAR";
	private const string CHALLENGE_DAY= "CHALLENGE_DAY";
	public DateTime challengeStartedTime;
	public DateTime challengeEndedTime;
	public int challengeDay;
	public int nextChar;

	private float lastCharPos;
	private int charsCreated;

	private Controller c;

	private char[] lastChars;
	private int lastDay=-1;

	public CharsConroller (Controller c)
	{
		this.c = c;

		string s = SecurePlayerPrefs.GetString (CHALLENGE_STARTED_TIME);
		// Nothing saved yet: both dates go 100 days back, so the reset checks below treat the
		// state as stale and IsDailyChallengeCompletedForToday returns false.
		if (s.Trim ().Length == 0) {
			challengeStartedTime = DateTime.Now.AddDays (-100);
			challengeEndedTime = DateTime.Now.AddDays (-100);
		} else {
			// Dates are stored as ToBinary text and cut to the date, so the differences below
			// count whole calendar days.
			challengeStartedTime = DateTime.FromBinary (Convert.ToInt64 (s)).Date;
			s = SecurePlayerPrefs.GetString (CHALLENGE_ENDED_TIME);
			challengeEndedTime = DateTime.FromBinary (Convert.ToInt64 (s)).Date;;
		}
		nextChar = SecurePlayerPrefs.GetInt (CHALLENGE_NEXT_CHAR, 0);
		challengeDay= SecurePlayerPrefs.GetInt (CHALLENGE_DAY, 0);
		
		DateTime now = DateTime.Now.Date;
		TimeSpan ts = now - challengeStartedTime;
		// A word started today keeps its progress. Otherwise, ended yesterday (Days 1) clears the
		// progress but keeps the streak; ended two or more days ago also resets the streak to 0.
		if (0 != ts.Days) {
			ts=now-challengeEndedTime;
			if (1 <= ts.Days) {
				nextChar = 0;
				if (1 < ts.Days) {
					challengeDay = 0;
				}
			}
		}

	}

	public void Reset(){
		challengeStartedTime = DateTime.Now.AddDays (-100);
		challengeEndedTime = DateTime.Now.AddDays (-100);
		nextChar = 0;
		challengeDay = 0;

	}

	public void SaveAll(){
		SecurePlayerPrefs.SetString (CHALLENGE_STARTED_TIME, challengeStartedTime.ToBinary ().ToString());
		SecurePlayerPrefs.SetInt (CHALLENGE_NEXT_CHAR, nextChar);
		SecurePlayerPrefs.SetString (CHALLENGE_ENDED_TIME, challengeEndedTime.ToBinary().ToString());
		SecurePlayerPrefs.SetInt (CHALLENGE_DAY, challengeDay);
	}

	public void NewGame(){
		lastCharPos = 0;
		charsCreated = 0;
	}

	public void CharCollected(){
		// The first letter stamps today as the start date, so later loads and GetNextChar know
		// this progress belongs to today.
		if (nextChar == 0) {
			challengeStartedTime = DateTime.Now.Date;
		}
		nextChar++;
		if (NextWord ().Length == nextChar) {
			//word completed

			challengeEndedTime = DateTime.Now.Date;
			// The streak is capped at 5, so a streak of 5 stays 5.
			challengeDay=Math.Min(5,challengeDay+1);

			c.DailyChallengeCompleted ();
		}
	}

	public bool GenerateChar(float distance){
		if (IsDailyChallengeCompletedForToday())
			//no char for today
			return false;
		
		// The gap grows with each letter made this run: 20 after NewGame, then 40, then 60, so
		// letters appear at distances 20, 60 and 120.
		if (distance -lastCharPos>=DistanceForNextPos(nextChar)) {
			lastCharPos = distance;
			charsCreated++;
			return true;
		}
		return false;
	}

	private float DistanceForNextPos(int nextPos){
		return 20 + charsCreated * 20;
	}
	public char[] NextWord(){

		int dayOfYear = DateTime.Now.DayOfYear;
		// lastDay starts at -1, so the first call loads the word, and it is reloaded only when the
		// day of year changes.
		if (lastDay != dayOfYear) {
			lastDay=dayOfYear;
			lastChars = Texts.GetWordForDayOfYear (lastDay).Trim ().ToCharArray ();
		}
		return lastChars;
	}


	public char GetNextChar(){

		DateTime now = DateTime.Now.Date;
		TimeSpan ts = now - challengeStartedTime;
		// Progress from an earlier start day is dropped before indexing into today's word.
		if (0 < ts.Days) {
			nextChar = 0;
		}
		return NextWord () [nextChar];
	}

	public bool IsDailyChallengeCompletedForToday(){
		DateTime now = DateTime.Now.Date;
		TimeSpan ts = now - challengeEndedTime;
		// True only when the end date is today's date. After Reset it lies 100 days back.
		return 0 == ts.Days;
	}
	
	public int GetChallengeDay(){
		return challengeDay;
	}

	public int GetCharProgress(){
		return nextChar;
	}
}
