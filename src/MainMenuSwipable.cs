/*
 * Turns swipes into menu camera moves based on the current screen name: up goes Main to Settings,
 * down goes Settings to Main, right goes Main to Credits and left goes Credits to Main. Left from
 * Main to Setups and right from Setups to Main happen only outside demo mode. A swipe from any
 * other screen does nothing.
 */
using UnityEngine;

public class MainMenuSwipable : Swipable {

	public MenuCamera menuCamera;

  protected override void onSwipeUp() {
    string screenName = this.menuCamera.getScreenName();

    if ("Main" == screenName) {
      this.menuCamera.goToSettingsScreen();
    }
  }

  protected override void onSwipeDown() {
    string screenName = this.menuCamera.getScreenName();

    if ("Settings" == screenName) {
      this.menuCamera.goToMainScreen();
    }
  }

  protected override void onSwipeLeft() {
    bool demoMode = GameObject.
      FindWithTag("General Game Script").
      GetComponent<GeneralGameScript>().demoMode;
    string screenName = this.menuCamera.getScreenName();

    if ("Credits" == screenName) {
      this.menuCamera.goToMainScreen();
    } else if ("Main" == screenName && ! demoMode) {
      this.menuCamera.goToSetupsScreen();
    }
  }

  protected override void onSwipeRight() {
    bool demoMode = GameObject.
      FindWithTag("General Game Script").
      GetComponent<GeneralGameScript>().demoMode;
    string screenName = this.menuCamera.getScreenName();

    if ("Main" == screenName) {
      this.menuCamera.goToCreditsScreen();
    } else if ("Setups" == screenName && ! demoMode) {
      this.menuCamera.goToMainScreen();
    }
  }
}
