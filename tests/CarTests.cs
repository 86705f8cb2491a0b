using System;
using System.Collections.Generic;
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

public class CarTests : SceneTest
{
    private static CarControl Car()
    {
        var car = RaceScene.Car("Player", 1000).GetComponent<CarControl>();
        EngineLoop.Start();
        return car;
    }

    private static void AssertControl(CarControl car, int gear, float steer, float motor, float brake, float handbrake)
    {
        Assert.Equal((gear, steer, motor, brake, handbrake), (car.gearInput, car.steerInput, car.motorInput, car.brakeInput, car.handbrakeInput));
    }

    // The on-screen pedals' SendInput, or CarController's with the Vertical axis split as
    // ControlFromCpi splits it.
    private static bool Drive(bool pedals, CarControl car, bool reverseRequiresStop, bool brakeRelease, float vertical)
    {
        Axes(0, vertical, 0);
        return pedals
            ? SphereMove.SendInput(car, reverseRequiresStop, brakeRelease)
            : car.GetComponent<CarController>().SendInput(reverseRequiresStop, brakeRelease, 0, Math.Max(vertical, 0), Math.Max(-vertical, 0), 0);
    }

    private static EngineController Engine(params WheelCollider[] wheels)
    {
        var engine = new GameObject("Engine").AddComponent<EngineController>();
        engine.maxTorque = 100;
        engine.maxRpm = 2000;
        engine.engineTorqueCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        engine.gearBox = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.6f));
        engine.throttleWheels = wheels;
        engine.setThrottle(1);
        return engine;
    }

    [Fact]
    public void DrivingInput_MapsTheAxesWithADeadZoneOf03()
    {
        var car = Car();
        car.GetComponent<CarController>().ReadInput = true;
        Axes(0.5f, -0.6f, 1);
        EngineLoop.Step();
        AssertControl(car, -1, 0.5f, 0.6f, 0, 1);

        Axes(0.25f, 0.8f, 0);
        EngineLoop.Step();
        AssertControl(car, 1, 0, 0.8f, 0, 0);
    }

    [Fact]
    public void Pedals_SetTheVerticalAxisAndSendInputMapsWithADeadZoneOf07()
    {
        var pedals = new GameObject("Pedals").AddComponent<SphereMove>();
        var car = Car();
        pedals.ThrottleDown = pedals.BreakDown = true;
        EngineLoop.Step();
        Assert.Equal(1, CrossPlatformInputManager.GetAxis("Vertical"));

        pedals.ThrottleDown = false;
        EngineLoop.Step();
        Input.SetAxis("Horizontal", 0.8f);
        SphereMove.SendInput(car, false, true);
        AssertControl(car, -1, 0.8f, 1, 0, 0);

        Input.SetAxis("Horizontal", 0.5f);
        SphereMove.SendInput(car, false, true);
        Assert.Equal(0, car.steerInput);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ReverseWithoutStop_BrakeBacksUpAtAStandstillAndBrakesWhileRolling(bool pedals)
    {
        var car = Car();
        Assert.False(Drive(pedals, car, false, true, -0.5f));
        AssertControl(car, -1, 0, 0.5f, 0, 0);

        car.rigidbody.velocity = new Vector3(0, 0, 5);
        Drive(pedals, car, false, false, -0.5f);
        AssertControl(car, 1, 0, 0, 0.5f, 0);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ReverseNeedsStop_ReleasedAtAStandstillThenPedalsSwapAndBrakingClearsTheRelease(bool pedals)
    {
        var car = Car();
        car.rigidbody.velocity = new Vector3(0, 0, 5);
        Assert.False(Drive(pedals, car, true, true, -0.5f));
        AssertControl(car, 1, 0, 0, 0.5f, 0);

        car.rigidbody.velocity = new Vector3(0, 0, 0);
        Assert.True(Drive(pedals, car, true, false, 0));
        AssertControl(car, 0, 0, 0, 0, 0);
        Assert.True(Drive(pedals, car, true, true, -0.5f));
        AssertControl(car, -1, 0, 0.5f, 0, 0);

        car.rigidbody.velocity = new Vector3(0, 0, -5);
        Assert.False(Drive(pedals, car, true, true, 0.5f));
        AssertControl(car, -1, 0, 0, 0.5f, 0);
    }

    [Fact]
    public void RivalDriver_SteersToEachWaypointInTurnAndBrakesAfterTheLast()
    {
        var rival = RaceScene.Car("Enemy", 1500);
        rival.transform.position = new Vector3(10, 0, 0);
        var driver = rival.AddComponent<SmartAICar2_4>();
        driver.waypoints = new List<Transform> { RaceScene.Child("A", null, 100).transform, RaceScene.Child("B", null, 98).transform };
        driver.waypoints[1].position = new Vector3(50, 0, 98);
        var car = rival.GetComponent<CarControl>();
        EngineLoop.Start();
        EngineLoop.Step();
        Assert.InRange(car.steerInput, -0.2f, -0.05f);
        Assert.Equal(1, car.motorInput);

        rival.transform.position = new Vector3(0, 0, 98);
        EngineLoop.Step();
        Assert.Equal(1, car.steerInput, 3);

        rival.transform.position = driver.waypoints[1].position;
        car.rigidbody.velocity = new Vector3(0, 0, 10);
        EngineLoop.Step();
        AssertControl(car, 1, 0, 0, 1, 0);

        car.rigidbody.velocity = new Vector3(0, 0, 0);
        EngineLoop.Step();
        AssertControl(car, 1, 0, 0, 1, 0);
    }

    [Fact]
    public void Engine_ShiftsUpPast07DrivesTheWheelsAndShowsItsPanel()
    {
        var wheel = new GameObject("Wheel").AddComponent<WheelCollider>();
        var engine = Engine(wheel);
        engine.engineSource = engine.gameObject.AddComponent<AudioSource>();
        engine.smoke = new GameObject("Smoke");
        engine.GUIenabled = true;
        // 300 x 1 x 5 / 2000 = 0.75, so up to the second gear: 0.45.
        wheel.rpm = -300;
        EngineLoop.Start();
        var panel = Logged(EngineLoop.Step);

        Assert.Equal(-60, wheel.motorTorque, 3);
        Assert.Equal(0.45f * 0.8f + 0.2f + 0.2f, engine.engineSource.pitch, 3);
        Assert.True(engine.smoke.activeSelf);
        Assert.Contains("Gear = 2", panel);
    }

    [Fact]
    public void Engine_ShiftsDownBelow04OnlyWhenAutomaticAndGearsIntoAndOutOfReverse()
    {
        var wheel = new GameObject("Wheel").AddComponent<WheelCollider>();
        var engine = Engine(wheel);
        wheel.rpm = -300;
        EngineLoop.Start();
        EngineLoop.Step();
        engine.isAutomaticGearBox = false;
        wheel.rpm = -100;
        EngineLoop.Step();
        Assert.Equal(-60, wheel.motorTorque, 3);

        engine.isAutomaticGearBox = true;
        EngineLoop.Step();
        Assert.Equal(-100, wheel.motorTorque, 3);

        engine.isAutomaticGearBox = false;
        wheel.rpm = -300;
        EngineLoop.Step();
        Assert.Equal(-100, wheel.motorTorque, 3);

        Assert.Equal(-1, engine.GearDown());
        EngineLoop.Step();
        Assert.Equal(250, wheel.motorTorque, 3);
        Assert.Equal(0, engine.GearUp());
        Assert.Equal(1, engine.GearUp());
    }

    [Fact]
    public void Engine_WithoutThrottleWheelsThrowsAtStart()
    {
        Engine();
        EngineLoop.Start();
        Assert.Equal("Set throttle wheels", Assert.Throws<Exception>(EngineLoop.Step).Message);
    }

    [Fact]
    public void Speedometer_NeedleFromWheelSpeedOrTheEngineCappedAtMax()
    {
        var meter = new GameObject("Meter").AddComponent<VelocityMeter>();
        meter.meterArrow = new GameObject("Needle");
        meter.maxAngle = 90;
        meter.MaxVelocity = 60;
        meter.smooth = 50;
        meter.wheel = new GameObject("Wheel").AddComponent<WheelCollider>();
        // 100 x 0.5 x 2 x 3.14 x 60 / 1000 = 18.84 km/h at 1.5 degrees each, give or take 3.
        meter.wheel.rpm = 100;
        EngineLoop.Start();
        EngineLoop.Step();
        Assert.InRange(NeedleAngle(meter), 25.2f, 31.3f);

        var engineWheel = new GameObject("Driven wheel").AddComponent<WheelCollider>();
        engineWheel.rpm = -1000;
        meter.engine = Engine(engineWheel);
        EngineLoop.Step();
        Assert.InRange(NeedleAngle(meter), 86.9f, 93.1f);
    }

    private static double NeedleAngle(VelocityMeter meter)
    {
        var needle = meter.meterArrow.transform.rotation * Vector3.up;
        return Math.Atan2(needle.x, needle.y) * 180 / Math.PI;
    }

    [Fact]
    public void Wheels_GetTheSteerAngleAndBrakeTorqueEach()
    {
        var wheels = new[] { new GameObject("Left").AddComponent<WheelCollider>(), new GameObject("Right").AddComponent<WheelCollider>() };
        var steering = new GameObject("Steering").AddComponent<SteerWheelController>();
        steering.SteeringWheels = wheels;
        steering.SteerAngle(20);
        var brakes = new GameObject("Brakes").AddComponent<BrakesController>();
        brakes.BrakeWheels = wheels;
        brakes.SetBrakeTorque(300);

        Assert.All(wheels, wheel => Assert.Equal((20f, 300f), (wheel.steerAngle, wheel.brakeTorque)));
    }
}
