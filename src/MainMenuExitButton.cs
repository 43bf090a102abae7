/*
 * Restores normal time scale, then quits, when the UIButton onActiveExit hook fires.
 */
using UnityEngine;

public class MainMenuExitButton : UIButton {
  protected override void onActiveExit() {
    Time.timeScale = 1;
    Application.Quit();
  }
}
