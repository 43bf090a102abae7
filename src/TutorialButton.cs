/*
 * Dismisses the linked tutorial when the inherited button hook fires.
 */
using UnityEngine;

public class TutorialButton : UIButton
{
	public Tutorial tutorial;

	protected override void onActiveExit()
	{
		this.tutorial.dismiss();
	}
}
