/*
 * Fades a white-tinted sprite in, holds it and fades it out once, after waiting waitTime seconds.
 * Update first sets the alpha for the current state from actualTime_, then advances the timer and
 * moves to the next state once that state's duration has passed.
 */
using UnityEngine;

public class SplashElement : MonoBehaviour
{
    enum State
    {
        waiting,
        appearing,
        up,
        disappearing,
        done
    };

    /// <summary>
    /// Stage durations in seconds; the defaults give a 0.5 s fade-in, 5 s fully shown and a 1 s
    /// fade-out.
    /// </summary>
    public float waitTime;
    public float appearanceTime = 0.5f;
    public float upTime = 5.0f;
    public float disappearanceTime = 1.0f;
    private State state_;
	private float actualTime_;

    private SpriteRenderer spriteRenderer_;

    // Use this for initialization
    void Start()
    {
        spriteRenderer_ = gameObject.GetComponent<SpriteRenderer>();
        // The sprite starts fully transparent, so nothing shows during the wait.
        spriteRenderer_.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }
    
    // Update is called once per frame
    void Update()
    {
        // done has no case in either switch, so the sprite keeps the colour set on the last
        // disappearing frame.
        switch (state_)
        {
            case State.waiting:
                break;
            
            case State.appearing:
                // Alpha ramps with elapsed time; 0.25 s into the default 0.5 s fade gives 0.5.
                spriteRenderer_.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * (actualTime_ / appearanceTime));
                break;
            
            case State.up:
                spriteRenderer_.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;

            case State.disappearing:
                spriteRenderer_.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * (1.0f - (actualTime_ / disappearanceTime)));
                break;
        }

        // The alpha above uses the time from before this frame's advance, and each state switch
        // resets the timer to 0, dropping any overshoot.
        actualTime_ += Time.deltaTime;

        switch (state_)
        {
            case State.waiting:
                if (waitTime <= actualTime_)
                {
                    state_ = State.appearing;
                    actualTime_ = 0.0f;
                }

                break;
            
            case State.appearing:
                if (appearanceTime <= actualTime_)
                {
                    state_ = State.up;
                    actualTime_ = 0.0f;
                }

                break;
            
            case State.up:
                if (upTime <= actualTime_)
                {
                    state_ = State.disappearing;
                    actualTime_ = 0.0f;
                }

                break;

            case State.disappearing:
                if (disappearanceTime <= actualTime_)
                {
                    state_ = State.done;
                    actualTime_ = 0.0f;
                }

                break;
        }
    }
}
