/*
 * Tests the race as RaceScene wires it: level start, the clock, checkpoints and the finish, star
 * scoring, collision damage on the HP bar, and the triggers that lose the round. The helpers read
 * the HUD, count lit stars, pick levels and checkpoints, and send collision and trigger messages.
 * Most tests need EngineLoop.Start and at least one Step before the race state exists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The race scene as the example wires it.
public class RaceTests : SceneTest
{
    private readonly RaceScene _race;

    public RaceTests()
    {
        _race = new RaceScene();
    }

    private UIGame Hud
    {
        get { return _race.UiGame; }
    }

    private int StarsLit
    {
        get { return Hud.WinnerStarsController.Stars.Count(star => star.activeSelf); }
    }

    private LevelController Level(int number)
    {
        // The number is 1-based. Inactive children are included, because levels other than the
        // current one are deactivated.
        return _race.GameController.GetComponentsInChildren<LevelController>(true)[number - 1];
    }

    private WayPointTrigger[] Checkpoints()
    {
        return Level(1).Waypoints.GetComponentsInChildren<WayPointTrigger>(true);
    }

    private static void Hit(GameObject car, float speed, GameObject other)
    {
        // The speed is the z of the vector that the Collision carries with the other object.
        car.SendMessage("OnCollisionEnter", new Collision(new Vector3(0, 0, speed), other));
    }

    [Fact]
    public void RaceStart_InitialisesTheCurrentLevelAndPlacesTheCarsAgainLater()
    {
        MApplication.CurrentLevel = 2;
        EngineLoop.Start();
        // Sound is muted after Start but before the first Step, so the later check shows that
        // starting the race turns game sound back on.
        SoundManager.instance.GameSoundMuted = true;
        EngineLoop.Step();
        // Moving the rival away makes the later position check prove that the rival is placed
        // again, not that it was already there.
        _race.Rival.transform.position = new Vector3(50, 0, 50);

        Assert.True(Level(2).gameObject.activeSelf);
        Assert.False(Level(1).gameObject.activeSelf);
        Assert.Equal("11:59", Hud.TimeText.text);
        // GetComponentsInChildren includes the Waypoints transform itself first, so Skip(1) leaves
        // only the child waypoints.
        Assert.Equal(Level(2).Waypoints.GetComponentsInChildren<Transform>().Skip(1), _race.GameController.AI.waypoints);
        Assert.Same(_race.Rival.transform, _race.GameController.DirectionArrowController.TargetObject);
        Assert.False(SoundManager.instance.GameSoundMuted);
        Assert.NotEqual(Level(2).PlayerStartPosition.position, _race.Player.transform.position);

        // The cars are not yet at their starts after the first Step, only after a few more frames.
        Steps(4);
        Assert.Equal(Level(2).PlayerStartPosition.position, _race.Player.transform.position);
        Assert.Equal(Level(2).AiStartPosition.position, _race.Rival.transform.position);
    }

    [Fact]
    public void LevelWithoutRivalStart_DisablesTheRival()
    {
        Level(1).AiStartPosition = null;
        EngineLoop.Start();
        EngineLoop.Step();

        Assert.False(_race.GameController.AI.enabled);
    }

    [Fact]
    public void Clock_ShowsTimeLeftAndLosesTheRoundAtZero()
    {
        EngineLoop.Start();
        EngineLoop.Step();
        // A 700 s limit minus one 0.02 s frame leaves 699.98 s, which shows as 11:39, so partial
        // seconds are dropped.
        Assert.Equal("11:39", Hud.TimeText.text);
        Assert.Equal(1, Hud.ProgressBar.fillAmount);

        // One 700 s frame uses up the whole limit, so the clock reads zero, the lose panel opens
        // and time is paused.
        Time.deltaTime = 700;
        EngineLoop.Step();
        Assert.Equal("00:00", Hud.TimeText.text);
        Assert.True(Hud.LoosePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Checkpoints_CountOnceForThePlayerAndTheLastWinsWithStarsCappedAtThree()
    {
        var checkpoints = Checkpoints();
        EngineLoop.Start();
        EngineLoop.Step();

        // Only the player consumes a checkpoint; the rival passing through leaves it active.
        Enter(checkpoints[0], _race.Rival);
        Assert.True(checkpoints[0].gameObject.activeSelf);
        Assert.Contains("Play checkpoint at (0.0, 0.0, 100.0), volume 1", Logged(() => Enter(checkpoints[0], _race.Player)));
        Assert.False(checkpoints[0].gameObject.activeSelf);
        Assert.Same(checkpoints[1].transform, _race.GameController.DirectionArrowController.TargetObject);

        // Entering an already-used checkpoint again changes nothing, and only the last one opens
        // the complete panel.
        Enter(checkpoints[0], _race.Player);
        Enter(checkpoints[1], _race.Player);
        Assert.False(Hud.CompletePanel.activeSelf);
        Enter(checkpoints[2], _race.Player);
        Assert.True(Hud.CompletePanel.activeSelf);
        // With about 700 of 700 s left, the score is near 8 stars, capped at the three there are.
        Assert.Equal(3, StarsLit);
    }

    [Fact]
    public void Stars_FollowTheFractionOfTimeLeft()
    {
        EngineLoop.Start();
        Time.deltaTime = 500;
        EngineLoop.Step();
        // 200 of 700 seconds left: 8 x 200 / 700 = 2.29 stars.
        Assert.Equal(2.2857f / 3, Hud.ProgressBar.fillAmount, 3);

        foreach (var checkpoint in Checkpoints())
            Enter(checkpoint, _race.Player);
        // The 2.29 stars from the time left light 2, so the fraction is dropped.
        Assert.Equal(2, StarsLit);
    }

    [Fact]
    public void RivalFinish_CostsOneStar()
    {
        var finish = Level(1).Waypoints.GetComponentsInChildren<FinishWaypoint>(true)[0];
        EngineLoop.Start();
        Enter(finish, _race.Player);
        EngineLoop.Step();
        Assert.Equal(1, Hud.ProgressBar.fillAmount);

        // A rival reaching the finish takes one star off: 3 becomes 2, or 2/3 of the bar.
        Enter(finish, _race.Rival);
        EngineLoop.Step();
        Assert.Equal(2 / 3f, Hud.ProgressBar.fillAmount, 3);
    }

    [Fact]
    public void Crash_WeighsTheMassesOnTheHpBarAndWreckingTheRivalWins()
    {
        EngineLoop.Start();
        EngineLoop.Step();
        // 40 x 1000 / (1000 + 1500) = 16.
        Hit(_race.Player, 40, _race.Rival);
        // Damage of 16 on a bar of 100 leaves 0.84.
        Assert.Equal(0.84f, Hud.HpBar.fillAmount, 3);

        Hit(_race.Rival, 300, _race.Player);
        Assert.True(Hud.CompletePanel.activeSelf);
        Assert.Equal(3, StarsLit);
    }

    [Fact]
    public void Crash_HitsOf5AreFreeOnlyRigidbodiesWeighAndBelowZeroLoses()
    {
        EngineLoop.Start();
        // 12.5 × 1000 / 2500 gives exactly 5, which costs nothing.
        Hit(_race.Player, 12.5f, _race.Rival);
        Assert.Equal(1, Hud.HpBar.fillAmount);

        // A checkpoint has no Rigidbody to weigh, so the full 10 counts, and 0.9 remains.
        Hit(_race.Player, 10, Checkpoints()[0].gameObject);
        Assert.Equal(0.9f, Hud.HpBar.fillAmount, 3);
        Assert.False(Hud.LoosePanel.activeSelf);

        // 250 × 1000 / 2500 = 100, which is more than the 90 left, so the HP goes below zero and
        // the round is lost.
        Hit(_race.Player, 250, _race.Rival);
        Assert.True(Hud.LoosePanel.activeSelf);
    }

    [Fact]
    public void DeadlyZones_DeathTriggerTakesThePlayerAndLooseTriggerAnything()
    {
        var death = new GameObject("Cliff").AddComponent<DeathTrigger>();
        death.UiGame = Hud;
        Enter(death, _race.Rival);
        Assert.False(Hud.LoosePanel.activeSelf);
        Enter(death, _race.Player);
        Assert.True(Hud.LoosePanel.activeSelf);

        // The panel is closed again so the next check shows only the LooseTrigger's effect.
        Hud.LoosePanel.SetActive(false);
        var water = new GameObject("Water").AddComponent<LooseTrigger>();
        water.UiGame = Hud;
        Enter(water, _race.Rival);
        Assert.True(Hud.LoosePanel.activeSelf);
    }

    [Fact]
    public void WinnerStars_LightTheFirstOnesUpToAllThereAre()
    {
        var stars = Hud.WinnerStarsController;
        Hud.CompletePanel.SetActive(true);
        stars.SetStars(0);
        Assert.Equal(0, StarsLit);
        stars.SetStars(2);
        Assert.Equal(new[] { true, true, false }, stars.Stars.Select(star => star.activeSelf));
        // Asking for more stars than exist lights all three and ignores the rest.
        stars.SetStars(5);
        Assert.Equal(3, StarsLit);
    }
}
