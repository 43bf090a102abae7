// Replacement, written from its callers, for the outside "AutoFade" script: a fade object kept
// across loads that loads the level once its fade-out time has passed (unscaled time) and goes
// away after its fade-in time. The colour is kept, not drawn.
using UnityEngine;

public class AutoFade : MonoBehaviour
{
    private static AutoFade fading_;
    private int level_;
    private float fadeOutTime_;
    private float fadeInTime_;
    private Color color_;
    private float time_;
    private bool loaded_;

    /// <summary>Ignored while a fade is under way.</summary>
    public static void LoadLevel(int levelIndex, float fadeOutTime, float fadeInTime, Color color)
    {
        if (fading_) return;
        GameObject fade = new GameObject("AutoFade");
        DontDestroyOnLoad(fade);
        fading_ = fade.AddComponent<AutoFade>();
        fading_.level_ = levelIndex;
        fading_.fadeOutTime_ = fadeOutTime;
        fading_.fadeInTime_ = fadeInTime;
        fading_.color_ = color;
    }

    private void Update()
    {
        time_ += Time.unscaledDeltaTime;
        if (!loaded_ && fadeOutTime_ <= time_)
        {
            loaded_ = true;
            time_ = 0;
            Application.LoadLevel(level_);
        }
        else if (loaded_ && fadeInTime_ <= time_)
        {
            Destroy(gameObject);
        }
    }
}
