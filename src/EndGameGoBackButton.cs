/*
 * Restores normal time speed, then fades through black into scene index 2.
 */
using UnityEngine;

public class EndGameGoBackButton : UIButton
{
	protected override void onActiveExit()
	{
		Time.timeScale = 1f;
		AutoFade.LoadLevel(2, 0.2f, 0.2f, Color.black);
	}
}
