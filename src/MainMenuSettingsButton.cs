using UnityEngine;

public class MainMenuSettingsButton : UIButton {
	public GameObject settingsMenu;

	//verify if button will open or close settings menu
	public bool openMenu = true;
	public MainMenu mainMenu;
	
	/// <summary>
	/// openMenu decides both whether settingsMenu is shown and which screen state is recorded.
	/// </summary>
	protected override void onActiveExit(){
		this.settingsMenu.SetActive(this.openMenu);
		this.mainMenu.setScreenState(this.openMenu ? MainMenu.Screen.settings : MainMenu.Screen.mainMenu);
	}

}
