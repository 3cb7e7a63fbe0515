/*
 * Runs the exit confirmation dialog. Pressing exit logs the exit event, plays the button sound and
 * disposes analytics, then quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitDialogController : MonoBehaviour {

	public DravodexAnalytics analytics;
	private AudioController audioController;

	public GenericDialogGUI gdgui;

	public void Awake(){
		gdgui.TitleText = Texts.ExitGame;
	}

	public void ShowExitDialog(){
		gdgui.ShowDialog ();
	}
	
	private AudioController GetAudioController() {
		if(null==audioController)
			audioController = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<AudioController>();
		return audioController;
	}

	public void ExitButtonPressed(){
		analytics.LogExit ();
		GetAudioController().PlayButtonPressed();
		// Disposed only after the exit event is logged, just before quitting.
		analytics.Dispose ();
		Application.Quit();
	}
}
