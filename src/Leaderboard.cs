using UnityEngine;

/// <summary>
/// Signs in to the social platform, reports a new best once and shows the leaderboard. The
/// caller keeps repeat taps out.
/// </summary>
public class Leaderboard : MonoBehaviour {

	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public void ShowTheLeaderboard() {
		if (Social.localUser.authenticated) {
			ReportHighscoreAndShow ();
		} else {
			Social.localUser.Authenticate (success => {
				if (success) {
					ReportHighscoreAndShow ();
				}
			});
		}
	}

	/// <summary>
	/// HighscoreGP holds the best already reported, so each best is reported once. The board shows
	/// after the report's answer, whatever it is.
	/// </summary>
	private void ReportHighscoreAndShow() {
		GameStats gameStats = Controller.c.GetGameStats ();
		if (gameStats.Highscore > gameStats.HighscoreGP) {
			int highscore = gameStats.Highscore;
			Social.ReportScore (highscore, LEADERBOARD_ID, success => {
				if (success) {
					gameStats.HighscoreGP = highscore;
					gameStats.SaveAll ();
				}
				Social.ShowLeaderboardUI ();
			});
		} else {
			Social.ShowLeaderboardUI ();
		}
	}
}
