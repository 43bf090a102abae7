/*
 * Tweens its GameObject's local scale linearly from startScale to targetScale over targetTime
 * seconds of unscaled time, so it keeps running while Time.timeScale is 0; setTargetScale starts a
 * tween and setDirectScale jumps straight to a scale.
 */
using UnityEngine;

public class ScaleSprite : MonoBehaviour {

    private float actTime;
    private float targetTime;

    private Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 targetScale = new Vector3(1.0f, 1.0f, 1.0f);

	// Use this for initialization
	void Start ()
    {
        // targetScale starts at 1,1,1, so a scale set in the scene is reset to unit scale here
        // unless a setter ran first.
        gameObject.transform.localScale = targetScale;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 newScale = startScale;

        // Durations of 0.0001 s or less jump straight to targetScale. Going from 1 to 2 over 0.5 s
        // gives 1.5 after 0.25 s.
        if (0.0001f < targetTime)
        {
            newScale.x = startScale.x + ((targetScale.x - startScale.x) * (actTime / targetTime));
            newScale.y = startScale.y + ((targetScale.y - startScale.y) * (actTime / targetTime));
            newScale.z = startScale.z + ((targetScale.z - startScale.z) * (actTime / targetTime));
        }
        else
        {
            newScale = targetScale;
        }

        gameObject.transform.localScale = newScale;

        // Time advances after the scale is applied and is clamped to targetTime, so the first
        // frame shows the start scale and the end holds exactly targetScale.
        actTime += Time.unscaledDeltaTime;

        if (targetTime < actTime)
        {
            actTime = targetTime;
        }
	}

    public void setTargetScale(Vector3 s, float t)
    {
        actTime = 0.0f;
        targetTime = t;

        // Starting from the current scale lets a new tween take over midway without a visible
        // jump.
        startScale = gameObject.transform.localScale;
        targetScale = s;
    }

    public void setDirectScale(Vector3 s)
    {
        actTime = 0.0f;
        targetTime = 0.0f;
        
        gameObject.transform.localScale = s;

        startScale   = s;
        targetScale  = s;
    }
}
