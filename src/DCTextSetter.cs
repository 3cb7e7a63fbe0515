/*
 * Fills the daily-challenge panel's labels from the localized Texts strings once, in Awake. Two of
 * the labels get a trailing colon.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCTextSetter : MonoBehaviour {

    public Text dailyChallengeTitle;
    public Text nextChallengeCollectLetters;
    public Text nextChallengeTimeLeft;
    public Text nextChallengeIn;
    public Text nextChallengeComeBack;

    public void Awake()
    {
        dailyChallengeTitle.text = Texts.DailyChallenge;
        nextChallengeCollectLetters.text = Texts.CollectLetters;
        nextChallengeTimeLeft.text = Texts.TimeLeft + ":";
        nextChallengeIn.text = Texts.NextChallengeIn;
        nextChallengeComeBack.text = Texts.ComeBackAndWin + ":";
    }
}
