/*
 * Sets the frame rate and screen-sleep behaviour for the whole app, picks the store link by demo
 * mode, hands the background music to the MusicController object, then loads the scene at build
 * index 1.
 */
using UnityEngine;

public class GeneralGameScript : ImmortalGameObject 
{
    public bool demoMode = false;
    public AudioClip backgroundMusic;
    public string googlePlayUrl = "market://details?id=com.qualetor.tipsoccer";

	protected override void Awake () 
	{
		base.Awake ();

        Application.targetFrameRate = 70;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The link is reassigned here from demoMode, so any value set in the inspector is
        // replaced.
        if (demoMode)
        {
            googlePlayUrl = "market://details?id=com.qualetor.tipsoccerLight";
        }
        else
        {
            googlePlayUrl = "market://details?id=com.qualetor.tipsoccer";
        }
	}

	void Start () 
	{
        // Needs a scene object named exactly MusicController that carries a MusicController
        // component.
        GameObject.Find ("MusicController").GetComponent<MusicController> ().setBackgroundMusic (backgroundMusic);

		Application.LoadLevel (1);
	}
}
