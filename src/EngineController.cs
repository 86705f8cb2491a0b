/*
 * Drives the wheels from a throttle and gear state set by setThrottle, setReverse, GearUp and
 * GearDown. Each physics step, FixedUpdate reads the first throttle wheel's rpm, normalises it,
 * and may shift one gear automatically. It then sets the engine pitch and smoke, and applies
 * torque split evenly across all throttle wheels. The gear ratios are the values of the gearBox
 * curve's keys, indexed by currentGear.
 */
using UnityEngine;
using System;

public class EngineController : MonoBehaviour
{
    public float reverseGearRatio = 2.5f;
    private float torqueCoef = 1;
    private float gearCoef = 5;
    public bool isAutomaticGearBox = true;
    public bool GUIenabled = false;

    public float maxTorque;
    public float maxRpm;
    public AnimationCurve engineTorqueCurve;
    public AnimationCurve gearBox;
    public WheelCollider[] throttleWheels;
    private WheelCollider mainWheel;
    public AudioSource engineSource;
    public GameObject smoke;

    private bool reverse;
    private int currentGear;
    private float currentRpmValue;
    private float throttle;
    private float torque;

    private void Start()
    {
        if (throttleWheels.Length < 1)
        {
            throw new Exception("Set throttle wheels");
        }
        // Only this wheel's rpm feeds the engine rpm, so Start must run before FixedUpdate or
        // OnGUI.
        this.mainWheel = this.throttleWheels[0];
    }

    /// <summary>
    /// The result is negated because torque is applied as negative motorTorque, so forward wheel
    /// rpm is negative. Example: wheel rpm -100, ratio 1.4, gearCoef 5, maxRpm 1000 gives 0.7.
    /// </summary>
    public float CalcRPMValue()
    {
        return -((this.mainWheel.rpm * ((this.reverse ? -1 * this.reverseGearRatio : 1 * gearBox.keys[this.currentGear].value)) * gearCoef) / this.maxRpm);
    }

    private void FixedUpdate()
    {
        currentRpmValue = CalcRPMValue();

        // Переключение КПП
        if ((currentRpmValue > 0.7f) && (currentGear < gearBox.length - 1) && isAutomaticGearBox)
        {
            // Recalculating after a shift lets pitch and torque use the new ratio in the same
            // step; at most one shift happens per step.
            currentGear++;
            currentRpmValue = CalcRPMValue();
        }
        else if ((currentRpmValue < 0.4f) && (currentGear > 0) && isAutomaticGearBox)
        {
            currentGear--;
            currentRpmValue = CalcRPMValue();
        }

        // Движок - звуки
        if (engineSource != null)
        {
            // Example: rpm 0.5 and throttle 1 give 0.4 + 0.2 + 0.2 = 0.8.
            engineSource.pitch = (currentRpmValue) * 0.8f + 0.2f + throttle * 0.2f;
        }
        if (engineSource != null && engineSource.pitch < 0.2f)
        {
            engineSource.pitch = 0.2f;
        }

        // Дым из выхлопной трубы
        if (smoke != null)
        {
            smoke.SetActive((throttle > 0.5f));
        }

        // Какой крутящий момент?
        torque = (throttle)
            * maxTorque
            * (engineTorqueCurve.Evaluate(currentRpmValue)
                * torqueCoef)
                * (reverse ? -1 * reverseGearRatio : 1 * gearBox.keys[currentGear].value)
                * (1f / throttleWheels.Length);

        // Оказываем его на все колёса
        foreach (WheelCollider wheel in throttleWheels)
        {
            // The negative sign matches the sign convention in CalcRPMValue.
            wheel.motorTorque = -torque;
        }
    }

    public void setThrottle(float throttle)
    {
        this.throttle = throttle;
    }

    public void setReverse(bool isReverse)
    {
        this.reverse = isReverse;
    }

    void OnGUI()
    {
        if (GUIenabled)
        {
            GUI.color = Color.blue;
            GUI.Box(new Rect(48f, 10f, 500f, 30f), "Engine rpm = " + mainWheel.rpm);
            GUI.Box(new Rect(48f, 48f, 500f, 30f), "Gear ratio = " + (reverse ? -1 * reverseGearRatio : 1 * gearBox.keys[currentGear].value));

            GUI.color = Color.red;
            // Shown one-based, while currentGear is zero-based.
            GUI.Box(new Rect(48f, 125f, 500f, 30f), "Gear = " + (currentGear + 1));
            GUI.Box(new Rect(48f, 85f, 500f, 30f), "Torque = " + torque);
        }
    }

    //  Вернёт текущую передачу
    public int GearUp()
    {
        // Leaving reverse returns 0 and does not change currentGear.
        if (reverse)
        {
            reverse = !reverse;
            return 0;
        }
        if (currentGear < gearBox.length - 1)
        {
            currentGear++;
        }
        return currentGear;
    }

    public int GearDown()
    {
        if (currentGear > 0)
            currentGear--;
        else
        {
            // At the lowest gear, shifting down enters reverse and reports -1.
            reverse = true;
            return -1;
        }
        return currentGear;
    }

}
