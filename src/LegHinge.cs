using UnityEngine;

/// <summary>
/// Drives a 2D hinge between two directions: active spins with motorForce, inactive spins back with
/// reverseMotorForce.
/// </summary>
public class LegHinge : MonoBehaviour {
  public HingeJoint2D joint;
  public float minAngle;
  public float maxAngle;

  private bool state = false;
  
  public float motorForce = 600.0f;
  public float reverseMotorForce = 400.0f;

  void Start() {
    JointAngleLimits2D limits = new JointAngleLimits2D();

    // A mirrored object (negative x scale) flips the angle range, so the same inspector values
    // work on both sides.
    if(0 > this.gameObject.transform.localScale.x) {
      this.minAngle = -(this.minAngle);
      this.maxAngle = -(this.maxAngle);
    }

    // Switch positive and negative depending on directions
    if(this.maxAngle > this.minAngle) {
      limits.min = this.minAngle;
      limits.max = this.maxAngle;
    } else {
      limits.min = this.maxAngle;
      limits.max = this.minAngle;
      // With a descending range the motor signs flip too, so active and inactive keep their
      // direction relative to minAngle and maxAngle.
      this.motorForce = -(this.motorForce);
      this.reverseMotorForce = -(this.reverseMotorForce);
    }

    this.joint.useLimits = true;
    this.joint.limits = limits;

    JointMotor2D motor = new JointMotor2D();
    // The first motor runs the inactive way at high torque while state stays false, so the first
    // setActive takes effect.
    motor.motorSpeed = -(this.motorForce);
    motor.maxMotorTorque = 10000.0f;
    this.joint.motor = motor;

    this.joint.useMotor = true;

    this.state = false;
  }

  void Update() {

  }

  public bool isActive() {
    return this.state;
  }

  public void setActive() {
    this.setActiveMotor_();
  }

  public void setInactive() {
    this.setInactiveMotor_();
  }

  /**
   * Checks whether this hinge will always have
   * a motor. If the hinge has an open range
   * (20-20 degrees for example) then
   * no motor force will be needed.
   */
  public bool isMotorized() {
    // If motor has range we simply check
    // if we are out of range
    if(this.maxAngle > this.minAngle && this.joint.limitState != JointLimitState2D.LowerLimit) {
      return true;
    }
    if(this.maxAngle < this.minAngle && JointLimitState2D.UpperLimit != this.joint.limitState) {
      return true;
    }

    // else we have no motor
    return false;
  }

  private void setActiveMotor_() {
    // Repeated calls change nothing; the motor is rebuilt only on a state change.
    if( ! this.state) {
      JointMotor2D motor = new JointMotor2D();
      motor.motorSpeed = this.motorForce;
      motor.maxMotorTorque = 1000.0f;
      this.joint.motor = motor;

      this.joint.useMotor = true;

      this.state = true;
    }
  }

  private void setInactiveMotor_() {
    if(this.state) {
      JointMotor2D motor = new JointMotor2D();
      motor.motorSpeed = -(this.reverseMotorForce);
      motor.maxMotorTorque = 1000.0f;
      this.joint.motor = motor;

      this.joint.useMotor = true;

      this.state = false;
    }
  }
}
