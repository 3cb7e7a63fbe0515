/*
 * Lays out the next daily-challenge word in the dialog. It hides every slot in all, enables the
 * slot group that matches the word length, and gives each slot its letter and a found state from
 * the character progress. Only lengths 3 to 6 have groups; any other length is logged as an error
 * and leaves every slot hidden.
 */
using UnityEngine;

public class DailyChallengeDialogWordController : MonoBehaviour {

    private CharsConroller cc;
    private Controller c;

    /// <summary>
    /// Every slot from the four length groups, so that DisableAll can clear a previous word of any
    /// length.
    /// </summary>
    public GameObject[] all;
    public GameObject[] three;
    public GameObject[] four;
    public GameObject[] five;
    public GameObject[] six;

    public void Awake()
    {
        c = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent<Controller>();
        cc = c.GetCharsController();
    }

    private void DisableAll()
    {
        for (int a = 0; a < all.Length; a++)
        {
            all[a].SetActive(false);
        }
    }

    private void EnableOne(GameObject[] w)
    {
        for (int a = 0; a < w.Length; a++)
        {
            w[a].SetActive(true);
        }
    }

    public void InitWord()
    {
        char[] word = cc.NextWord();

        DisableAll();

        GameObject[] array = null;
        switch (word.Length)
        {
            case 3:
                array = three;
                break;
            case 4:
                array = four;
                break;
            case 5:
                array = five;
                break;
            case 6:
                array = six;
                break;
        }
        if (array != null) {
            EnableOne(array);
            // Slot n reads word[n], so a group must hold no more slots than its word length.
            for (int n = 0; n < array.Length; n++)
            {
                DailyChallengeDialogCharFoundController charSlot = array[n].GetComponent<DailyChallengeDialogCharFoundController>();
                // Progress counts letters found from the start. With progress 2, slots 0 and 1
                // show as found and the rest do not.
                charSlot.SetFound(n < cc.GetCharProgress());
                charSlot.SetChar(word[n]);
            }
        }
        else
        {
            Debug.LogError("WORD LENGTH OF " + word.Length + " NOT SUPPORTED FOR DAILY CHALLENGE!!!");
        }
    }
}
