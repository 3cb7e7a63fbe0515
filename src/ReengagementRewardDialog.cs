/*
 * Shows a reward dialog that grants five gems on collection and flags the player controller while
 * it is open; pressing Escape also collects the bonus.
 */
using UnityEngine;

public class ReengagementRewardDialog : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CollectBonus();
        }
    }
    
    public void ShowDialog()
    {
        gameObject.SetActive(true);
        PlayerController.p.IsDialogVisible = true;
    }

    public void CollectBonus()
    {
        DravodexAnalytics.na.LogEvent("Reengagement", "BonusCollected", "Gems", 5);
        AudioController.ac.PlayGemCollected();
        Controller.c.storeController.AddGems(5);
        // Saves right after adding so the granted gems persist.
        Controller.c.storeController.Save();
        gameObject.SetActive(false);
        PlayerController.p.IsDialogVisible = false;
    }
}
