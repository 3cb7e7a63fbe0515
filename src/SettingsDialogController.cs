/*
 * Drives a settings dialog that toggles music and sound through the audio controller and shows one
 * of two objects per setting to reflect the state. Awake registers the instance and fills the
 * labels from Texts. Showing the dialog marks the player controller as in a dialog and hides the
 * ad banner when ads apply. Hiding reverses both.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsDialogController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other code can reach the dialog
    /// without holding a reference.
    /// </summary>
    public static SettingsDialogController sdc;

    [SerializeField]
    private Text title;
    [SerializeField]
    private Text musicIsOnText;
    [SerializeField]
    private Text musicIsOffText;
    [SerializeField]
    private Text soundIsOnText;
    [SerializeField]
    private Text soundIsOffText;

    [SerializeField]
    private GameObject musicIsOn;
    [SerializeField]
    private GameObject musicIsOff;
    [SerializeField]
    private GameObject soundIsOn;
    [SerializeField]
    private GameObject soundIsOff;

    private void Awake()
    {
        sdc = this;

        title.text = Texts.SettingsDialogTitle;
        musicIsOnText.text = Texts.MusicIsOn;
        musicIsOffText.text = Texts.MusicIsOff;
        soundIsOnText.text = Texts.SoundIsOn;
        soundIsOffText.text = Texts.SoundIsOff;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HideSettingsDialog();
        }
    }

    public void ShowSettingsDialog()
    {
            gameObject.SetActive(true);
            PlayerController.p.IsDialogVisible = true;
            if (Controller.c.MustShowAds())
            {
                AdsController.ac.HideBanner();
            }
        // Refreshes the toggles on every show, since the audio state may have changed while the
        // dialog was hidden.
        UpdateButtons();
    }

    public void HideSettingsDialog()
    {
            gameObject.SetActive(false);
            PlayerController.p.IsDialogVisible = false;
            if (Controller.c.MustShowAds())
            {
                AdsController.ac.ShowBanner();
            }
    }

    public void TurnMusicOn()
    {
        AudioController.ac.TurnMusicOn(true);
        UpdateButtons();
    }

    public void TurnMusicOff()
    {
        AudioController.ac.TurnMusicOn(false);
        UpdateButtons();
    }

    public void TurnSoundOn()
    {
        AudioController.ac.TurnSoundOn(true);
        UpdateButtons();
    }

    public void TurnSoundOff()
    {
        AudioController.ac.TurnSoundOn(false);
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        // Re-reads the audio state rather than the requested value, so each on/off pair stays
        // mutually exclusive.
        musicIsOn.SetActive(AudioController.ac.IsMusicOn());
        musicIsOff.SetActive(!AudioController.ac.IsMusicOn());
        soundIsOn.SetActive(AudioController.ac.IsSoundOn());
        soundIsOff.SetActive(!AudioController.ac.IsSoundOn());
    }
}
