/*
 * Mirrors the controller's score into a UI text, polling only every few frames and rewriting the
 * text only when the value changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreHUDUpdater : MonoBehaviour
{
    [SerializeField]
    private Text scoreText;
    private int lastScore;
    private bool isBannerVisible;
    private int cframe;

    [SerializeField]
    private int updateEveryXFrames = 7;

    private void Reset()
    {
        scoreText = scoreText != null ? scoreText : GetComponent<Text>();
    }

    private void Start()
    {
        SetScore(0);
    }

    private void Update()
    {
        // Counts frames down: with 7, the score is read once per 7 frames, and 1 or less reads
        // every frame.
        if (0 < --cframe)
        {
            return;
        }
        cframe = updateEveryXFrames;

        var score = Controller.c.GetScore();

        if (lastScore != score)
        {
            SetScore(score);
        }
    }

    private void SetScore(int score)
    {
        scoreText.text = score.ToString();
        lastScore = score;
    }
}
