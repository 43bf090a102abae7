/*
 * Spins its GameObject about z at a speed that accelerates by rotationAcceleration in the
 * direction that reduces the computed angle, capped at maxRotationSpeed degrees per second either
 * way, and logs its values each frame.
 */
using UnityEngine;

public class PlayerRotator : MonoBehaviour
{
	private float rotationSpeed;
	
	public float rotationAcceleration = 10.0f;
	public float maxRotationSpeed = 90.0f;
	
    void Start()
    {
        // Taking magnitudes makes negative values set on the component behave like positive ones.
        rotationAcceleration = Mathf.Abs(rotationAcceleration);
        maxRotationSpeed = Mathf.Abs(maxRotationSpeed);
    }

    void Update()
    {
        float angle = this.gameObject.transform.rotation.z * 360.0f - 180.0f + 90.0f;

        if (0.0f > angle)
        {
            rotationSpeed += rotationAcceleration * Time.deltaTime;
        }
        else if (0.0f < angle)
        {
            rotationSpeed -= rotationAcceleration * Time.deltaTime;
        }

        // With acceleration 10 and the angle staying negative, the speed grows by 10 degrees/s
        // each second and reaches the default cap of 90 after 9 seconds.
        if (0.0f < rotationSpeed && maxRotationSpeed < rotationSpeed)
        {
            rotationSpeed = maxRotationSpeed;
        }
        else if (0.0f > rotationSpeed && -maxRotationSpeed > rotationSpeed)
        {
            rotationSpeed = -maxRotationSpeed;
        }
        
        this.gameObject.transform.Rotate(new Vector3(0.0f, 0.0f, rotationSpeed * Time.deltaTime));

        Debug.Log("Rot z: " + this.gameObject.transform.rotation.z);
        Debug.Log("Angle: " + angle);
        Debug.Log("Speed: " + rotationSpeed);
    }
}
