/*
 * Shows exactly one of five day images, chosen by the character controller's challenge day. Days 0
 * to 3 pick images 1 to 4, and any day of 4 or more picks image 5.
 */
using UnityEngine;

public class DailyChallengeCurrentImageController : MonoBehaviour {

    public GameObject day1;
    public GameObject day2;
    public GameObject day3;
    public GameObject day4;
    public GameObject day5;

    private CharsConroller cc;
    private Controller c;

    public void Awake()
    {
        c = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<Controller>();
        cc = c.GetCharsController();
    }

    public void UpdateChallengeImage()
    {
        day1.SetActive(0 == cc.GetChallengeDay());
        day2.SetActive(1 == cc.GetChallengeDay());
        day3.SetActive(2 == cc.GetChallengeDay());
        day4.SetActive(3 == cc.GetChallengeDay());
        // Using <= means any day beyond 4 still keeps image 5 visible.
        day5.SetActive(4 <= cc.GetChallengeDay());
    }
}
