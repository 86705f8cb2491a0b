using System;
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;

public class SphereMove : MonoBehaviour
{
    public SteerWheelController SteerWheelController;
    public BrakesController BrakesController;
    public EngineController Engine;
    public WheelCollider ControlWheel;
    public CarControl CarControl;
    public CarMain CarMain;
    public float BrakeTorque;
    private Vector3 _center;
    private float _angle;
    private float _a = 5f;
    private float _b = 3f;
    private Vector3 _dir;
    public float Smooth = 1f;
    public float Speed = 1f;
    /// <summary>
    /// Static, so one virtual Vertical axis is shared by every instance and kept across scene
    /// loads; Start creates it only once.
    /// </summary>
    private static CrossPlatformInputManager.VirtualAxis _yAxis;

    void Start()
    {
        Debug.Log("Curr level = " + MApplication.CurrentLevel);

        _center = transform.position;

        if (_yAxis == null)
            _yAxis = new CrossPlatformInputManager.VirtualAxis("Vertical", false);
    }

    private void FixedUpdate()
    {
        // The axis is reset every physics step and then overridden by held buttons; throttle is
        // applied last, so it wins when both are held.
        _yAxis.Update(0);

        if (BreakDown)
        {
            _yAxis.Update(-1);
        }

        if (ThrottleDown)
        {
            _yAxis.Update(1);
        }
    }

    private void Throttle()
    {
    }

    private void Brake()
    {
        // Applies the configured BrakeTorque through BrakesController.
        BrakesController.SetBrakeTorque(BrakeTorque);
    }

    public bool MoveUp { get; set; }
    public bool MoveDown { get; set; }
    public bool ThrottleDown { get; set; }
    public bool BreakDown { get; set; }

    private const float GEARSPEEDMIN = 0.2f; // If average speed of car wheels is above this value, braking will not cause the car to go in reverse

    /// <summary>
    /// Returns the new brakeRelease; the caller must pass it back on the next call, because that
    /// flag carries the forced pause before reverse across frames.
    /// </summary>
    public static bool SendInput(CarControl Car, bool reverseRequiresStop, bool brakeRelease)
    {
        var turn = CrossPlatformInputManager.GetAxis("Horizontal");
        turn = Mathf.Clamp(turn, -1, 1);
        // Dead zone: anything under 0.7 either way is dropped, so 0.5 steers nothing while 0.8
        // passes unchanged.
        if (Math.Abs(turn) < 0.7f)
            turn = 0;

        var forward = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Vertical"), 0, 1);
        // Splits one axis into two non-negative inputs, so Vertical -0.6 gives forward 0 and back
        // 0.6.
        var back = -1*Mathf.Clamp(CrossPlatformInputManager.GetAxis("Vertical"), -1, 0);
        var handbrake = Mathf.Clamp(Input.GetAxis("Jump"), 0, 1);
        // Velocity is projected on the car's own axes; a negative forwardSpeed means moving
        // backwards.
        float forwardSpeed = Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward);
        float sideSpeed = Vector3.Dot(Car.rigidbody.velocity, Car.transform.right);
        var angularSpeed = Car.rigidbody.angularVelocity.magnitude;
        float forwardSpeed2 = forwardSpeed*forwardSpeed;
        float sideSpeed2 = sideSpeed*sideSpeed;
        float motor = 0f;
        float brake = 0f;

        // Realistic mode compares squared speed with 0.2, so anything below about 0.45 counts as
        // stationary.
        if (reverseRequiresStop)
        {
            // Change from forwards to reverse
            // So check if the car is stationary. And if so, then allow the player to set control to reverse.
            if ((forwardSpeed2 < GEARSPEEDMIN) && (forward == 0 && back == 0))
            {
                brakeRelease = true;
                Car.gearInput = 0;
            }

            // If brakeRelease==true then braking has stopped and they are ready to go into reverse or, if progressing forward and brakeRelease==false, do actually brake
            if (brakeRelease)
            {
                if (forwardSpeed2 < GEARSPEEDMIN)
                {
                    if (back > 0)
                    {
                        Car.gearInput = -1; // Go into reverse
                    }
                    if (forward > 0)
                    {
                        // Checked after reverse, so holding both keys selects forward.
                        Car.gearInput = 1; // Go above 0mph
                    }
                }
                else if ((sideSpeed2 < GEARSPEEDMIN) && (angularSpeed < GEARSPEEDMIN))
                {
                    // Stop the car from oscillating, which can easily happen when accelerating froward if you've only just gone into reverse, or 
                    // accelerating backwards if only just come off the brakes to go forwards
                    // Don't normally do this, but we must if the player has suddenly switched sides and wants to carry on reversing
                    // But cannot do it if car is turning on the spot!
                    if (forwardSpeed > 0 && Car.gearInput <= 0)
                    {
                        if (forward > 0 || back > 0)
                        {
                            Car.gearInput = 1; // Go forwards
                        }
                    }
                    if (forwardSpeed < 0 && Car.gearInput >= 0)
                    {
                        if (forward > 0 || back > 0)
                        {
                            Car.gearInput = -1; // Go into reverse
                        }
                    }
                }
            }

            // If going forwards and back==1, then it's the brake (and vice versa if going in reverse)

            if (Car.gearInput < 0)
            {
                motor = back;
                brake = forward;
            }
            else
            {
                motor = forward;
                brake = back;
            }

            // If the player is pressing the brake (which might be reverse), then don't let them reverse until the brake is let off
            if (brake > 0)
            {
                // If the player is braking then prevent reverese gear (to force a pause before going into reverse) 
                brakeRelease = false;
            }
        }
        else
        {
            // Alternative non-realistic input behavior - user now has independent forward/reverse car control mapped to up/down arrows
            // (acceleration and being able to brake out of reverse on a sliding halt are inaccurate on a car - but sometimes
            // it is nice for users to have more independent control and not to have the movement direction monkeyed with)
            if (forwardSpeed > GEARSPEEDMIN)
            {
                // This mode compares raw speed and raw input with GEARSPEEDMIN, not squared speed.
                Car.gearInput = 1;
                motor = forward;
                brake = back;
            }
            else if ((forwardSpeed <= GEARSPEEDMIN) && (back > GEARSPEEDMIN))
            {
                Car.gearInput = -1;
                motor = back;
                brake = 0;
            }
            else if ((forward > GEARSPEEDMIN) && (back <= 0))
            {
                // Break out of handbrake/sliding when no or only reverse input
                Car.gearInput = 1;
                motor = forward;
                brake = 0;
            }
            else if (forward <= GEARSPEEDMIN)
            {
                // Set directional state directly when stopped based on inputs
                Car.gearInput = back > GEARSPEEDMIN ? -1 : 0;
            }
            else
            {
                Car.gearInput = 1;
            }

            // This mode keeps no pending brake state, so it always returns false.
            brakeRelease = false;
        }

        // Update vars with values of this frame
        Car.steerInput = turn;
        // Written on every call, so motor and brake are sent as zero when no branch assigned them.
        Car.motorInput = motor;
        Car.brakeInput = brake;
        Car.handbrakeInput = handbrake;

        return brakeRelease;
    }
}
