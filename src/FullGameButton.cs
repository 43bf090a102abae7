/*
 * Opens fullGameUrl through the platform when the UIButton onActiveExit hook fires.
 */
using UnityEngine;

public class FullGameButton : UIButton {
  public string fullGameUrl;

  protected override void onActiveExit() {
    Application.OpenURL(this.fullGameUrl);
  }
}
