/*
 * Shows the object for waitTime seconds of unscaled time, then fades its alpha linearly to zero
 * over animationTime. It uses the SpriteRenderer if one exists and otherwise the MeshRenderer's
 * material color.
 */
using UnityEngine;

public class SpriteHide : MonoBehaviour
{
	public float waitTime = 1.5f;

	public float animationTime = 0.4f;

	private bool done;

	private bool is3d;

	private float actualTime_;

	private void Start()
	{
		this.is3d = (null == base.gameObject.GetComponent<SpriteRenderer>());
	}

	private void Update()
	{
		this.actualTime_ += Time.unscaledDeltaTime;
		// Capping the clock pins the final alpha at exactly zero. Example: with waitTime 1.5 and
		// animationTime 0.4, alpha at 1.7 s is 1 - 0.2/0.4 = 0.5.
		if (this.waitTime + this.animationTime <= this.actualTime_)
		{
			this.actualTime_ = this.waitTime + this.animationTime;
			if (!this.done)
			{
				if (this.is3d)
				{
					base.gameObject.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 0f);
				}
				else
				{
					base.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
				}
			}
			this.done = true;
		}
		if (this.waitTime > this.actualTime_)
		{
			return;
		}
		if (this.is3d)
		{
			base.gameObject.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f - (this.actualTime_ - this.waitTime) / this.animationTime);
		}
		else
		{
			base.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f - (this.actualTime_ - this.waitTime) / this.animationTime);
		}
	}
}
