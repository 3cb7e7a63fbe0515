/*
 * Fills one mission row with its description, completion check and skip price. It lets the player
 * pay coins to complete the mission, then updates the controller, redraws the whole dialog and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionUIController : MonoBehaviour {
    
    private const int SkipPriceMax = 3500;

    /// <summary>
    /// The price is picked by how many missions were skipped so far, so index 0 is the price of the
    /// first skip.
    /// </summary>
    private int[] SkipPrice = new int[] { 500, 600, 800, 1000, 1300, 1600, 2000, 2500, 3000, SkipPriceMax };

    [SerializeField]
    private Text
        description,
        skip,
        skipAmmount;

    [SerializeField]
    private GameObject
        check,
        skipButton;
		
	[SerializeField]
	private MissionDialogController mdc;

    private int missionNum;
    
    public void SetMission(int num)
    {
        Mission m = Controller.c.missionController.GetCurrentMission(num);
        missionNum = num;
        description.text = m.GetI18NText();
        skip.text = Texts.Skip;
        skipAmmount.text = GetSkipPrice().ToString();
        check.SetActive(m.IsComplete);
        skipButton.SetActive(!m.IsComplete);
    }

    private int GetSkipPrice()
    {
        // Counts past the end of the table use the last entry, so 12 skips gives 3500.
        int index = Controller.c.missionController.skippedMissions < SkipPrice.Length
            ? Controller.c.missionController.skippedMissions
            : SkipPrice.Length - 1;
        return SkipPrice[index];
    }
    
    public void SkipMission()
    {
        // Nothing changes if SpendCoins returns false.
        if (Controller.c.storeController.SpendCoins(GetSkipPrice())) {
            Controller.c.missionController.MissionSkipped();
            Controller.c.missionController.GetCurrentMission(missionNum).Complete();
            Controller.c.MissionSkipped(missionNum);
            Controller.c.missionController.Update();
            // Redraws every row after Update, so new missions and the new price appear before
            // saving.
            mdc.UpdateAllMissions();
            Controller.c.missionController.Save();
            PlayerPrefs.Save();
        }
    }
}
