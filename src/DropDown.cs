/*
 * Drops a banner down from the top, one at a time, for queued progress events: collected daily
 * letters, a completed daily challenge, a won challenge, and completed missions or mission sets.
 * Public methods only enqueue. Update starts the next item when the state is Waiting. Each Show
 * method then runs Move, which slides the banner in, holds it, slides it out, pauses, and finally
 * returns to Waiting and clears the banner contents.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropDown : MonoBehaviour {

    /// <summary>
    /// Static handle set in Awake, so that other code can enqueue events.
    /// </summary>
    public static DropDown dd;
    private CharsConroller cc;
    private CollectableCharactersController[] chars;

    [SerializeField]
    private GameObject challengeWon;

    public GameObject completed;
    public GameObject[] daysCompleted;

    public GameObject missionCompleted;
    public GameObject missionSetCompleted;

    public Text dcCompletedText;

    public Text dcDay1NumText;
    public Text dcDay2NumText;
    public Text dcDay3NumText;
    public Text dcDay4NumText;
    public Text dcDay5NumText;

    public Text missionCompletedText;
    public Text missionSetCompletedText;

    public Text missionSetGemCountText;

    private enum ProgressState
    {
        InProgress,
        Waiting
    }

    private float TIME_IN_BETWEEN = 0.5f;

    private ProgressState state = ProgressState.Waiting;
    /// <summary>
    /// Horizontal spacing between letter tiles in local units.
    /// </summary>
    private float dx = 0.8f;

    private Queue<ProgressItem> queue = new Queue<ProgressItem>();

    private void Awake()
    {
        dd = this;
    }

    // Use this for initialization
    void Start () {
        cc = Controller.c.GetCharsController();

        dcCompletedText.text = Texts.DCComplete;
        // Reward labels for the daily-challenge days are fixed strings here.
        dcDay1NumText.text = "100";
        dcDay2NumText.text = "300";
        dcDay3NumText.text = "600";
        dcDay4NumText.text = "1000";
        dcDay5NumText.text = "12";
        // Hides every banner panel at start, so nothing shows until an item is dequeued.
        ClearOldProgressItem();
    }

    // Update is called once per frame
    void Update () {
        // The InProgress state blocks further dequeues until ResetState runs, so only one banner
        // is shown at a time.
        if (state == ProgressState.Waiting && 0 < queue.Count)
        {
            state = ProgressState.InProgress;
            ProgressItem pi = queue.Dequeue();

            switch (pi.Type)
            {
                case ProgressItem.ProgressItemType.DC_LETTER_COLLECTED:
                    ShowLetterCollected();
                    break;
                case ProgressItem.ProgressItemType.DC_COMPLETED:
                    ShowDailyChallengeCompleted();
                    break;
                case ProgressItem.ProgressItemType.CHALLENGE_WON:
                    ShowChallengeWonMessage();
                    break;
                case ProgressItem.ProgressItemType.MISSION_COMPLETED:
                    ShowMissionCompleted(pi);
                    break;
                case ProgressItem.ProgressItemType.MISSION_SET_COMPLETED:
                    ShowMissionSetCompleted(pi);
                    break;
            }
        }
    }

    private void ShowChallengeWonMessage()
    {
        challengeWon.SetActive(true);
        StartCoroutine(Move());
    }

    private void ClearOldProgressItem()
    {
        // Letter tiles go back to the object cache and the array is nulled, so the next letter
        // event builds fresh tiles for the current word.
        if (chars != null)
        {

            for (int n = 0; n < chars.Length; n++)
            {
                Controller.c.GetCache().PutObject(chars[n].gameObject);
            }
            chars = null;
        }
        completed.SetActive(false);

        challengeWon.SetActive(false);
        completed.SetActive(false);
        missionCompleted.SetActive(false);
        missionSetCompleted.SetActive(false);
    }

    private void ShowLetterCollected()
    {
        char[] word = cc.NextWord();
        if (chars == null)
        {
            MonoBehaviour.print("next word: " + new string(word));
            chars = new CollectableCharactersController[word.Length];
            // Centers the tiles on the banner. With 5 letters and dx 0.8, the first x is -2 + 0.4
            // = -1.6, giving -1.6, -0.8, 0, 0.8 and 1.6.
            float xloc = -(word.Length * dx) / 2f + dx / 2f;
            for (int n = 0; n < chars.Length; n++)
            {
                chars[n] = Controller.c.GetCache().GetObject(Tags.PROG_CHAR).GetComponent<CollectableCharactersController>();
                chars[n].SetChar(word[n]);
                chars[n].transform.parent = transform;
                chars[n].transform.localPosition = new Vector3(xloc, 0, 0);
                xloc += dx;
            }
        }
               
        for (int n = 0; n < chars.Length; n++)
        {
            // Tiles before the current character progress are marked as collected.
            chars[n].SetYesOrNo(n < cc.GetCharProgress());
        }

        StartCoroutine(Move());
    }

    private void ShowDailyChallengeCompleted()
    {
        completed.SetActive(true);
        for (int n = 0; n < daysCompleted.Length; n++)
        {
            // challengeDay is 1-based here, so day 3 shows daysCompleted[2] alone.
            daysCompleted[n].SetActive(n == cc.challengeDay - 1);
        }

        StartCoroutine(Move());
    }

    public void ShowDCProgress()
    {
        // The letter banner is queued before the completion banner, so the completion banner plays
        // second.
        queue.Enqueue(new ProgressItem(ProgressItem.ProgressItemType.DC_LETTER_COLLECTED));

        if (cc.IsDailyChallengeCompletedForToday())
        {
            queue.Enqueue(new ProgressItem(ProgressItem.ProgressItemType.DC_COMPLETED));
        }
    }

    public void ShowChallengeWon()
    {
        queue.Enqueue(new ProgressItem(ProgressItem.ProgressItemType.CHALLENGE_WON));
    }

    private void ShowMissionCompleted(ProgressItem pi)
    {
        this.missionCompletedText.text = pi.Data;
        this.missionCompleted.SetActive(true);

        AudioController.ac.PlayMissionCompleted();

        StartCoroutine(Move());
    }

    private void ShowMissionSetCompleted(ProgressItem pi)
    {
        this.missionSetGemCountText.text = MissionController.GEMS_ON_SET_COMPLETE.ToString();
        this.missionSetCompletedText.text = pi.Data;
        this.missionSetCompleted.SetActive(true);

        AudioController.ac.PlayMissionSetCompleted();

        StartCoroutine(Move());
    }

    public void MissionCompleted(int num)
    {
        Mission cm = Controller.c.missionController.GetCurrentMission(num);
        // num is zero-based, so mission 0 is shown as "1" in the message.
        queue.Enqueue(new ProgressItem(ProgressItem.ProgressItemType.MISSION_COMPLETED, string.Format(Texts.MissionXCompleted, num + 1) + " " + cm.GetI18NText()));
    }

    public void MissionSetCompleted()
    {
        string data = string.Format(Texts.MissionSetXCompleted, Controller.c.missionController.GetCurrentMissionSet());
        queue.Enqueue(new ProgressItem(ProgressItem.ProgressItemType.MISSION_SET_COMPLETED, data));
    }

    /// <summary>
    /// The whole cycle takes about 0.25 + 3 + 0.25 + 0.5 = 4 seconds. The start point is read when
    /// Move starts, so the banner returns to wherever it rested.
    /// </summary>
    IEnumerator Move()
    {
        Vector3 pointA = transform.localPosition;
        Vector3 pointB = new Vector3(pointA.x, -1.6f, pointA.z);

        yield return StartCoroutine(MoveObject(transform, pointA, pointB, 0.25f));
        yield return StartCoroutine(WaitForAWhile(3.0f));
        yield return StartCoroutine(MoveObject(transform, pointB, pointA, 0.25f));
        yield return StartCoroutine(WaitForAWhile(TIME_IN_BETWEEN));
        yield return StartCoroutine(ResetState());
    }

    IEnumerator WaitForAWhile(float time)
    {
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Sets Waiting before clearing, so the next queued item can start on a following frame with
    /// empty panels.
    /// </summary>
    IEnumerator ResetState()
    {
        state = ProgressState.Waiting;
        ClearOldProgressItem();

        yield return null;
    }

    /// <summary>
    /// Advances by a frame's share of time each frame. The last step can overshoot 1, but
    /// Vector3.Lerp clamps, so the object ends exactly at endPos.
    /// </summary>
    IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
}
