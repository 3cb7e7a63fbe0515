/*
 * Lights up the five daily-challenge day tiles from the character controller's challenge day and
 * today's completion flag. It also toggles the in-progress and completed panels. The controller is
 * looked up by tag in Awake, so UpdateTodayChallenge must run after Awake.
 */
using UnityEngine;

public class DCCurrentController : MonoBehaviour {

    public DCTodayController day1;
    public DCTodayController day2;
    public DCTodayController day3;
    public DCTodayController day4;
    public DCTodayController day5;

    private CharsConroller cc;
    private Controller c;

    public GameObject challengeInProgress;
    public GameObject challengeCompleted;
    
    public void Awake()
    {
        c = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<Controller>();
        cc = c.GetCharsController();
    }

    public void UpdateTodayChallenge()
    {
        // Once today is completed, the challenge day already counts today. Tile N is "today" when
        // the day equals N, and it is checked when the day is at least N. For example, day 2
        // highlights tile 2 and checks tiles 1 and 2.
        if (cc.IsDailyChallengeCompletedForToday())
        {
            day1.SetToday(1 == cc.GetChallengeDay(), 1 <= cc.GetChallengeDay());
            day2.SetToday(2 == cc.GetChallengeDay(), 2 <= cc.GetChallengeDay());
            day3.SetToday(3 == cc.GetChallengeDay(), 3 <= cc.GetChallengeDay());
            day4.SetToday(4 == cc.GetChallengeDay(), 4 <= cc.GetChallengeDay());
            day5.SetToday(5 <= cc.GetChallengeDay(), 5 <= cc.GetChallengeDay());
        } else
        {
            day1.SetToday(0 == cc.GetChallengeDay(), 0 < cc.GetChallengeDay());
            day2.SetToday(1 == cc.GetChallengeDay(), 1 < cc.GetChallengeDay());
            day3.SetToday(2 == cc.GetChallengeDay(), 2 < cc.GetChallengeDay());
            day4.SetToday(3 == cc.GetChallengeDay(), 3 < cc.GetChallengeDay());
            // Tile 5 stands for every day from the fifth on, and in this branch it never shows a
            // check.
            day5.SetToday(4 <= cc.GetChallengeDay(), false);
        }
        challengeInProgress.SetActive(!cc.IsDailyChallengeCompletedForToday());
        challengeCompleted.SetActive(cc.IsDailyChallengeCompletedForToday());
    }
}
