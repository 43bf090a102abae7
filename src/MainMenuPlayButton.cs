/*
 * On press, writes this button's player count and the saved single-player button preference into
 * the session configuration, then fades to the next scene in build order.
 */
using UnityEngine;

public class MainMenuPlayButton : UIButton {
  public int playerCount;

  protected override void onActiveEnter() {
    GameSessionConfiguration gameSessionConfiguration = GameObject.FindWithTag("Game Session Configuration").GetComponent<GameSessionConfiguration>();
    gameSessionConfiguration.playerCount = this.playerCount;
    gameSessionConfiguration.buttonCount = GameObject.FindWithTag("Savedata").GetComponent<Savedata>().preferedButtonCount;

    AutoFade.LoadLevel(Application.loadedLevel+1, 0.5f, 0.2f, Color.black);
  }
}
