/*
 * Each physics step, turns a dial needle between minAngle and maxAngle. The reading comes from
 * wheel speed or, when an engine is set, from the engine value, which replaces the wheel reading.
 * The angle is capped at maxAngle, given about 3 degrees of random jitter and eased toward the
 * target.
 */
using UnityEngine;

public class VelocityMeter : MonoBehaviour {
    public GameObject meterArrow;
    public float minAngle;
    public float maxAngle;
    private float _degreesPerValue;

    public float MaxVelocity;
    
    public WheelCollider wheel;
    public EngineController engine;

    public float smooth = 1f;

    void Start()
    {
        this._degreesPerValue = (maxAngle - minAngle) / this.MaxVelocity;
    }
    
    void FixedUpdate()
    {
        if (this.meterArrow != null)
        {
            float ang = minAngle;
            if (wheel != null)
            {
                // rpm times circumference gives metres per minute, then *60/1000 gives km/h,
                // scaled by the wheel's world y scale.
                float v = wheel.rpm * wheel.radius * 2f * 3.14f * 60f / 1000 * wheel.transform.lossyScale.y;
                v = Mathf.Abs(v);
                ang = v * this._degreesPerValue + minAngle;
            }

            if (engine != null)
            {
                float rpm = Mathf.Abs( engine.CalcRPMValue());
                // The engine value is used as a fraction of the sweep, so 0.5 lands midway between
                // the two angles.
                ang = rpm * (maxAngle - minAngle) + minAngle;
            }

            ang = Mathf.Min(ang, maxAngle) + UnityEngine.Random.Range(-3f, 3f);

            // The lerp factor is deltaTime*smooth, and the negated z angle turns the needle
            // clockwise as the reading rises.
            this.meterArrow.transform.rotation = Quaternion.Lerp(meterArrow.transform.rotation, Quaternion.Euler(0,0,-ang), Time.deltaTime * smooth);
        }    
    }
}
