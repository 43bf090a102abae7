/*
 * Starts a game from the menu: plays the optional click sound through the SoundController found at
 * Awake, writes the player count and the saved button count preference into the session
 * configuration, then fades to the next scene in build order.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {
  public AudioClip clickSound;
  public int playerCount = 1;
  public float clickSoundVolume = 0.15f;
  private SoundController soundController_;

  void Awake() {
    this.soundController_ = GameObject.
      Find ("SoundController").
      GetComponent<SoundController>();
  }
  
  public void onClick(){
    if(this.clickSound) {
      this.soundController_.playSound(
        SoundController.Slot.ui,
        this.clickSound,
        Vector3.zero,
        this.clickSoundVolume);
      }

    GameSessionConfiguration gameSessionConfiguration = GameObject.FindWithTag("Game Session Configuration").GetComponent<GameSessionConfiguration>();
    gameSessionConfiguration.playerCount = this.playerCount;
    // Only a count of exactly 2 uses the multiplayer preference; 1 or any other count uses the
    // single-player one.
    if (this.playerCount == 2) {
      gameSessionConfiguration.buttonCount = GameObject.FindWithTag("Savedata").GetComponent<Savedata>().preferedButtonCountMulti;
    } else {
      gameSessionConfiguration.buttonCount = GameObject.FindWithTag("Savedata").GetComponent<Savedata>().preferedButtonCount;
    }

    AutoFade.LoadLevel(Application.loadedLevel+1, 0.5f, 0.2f, Color.black);
  }
}
