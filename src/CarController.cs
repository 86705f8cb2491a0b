/*
 * Turns player axis input into drive commands for a sibling CarControl component. Each frame, when
 * ReadInput is set, Update reads the steering, pedal and handbrake axes and hands them to
 * SendInput. SendInput picks a gear from the body's velocity, then writes steer, motor, brake and
 * handbrake values onto CarControl. It returns the updated brake-release flag, which Update
 * discards, so a caller using the stop-before-reverse mode must keep that flag and pass it back.
 */
using System;
using UnitySampleAssets.CrossPlatformInput;
using UnityEngine;

public class CarController : MonoBehaviour
{

    /// <summary>
    /// Serves as a threshold on squared speeds and also on raw speed and pedal values; on a squared
    /// speed, 0.2 means roughly 0.45 units per second.
    /// </summary>
    static float GEARSPEEDMIN = 0.2f;
    public bool ReadInput = false;
    private CarControl _carControl;

    private void Awake()
    {
        _carControl = GetComponent<CarControl>();
        if (_carControl == null)
            Debug.LogError("CarControl component is not specified.");
    }

    private void Update()
    {
        if (ReadInput)
        {
            ControlFromCpi(false, true);
        }
    }
    
    public void ControlFromCpi(
                               bool reverseRequiresStop,
                               bool brakeRelease) 
    {
        if (_carControl)
        {
            //read the input vector
            float x = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Horizontal"), -1, 1);
            // Dead zone: 0.25 becomes 0, while 0.35 passes through unchanged.
            x = Math.Abs(x) < .3f ? 0 : x;


            //THESE IMPLICITLY CLAMP
            float throttle = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Vertical"), 0, 1);
            // A single Vertical axis drives both pedals; -0.6 gives throttle 0 and brake 0.6.
            float brake = -1 * Mathf.Clamp(CrossPlatformInputManager.GetAxis("Vertical"), -1, 0); //invert it!
            float handBrake = Mathf.Clamp(Input.GetAxis("Jump"), 0, 1);

            SendInput(reverseRequiresStop, brakeRelease, x, throttle, brake, handBrake);

        }
    }

    public bool SendInput(bool reverseRequiresStop, bool brakeRelease, float x, float throttle, float brake, float handBrake)
    {
        if (_carControl == null)
            Debug.LogError("CarControl component is not specified.");
        //compute velocity along vectors
        float forwardSpeed = Vector3.Dot(_carControl.rigidbody.velocity, _carControl.transform.forward);
        float sideSpeed = Vector3.Dot(_carControl.rigidbody.velocity, _carControl.transform.right);
        float angularSpeed = _carControl.rigidbody.angularVelocity.magnitude;

        float forwardSpeed2 = forwardSpeed * forwardSpeed;
        float sideSpeed2 = sideSpeed * sideSpeed;

        float motorInput = 0;
        float brakeInput = 0;

        //DO GEAR UPDATE

        if (reverseRequiresStop)
        {
            // Nearly stopped with no pedal pressed, the car drops to neutral and re-arms brake
            // release, so the next pedal press chooses the direction.
            if (forwardSpeed2 < GEARSPEEDMIN && throttle == 0 && brake == 0)
            {
                brakeRelease = true;
                _carControl.gearInput = 0;
            }

            if (brakeRelease)
            {
                if (forwardSpeed2 < GEARSPEEDMIN)
                {
                    if (brake > 0) _carControl.gearInput = -1;
                    if (throttle > 0) _carControl.gearInput = 1;
                }
                else
                    //ok, we're rolling, let's see if we're trying to change gears
                    if (sideSpeed2 < GEARSPEEDMIN && angularSpeed < GEARSPEEDMIN)
                    //alright, if we're not angularly hosed
                    {
                        //we're not sliding,
                        //if we're trying to hit the gas while reverse, then we want to go forward
                        if (forwardSpeed > 0 && _carControl.gearInput <= 0)
                            if (throttle > 0 || brake > 0) _carControl.gearInput = 1;
                        if (forwardSpeed < 0 && _carControl.gearInput >= 0)
                            if (throttle > 0 || brake > 0) _carControl.gearInput = -1;
                    }
            }

            // In reverse the pedals swap roles, so the brake pedal powers the car and the throttle
            // slows it.
            if (_carControl.gearInput < 0)
            {
                motorInput = brake;
                brakeInput = throttle;
            }
            else
            {
                motorInput = throttle;
                brakeInput = brake;
            }

            // Any braking clears the flag, so gears stay fixed until the car stops again.
            if (brakeInput > 0)
                brakeRelease = false;
        }
        else
        {
            //reverse doesn't require stop
            if (forwardSpeed > GEARSPEEDMIN)
            {
                _carControl.gearInput = 1;
                motorInput = throttle;
                brakeInput = brake;
            }
            else if (forwardSpeed <= GEARSPEEDMIN && brake > GEARSPEEDMIN)
            {
                // Below the speed threshold with the brake held, the car selects reverse and uses
                // the brake pedal as motor power, with no braking.
                _carControl.gearInput = -1;
                motorInput = brake;
                brakeInput = 0;
            }
            else if (throttle > GEARSPEEDMIN && brake <= 0)
            {
                _carControl.gearInput = 1;
                motorInput = throttle;
                brakeInput = 0;
            }
            else
                _carControl.gearInput = 
                    throttle > GEARSPEEDMIN 
                    ? 1 
                    : brake > GEARSPEEDMIN ? -1 : 0;

            brakeRelease = false;
        }


        
        _carControl.steerInput = x;


        _carControl.motorInput = motorInput;
        _carControl.brakeInput = brakeInput;
        _carControl.handbrakeInput = handBrake;

        // The caller stores this value and passes it back on the next call.
        return brakeRelease;
    }
}
