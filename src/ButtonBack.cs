/*
 * Restores normal time scale, then fades through black to scene 2.
 */
using UnityEngine;

public class ButtonBack : UIButton
{
	protected override void onActiveExit()
	{
		Time.timeScale = 1.0f;
		AutoFade.LoadLevel(2, 0.2f, 0.2f, Color.black);
	}
}
