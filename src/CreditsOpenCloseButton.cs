using UnityEngine;

public class CreditsOpenCloseButton : UIButton {
	public GameObject credits;
	// If button will open the credits
	public bool open;

	/// <summary>
	/// Shows the credits when open is set, hides them otherwise.
	/// </summary>
	protected override void onActiveExit(){
		this.credits.SetActive(this.open);
	}
}
