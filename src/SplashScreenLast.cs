/*
 * When the splash sequence finishes, fades to the next scene if alreadySeenTutorial is set;
 * otherwise it sets up a one-player session with the saved button count and skips two scenes
 * ahead.
 */
using UnityEngine;

public class SplashScreenLast : SplashScreen
{
    protected override void onDone()
    {
        if (!GameObject.FindWithTag("Savedata").GetComponent<Savedata>().alreadySeenTutorial)
        {
            var gameSessionConfig = GameObject.FindWithTag("Game Session Configuration").GetComponent<GameSessionConfiguration>();
            gameSessionConfig.playerCount = 1;
            gameSessionConfig.buttonCount = GameObject.FindWithTag("Savedata").GetComponent<Savedata>().preferedButtonCount;
            AutoFade.LoadLevel(Application.loadedLevel + 2, 0.5f, 0.2f, Color.black);
        }
        else
        {
            AutoFade.LoadLevel(Application.loadedLevel + 1, 0.2f, 0.2f, Color.black);
        }
    }
}
