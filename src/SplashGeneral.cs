/*
 * Waits for any key press or screen touch, then fades to a later scene chosen by the save's
 * alreadySeenTutorial flag.
 */
using UnityEngine;

public class SplashGeneral : MonoBehaviour
{
    void Update()
    {
        if (Input.anyKey || 0 < Input.touchCount)
        {
            if (!GameObject.FindWithTag("Savedata").GetComponent<Savedata>().alreadySeenTutorial)
            {
                // When the flag is false, set up a one-player session with the saved button count,
                // then fade two scenes ahead instead of one.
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
}
