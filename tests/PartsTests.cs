/*
 * Tests four small scene components, each built by hand on bare GameObjects: the direction arrow,
 * the crash sound, the scene-loading button and the object enabler. Each test calls
 * EngineLoop.Start, steps frames where a component changes over time, and then checks transforms,
 * active flags or static state. Sound playback is checked by capturing what the sound code writes
 * to the console through Logged.
 */
using UnityEngine;
using Xunit;

public class PartsTests : SceneTest
{
    [Fact]
    public void Arrow_FollowsAtItsHeightTurnsToTheTargetAndHides()
    {
        var car = new GameObject("Car");
        var arrow = new GameObject("Arrow").AddComponent<DirectionArrowController>();
        arrow.transform.position = new Vector3(0, 2, 0);
        arrow.FollowObjcet = car;
        arrow.TargetObject = RaceScene.Child("Target", null, 10).transform;
        arrow.TargetObject.position = new Vector3(15, 2, 10);
        EngineLoop.Start();
        EngineLoop.Step();
        car.transform.position = new Vector3(5, 0, 0);
        // These are 300 steps at the 0.02 s frame time that SceneTest sets, giving the arrow time
        // to settle after the car moves.
        Steps(300);

        Assert.Equal(new Vector3(5, 2, 0), arrow.transform.position);
        // From (5, 2, 0) to the target at (15, 2, 10) the offset is (10, 0, 10), so the unit
        // forward is about (0.707, 0, 0.707). It is compared to two decimals.
        Assert.Equal(0.707f, arrow.transform.forward.x, 2);
        Assert.Equal(0.707f, arrow.transform.forward.z, 2);
        arrow.setArrowActivated(false);
        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void CrashSound_PlaysAClipWhereItStandsAtGameVolume()
    {
        new GameObject("Sound").AddComponent<SoundManager>();
        var crash = new GameObject("Wall").AddComponent<CrashSoundController>();
        crash.transform.position = new Vector3(1, 2, 3);
        crash.CrashSounds = new[] { new AudioClip { name = "bang" } };
        EngineLoop.Start();
        Assert.Contains("Play bang at (1.0, 2.0, 3.0), volume 1", Logged(() => crash.gameObject.SendMessage("OnTriggerEnter")));

        // Muting game sound leaves the clip playing at the same place, only at volume 0.
        SoundManager.instance.GameSoundMuted = true;
        Assert.Contains("volume 0", Logged(() => crash.gameObject.SendMessage("OnTriggerEnter")));
    }

    [Fact]
    public void SceneButton_LoadsItsSceneAndSetsTheMenuStateUnlessNone()
    {
        MApplication.MenuState = Constants.MenuState.MAIN;
        var button = new GameObject("Button").AddComponent<LoadSceneButtonController>();
        button.SceneToLoad = Constants.Scenes.Menu;
        // MenuState is left unset on the button here, and MApplication.MenuState stays MAIN, so
        // that default leaves the menu state alone.
        button.Click();
        Assert.Equal(("Menu", Constants.MenuState.MAIN), (Application.loadedLevelName, MApplication.MenuState));

        button.SceneToLoad = Constants.Scenes.Race;
        button.MenuState = Constants.MenuState.LEVELS;
        button.Click();
        Assert.Equal(("Race", Constants.MenuState.LEVELS), (Application.loadedLevelName, MApplication.MenuState));
    }

    [Fact]
    public void ObjectEnabler_ActivatesItsTargetWhereOneIsSet()
    {
        var target = new GameObject("Panel");
        target.SetActive(false);
        new GameObject("Enabler").AddComponent<ObjectEnabler>().ToEnableObject = target;
        // An enabler with no target sits beside the real one, so Start must pass over a missing
        // ToEnableObject without failing.
        new GameObject("Empty enabler").AddComponent<ObjectEnabler>();
        EngineLoop.Start();
        Assert.True(target.activeSelf);
    }
}
