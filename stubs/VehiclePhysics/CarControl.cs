// Plain stand-in for the vehicle physics package (its physics is not rebuilt): CarControl holds the
// inputs the scripts write, and CarMain is only the type SphereMove names.
using UnityEngine;

public class CarControl : MonoBehaviour
{
    public int gearInput;
    public float steerInput;
    public float motorInput;
    public float brakeInput;
    public float handbrakeInput;
}

public class CarMain : MonoBehaviour
{
}
