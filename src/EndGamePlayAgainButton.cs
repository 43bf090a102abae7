/*
 * Restores normal time speed, then quickly fades back into the currently loaded scene.
 */
using UnityEngine;

public class EndGamePlayAgainButton : UIButton
{
	protected override void onActiveExit()
	{
		Time.timeScale = 1f;
		AutoFade.LoadLevel(Application.loadedLevel, 0.1f, 0.1f, Color.black);
	}
}
