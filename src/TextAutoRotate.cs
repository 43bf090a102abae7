/*
 * Rocks the object around z from startAngle to endAngle and back over each animationTime seconds
 * on unscaled time, keeping its x and y angles; timeOffset sets the starting phase, and Start
 * applies it at once.
 */
using UnityEngine;

public class TextAutoRotate : MonoBehaviour {
	public float startAngle = -10;
	public float endAngle = 10;

	public float animationTime = 1;

	public float timeOffset;

	public AnimationCurve animationCurve;

	private float actualTime_;

	void Start () {
		this.actualTime_ = this.timeOffset;
		this.update_ ();
	}

	void Update () {
		this.actualTime_ += Time.unscaledDeltaTime;
		this.update_ ();
	}

  private void update_() {
    if(this.animationTime <= this.actualTime_) {
      this.actualTime_ -= this.animationTime;
    }

    float t = this.animationTime / 2.0f;
    float angle = 0.0f;
    // The first half runs the curve upward and the second half runs it again downward; with
    // animationTime 1, time 0.75 evaluates the curve at 0.5 on the way back.
    if(t > this.actualTime_) {
      angle =
        this.startAngle +
        (this.endAngle - this.startAngle) *
        this.animationCurve.Evaluate(this.actualTime_ / t);
    } else {
      angle = 
        this.endAngle -
        (this.endAngle - this.startAngle) *
        this.animationCurve.Evaluate((this.actualTime_ - t) / t);
    }
    Quaternion target = Quaternion.identity;
    target.eulerAngles = new Vector3(this.gameObject.transform.eulerAngles.x, this.gameObject.transform.eulerAngles.y, angle);
    this.gameObject.transform.rotation = target;
  }
}
