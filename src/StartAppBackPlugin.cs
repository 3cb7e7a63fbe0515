using UnityEngine;

using StartApp;

/**
* Back Table Plugin
*
* To use the plugin:
* 	1) Place this script on a game object under a camera in Unity scene.
* 	2) For more information go to: http://developers.startapp.com/unity
*/

public class StartAppBackPlugin : MonoBehaviour {
  
  
  private void Start() {
    StartAppWrapper.loadAd ();
  }
  
  private void Update() {
    if (Input.GetKeyUp(KeyCode.Escape)) {
      // onBackPressed returns true when it handled the key. Only otherwise does the app quit.
      if (!StartAppWrapper.onBackPressed(this.gameObject.name))
      { //not canceled by the placements
        exit();
      }
    }
  }
  
  
  private void exit()
  {
    Application.Quit();
  }
}
