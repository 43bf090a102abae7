using UnityEngine;

public class MainMenuSettingsCloseButton : Button {
  public MainMenu mainMenu;

  public GameObject settingsMenu;

  // verify if button will open or close settings menu
  public bool openMenu = true;

  protected override void clickEvent() {
    // openMenu decides both whether settingsMenu is shown and which screen state is recorded.
    this.settingsMenu.SetActive(this.openMenu);

    if (this.openMenu) {
      this.mainMenu.setScreenState(MainMenu.Screen.settings);
    } else {
      this.mainMenu.setScreenState(MainMenu.Screen.mainMenu);
    }
  }
}
