using UnityEngine;

/// <summary>
/// Lasts time seconds, counted with Time.deltaTime as SplashElement counts, then calls onDone once.
/// </summary>
public class SplashScreen : MonoBehaviour
{
    public float time = 5.0f;
    private float actualTime_;
    private bool done_ = false;

    // Update is called once per frame
    void Update()
    {
        if (done_)
        {
            return;
        }

        actualTime_ += Time.deltaTime;

        if (time <= actualTime_)
        {
            done_ = true;
            onDone();
        }
    }

    /// <summary>
    /// Subclasses override this, and the base does nothing.
    /// </summary>
    protected virtual void onDone()
    {
    }
}
