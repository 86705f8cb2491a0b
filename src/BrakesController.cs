using UnityEngine;

public class BrakesController : MonoBehaviour
{
    public WheelCollider[] BrakeWheels;

    public void SetBrakeTorque(float brakeTorque)
    {
        foreach (WheelCollider wheel in BrakeWheels)
        {
            wheel.brakeTorque = brakeTorque;
        }
    }
}
