/*
 * Applies one steering angle, in degrees, to every wheel collider in the steering array.
 */
using UnityEngine;

public class SteerWheelController : MonoBehaviour
{
    public WheelCollider[] SteeringWheels;

	public SteerWheelController ()
	{
	}

    public void SteerAngle(float steerAngle)
    {
        foreach (WheelCollider wheel in SteeringWheels)
        {
            wheel.steerAngle = steerAngle;
        }
    }
}
