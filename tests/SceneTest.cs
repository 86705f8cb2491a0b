using System;
using System.IO;
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

// Time, MApplication, SoundManager.instance and the input axes are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in a scene of its own.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Application.LoadLevel("Race");
        Time.deltaTime = 0.02f;
        Time.timeScale = 1;
        MApplication.CurrentLevel = 1;
    }

    protected static void Steps(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Step();
    }

    protected static string Logged(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected static void Enter(Component trigger, GameObject other)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    // Vertical goes through the virtual axis that the on-screen pedals register, as it answers
    // for Input once registered.
    protected static void Axes(float horizontal, float vertical, float jump)
    {
        Input.SetAxis("Horizontal", horizontal);
        new CrossPlatformInputManager.VirtualAxis("Vertical", false).Update(vertical);
        Input.SetAxis("Jump", jump);
    }
}
