using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game over screen: score, highscore and level progress. It also decides on the game over
/// interstitial.
/// </summary>
public class GameOverGUI : MonoBehaviour {

	[SerializeField]
	private Text scoreText;
	[SerializeField]
	private Text highscoreText;
	[SerializeField]
	private Text levelText;

	/// <summary>
	/// Field initialisers, not Awake: the remote file may set these before this inactive view ever
	/// wakes.
	/// </summary>
	private float gameOverAdsProb = 1.0f;
	private float gameOverAdsAfter = 3.0f;
	private int gameOvers;

	public void SetGameOverAdsProps(float prob, float after) {
		gameOverAdsProb = prob;
		gameOverAdsAfter = after;
	}

	/// <summary>
	/// Called each time the game over view opens.
	/// </summary>
	public void Reset() {
		Controller c = Controller.c;
		GameStats gameStats = c.GetGameStats();

		int score = c.GetScore();
		if (score > gameStats.Highscore) {
			gameStats.Highscore = score;
		}
		scoreText.text = Texts.Score + ": " + score;
		highscoreText.text = Texts.Highscore + ": " + gameStats.Highscore;

		// The progress only grows: the best of the stored one and this run's.
		float progress = Mathf.Max(gameStats.CurrentProgress, c.GetCurrentProgress());
		if (1.0f <= progress && gameStats.Level + 1 < c.GetNewTileController().MaxTiles()) {
			gameStats.Level++;
			gameStats.CurrentProgress = 0;
			c.analytics.LogNewLevel(gameStats.Level);
			levelText.text = Texts.LevelUnlocked;
		} else {
			gameStats.CurrentProgress = progress;
			levelText.text = Texts.NextLevel + ": " + Mathf.RoundToInt(Mathf.Min(1.0f, progress) * 100) + "%";
		}
		gameStats.SaveAll();

		gameOvers++;
		if (c.MustShowAds() && gameOvers > gameOverAdsAfter && Random.value < gameOverAdsProb) {
			AdsController.ac.ShowAd();
		}
	}

	public void Replay() {
		Controller.c.StartNewGame();
	}
}
