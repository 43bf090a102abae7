/*
 * Restores normal time scale and reloads the current scene through black.
 */
using UnityEngine;

public class ButtonReload : UIButton
{
	protected override void onActiveExit()
	{
		Time.timeScale = 1.0f;
		AutoFade.LoadLevel(Application.loadedLevel, 0.1f, 0.1f, Color.black);
	}
}
