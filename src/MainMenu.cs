/*
 * Holds which main menu screen is current, starting at mainMenu, the enum default.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public enum Screen {
		mainMenu,
		settings
	};

	private Screen screenState_;

	public Screen getScreenState(){
		return this.screenState_;
	}

	public void setScreenState(Screen s){
		this.screenState_ = s;
	}

}
