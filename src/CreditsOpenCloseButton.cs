using UnityEngine;

public class CreditsOpenCloseButton : UIButton {
	public GameObject credits;
	// If button will open the credits
	public bool open;

	/// <summary>
	/// Overrides the exit handler with no action.
	/// </summary>
	protected override void onActiveExit(){
	}
}
