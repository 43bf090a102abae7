/*
 * Rocks the profile icon back and forth about the z axis on unscaled time, keeping its x and y
 * rotation. In each rotationTime cycle the angle goes from startAngle to endAngle through
 * animationCurve during the first half and back during the second. timeOffset shifts the starting
 * phase, and setIcon swaps the sprite and restarts the cycle.
 */
using UnityEngine;

public class ProfileIconEffect : MonoBehaviour
{
	public float timeOffset;

	public float animationTime = 4f;

	public float rotationTime = 2f;

	public float appearTime = 0.4f;

	public float disappearTime = 0.4f;

	public float startAngle = -10f;

	public float endAngle = 10f;

	public AnimationCurve animationCurve;

	private float actualTimeRepeat_;

	private float actualTime_;

	private void Start()
	{
		this.actualTimeRepeat_ = this.timeOffset;
		this.update_();
	}

	private void Update()
	{
		this.actualTimeRepeat_ += Time.unscaledDeltaTime;
		this.actualTime_ += Time.unscaledDeltaTime;
		this.update_();
	}

	private void update_()
	{
		// Wraps the phase by subtracting one cycle.
		if (this.rotationTime <= this.actualTimeRepeat_)
		{
			this.actualTimeRepeat_ -= this.rotationTime;
		}
		float num = this.rotationTime / 2f;
		float num2 = 0f;
		if (num > this.actualTimeRepeat_)
		{
			// Example: with rotationTime 2 and a linear curve, phase 0.5 gives -10 + 20 × 0.5 = 0;
			// phase 1.5 gives 10 - 20 × 0.5 = 0 on the way back.
			num2 = this.startAngle + (this.endAngle - this.startAngle) * this.animationCurve.Evaluate(this.actualTimeRepeat_ / num);
		}
		else
		{
			num2 = this.endAngle - (this.endAngle - this.startAngle) * this.animationCurve.Evaluate((this.actualTimeRepeat_ - num) / num);
		}
		Quaternion rotation = Quaternion.identity;
		rotation.eulerAngles = new Vector3(base.gameObject.transform.eulerAngles.x, base.gameObject.transform.eulerAngles.y, num2);
		base.gameObject.transform.rotation = rotation;
	}

	public void setIcon(Sprite sprite)
	{
		this.actualTimeRepeat_ = 0f;
		this.actualTime_ = 0f;
		base.gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
	}
}
