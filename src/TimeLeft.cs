/*
 * Each frame shows the time left until local midnight as HH:MM:SS in the Text on the same object.
 * For example, at 21:15:30 it shows 02:44:30.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class TimeLeft : MonoBehaviour {
	private Text text;

	public void Awake (){
		text=GetComponent<Text> ();
	}

	private void Update () {
		DateTime now=DateTime.Now;
		DateTime tomorrow=now.AddDays(1).Date;
		TimeSpan ts=tomorrow-now;
		StringBuilder sb = new StringBuilder();
		int hours=ts.Hours;
		// Pads single digits with a zero. Hours stay below 24 because the span is always under a
		// day.
		if (10 > hours)
			sb.Append('0');
		sb.Append(hours);
		sb.Append(':');
		int minutes=ts.Minutes;
		if (10 > minutes)
			sb.Append('0');
		sb.Append(minutes);
		sb.Append(':');
		int seconds=ts.Seconds;
		if (10 > seconds)
			sb.Append('0');
		sb.Append(seconds);
		text.text = sb.ToString ();
	}
}
