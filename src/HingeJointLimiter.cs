/*
 * Sets the hinge joint's angle limits once at start, negating them for a horizontally mirrored
 * object and ordering them so min never exceeds max.
 */
using UnityEngine;

public class HingeJointLimiter : MonoBehaviour
{
	public HingeJoint2D joint;

	public float minAngle;

	public float maxAngle;

	private void Start()
	{
		JointAngleLimits2D limits = new JointAngleLimits2D();
		// Example: limits -20 and 45 on a flipped object become 20 and -45, then swap to min -45
		// and max 20.
		if (0f > base.gameObject.transform.localScale.x)
		{
			this.minAngle = -this.minAngle;
			this.maxAngle = -this.maxAngle;
		}
		if (this.maxAngle > this.minAngle)
		{
			limits.min = this.minAngle;
			limits.max = this.maxAngle;
		}
		else
		{
			limits.min = this.maxAngle;
			limits.max = this.minAngle;
		}
		this.joint.limits = limits;
	}
}
