/*
 * Pulses the x and y scale from startScale up to endScale and back once every time seconds, on
 * unscaled time so it keeps running when timeScale is 0.
 */
using UnityEngine;

public class MainMenuButtonText : MonoBehaviour {
	public float time = 0.8f;
	public float startScale = 1f;
	public float endScale = 1.1f;

	public AnimationCurve scaleCurve;

	public float actTime = 0f;

	void Update () {
		actTime += Time.unscaledDeltaTime;
		// Subtracting one period keeps the leftover; time 0.8 and actTime 0.85 wrap to 0.05.
		if (time <= actTime) {
			actTime -= time;
		}

		if (time / 2f > actTime) {
			// Scaling up
			float scale = scaleCurve.Evaluate(actTime / (time / 2f));
			this.gameObject.transform.localScale = new Vector3(startScale + (endScale - startScale) * scale, startScale + (endScale - startScale) * scale, 1);
		} else {
			// Scaling down
			float scale = scaleCurve.Evaluate((actTime - (time / 2f)) / (time / 2f));
			this.gameObject.transform.localScale = new Vector3(endScale - ((endScale - startScale) * scale), endScale - ((endScale - startScale) * scale), 1);
		}
	}
}
