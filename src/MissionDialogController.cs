/*
 * Fills the labels and three mission rows before the dialog shows itself. While the dialog is
 * open, the ad banner is hidden whenever ads must be shown, and Hide puts the banner back under
 * the same check.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDialogController : DialogController {

    [SerializeField]
    private Text
        dialogTitleText,
        rewardForText,
        missionSet,
        rewardText,
        gemsCountText
    ;

    [SerializeField]
    private MissionUIController
        mission1,
        mission2,
        mission3
    ;
    
    public override void Show()
    {
        // Rows are refreshed before base.Show activates the object, so the first visible frame
        // already shows current data.
        UpdateAllMissions();
        base.Show();
        
        if (Controller.c.MustShowAds()) {
            AdsController.ac.HideBanner();
        }
    }
    
    public override void Hide()
    {
        base.Hide();
        
        if (Controller.c.MustShowAds()) {
            AdsController.ac.ShowBanner();
        }
    }

    private void InitTexts()
    {
        dialogTitleText.text = Texts.Missions;
        rewardForText.text = Texts.MissionRewardFor;
        // The mission set index is shown one-based, so set 0 displays as 1.
        missionSet.text = string.Format(Texts.MissionSet, Controller.c.missionController.GetCurrentMissionSet() + 1);
        rewardText.text = Texts.GemsUC;
        gemsCountText.text = MissionController.GEMS_ON_SET_COMPLETE.ToString();
    }
    
    private void InitMissions()
    {
        mission1.SetMission(0);
        mission2.SetMission(1);
        mission3.SetMission(2);
    }

    public void UpdateAllMissions()
    {
        InitTexts();
        InitMissions();
    }
}
