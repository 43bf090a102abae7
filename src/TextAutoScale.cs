/*
 * Pulses x and y scale from startScale to endScale and back over each animationTime seconds on
 * unscaled time, leaving z unchanged; timeOffset sets the starting phase, and Start applies it at
 * once.
 */
using UnityEngine;

public class TextAutoScale : MonoBehaviour {
  public float startScale = 1.0f;
  public float endScale = 1.2f;
  
  public float animationTime = 1.0f;

  public float timeOffset;
  
  public AnimationCurve animationCurve;

  private float actualTime_;

  void Start() {
    this.actualTime_ = this.timeOffset;
    this.update_ ();
  }

  void Update() {
    this.actualTime_ += Time.unscaledDeltaTime;
    this.update_ ();
  }

	void update_(){
		if (this.animationTime <= this.actualTime_) {
			this.actualTime_ -= this.animationTime;
		}

    float t = this.animationTime / 2.0f;
    float scale = 0.0f;
    // With animationTime 1, scales 1 to 1.2 and a linear curve, scale is 1.1 both at 0.25 and at
    // 0.75.
    if(t > this.actualTime_) {
      scale =
        this.startScale +
        (this.endScale - this.startScale) *
        this.animationCurve.Evaluate(this.actualTime_ / t);
    } else {
      scale = 
        this.endScale -
        (this.endScale - this.startScale) *
        this.animationCurve.Evaluate((this.actualTime_ - t) / t);
    }

		this.gameObject.transform.localScale =
      new Vector3(
        scale,
        scale,
        this.gameObject.transform.localScale.z);
	}
}
