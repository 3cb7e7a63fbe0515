/*
 * Mirrors the controller's score factor into a UI text, checking every frame but rewriting the
 * text only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreMultiplierHUDUpdater : MonoBehaviour
{
    [SerializeField]
    private Text scoreMultiplierText;
    private int lastSM;
    private bool isBannerVisible;

    private void Reset()
    {
        scoreMultiplierText = scoreMultiplierText != null ? scoreMultiplierText : GetComponent<Text>();
    }

    private void Start()
    {
        // Writes 0 at start and records it as the last value, so the label is set before any
        // change arrives.
        SetScoreMultiplier(0);
    }

    private void Update()
    {
        var scoreMultiplier = Controller.c.GetScoreFactor();

        if (lastSM != scoreMultiplier)
        {
            SetScoreMultiplier(scoreMultiplier);
        }
    }

    private void SetScoreMultiplier(int sm)
    {
        scoreMultiplierText.text = sm.ToString();
        lastSM = sm;
    }
}
