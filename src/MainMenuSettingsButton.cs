using UnityEngine;

public class MainMenuSettingsButton : UIButton {
	public GameObject settingsMenu;

	//verify if button will open or close settings menu
	public bool openMenu = true;
	public MainMenu mainMenu;
	
	/// <summary>
	/// The exit handler does nothing in this class.
	/// </summary>
	protected override void onActiveExit(){
	}

}
