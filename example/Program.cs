// The start: builds in code what the race scene would hold, then plays the engine's and the
// physics' part on the engine stand-in. Every number it prints is computed by src/.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

MApplication.CurrentLevel = args.Length > 0 ? int.Parse(args[0]) : 1;
var race = new RaceScene();
var pedals = race.Player.GetComponent<SphereMove>();

EngineLoop.Start();
pedals.ThrottleDown = true;
for (int step = 1; step <= 50; step++)
{
    EngineLoop.Step();
    if (step % 25 == 0)
        race.Show("Throttle held, step " + step);
}
pedals.ThrottleDown = false;

race.Player.SendMessage("OnCollisionEnter", new Collision(new Vector3(0, 0, 30), race.Rival));
race.Show("The rival hits the player at 30");

var level = race.GameController.GetComponentsInChildren<LevelController>(true)[MApplication.CurrentLevel - 1];
foreach (var checkpoint in level.Waypoints.GetComponentsInChildren<WayPointTrigger>())
{
    race.Player.transform.position = checkpoint.transform.position;
    checkpoint.gameObject.SendMessage("OnTriggerEnter", race.Player.GetComponent<Collider>());
    EngineLoop.Step();
    race.Show("Player at " + checkpoint.gameObject.name);
}

Console.WriteLine("Complete panel up: " + race.UiGame.CompletePanel.activeSelf + ", lose panel up: " + race.UiGame.LoosePanel.activeSelf
    + ", stars lit: " + race.UiGame.WinnerStarsController.Stars.Count(star => star.activeSelf));

// The race scene, wired as the inspector would wire it: two levels under the GameController.
public class RaceScene
{
    public readonly UIGame UiGame;
    public readonly GameObject Player;
    public readonly GameObject Rival;
    public readonly GameController GameController;

    public RaceScene()
    {
        new GameObject("SoundManager").AddComponent<SoundManager>();

        UiGame = new GameObject("HUD").AddComponent<UIGame>();
        UiGame.TimeText = Child("Time", UiGame.transform, 0).AddComponent<Text>();
        UiGame.HpBar = Child("HP", UiGame.transform, 0).AddComponent<Image>();
        UiGame.ProgressBar = Child("Stars", UiGame.transform, 0).AddComponent<Image>();
        UiGame.LoosePanel = Child("Lose panel", UiGame.transform, 0);
        UiGame.LoosePanel.SetActive(false);
        UiGame.CompletePanel = Child("Complete panel", UiGame.transform, 0);
        UiGame.WinnerStarsController = UiGame.CompletePanel.AddComponent<WinnerStarsController>();
        UiGame.WinnerStarsController.Stars = new[] { 1, 2, 3 }.Select(i => Child("Star " + i, UiGame.CompletePanel.transform, 0)).ToArray();
        UiGame.CompletePanel.SetActive(false);

        Player = Car("Player", 1000);
        Player.GetComponent<CarController>().ReadInput = true;
        Player.AddComponent<PlayerHPController>().UiGame = UiGame;
        Player.AddComponent<SphereMove>();

        GameController = new GameObject("GameController").AddComponent<GameController>();
        GameController.UiGame = UiGame;
        GameController.Player = Player;

        Rival = Car("Enemy", 1500);
        GameController.AI = Rival.AddComponent<SmartAICar2_4>();
        Rival.AddComponent<EnemyController>().GameController = GameController;

        var arrow = new GameObject("Arrow");
        arrow.transform.position = new Vector3(0, 3, 0);
        GameController.DirectionArrowController = arrow.AddComponent<DirectionArrowController>();
        GameController.DirectionArrowController.FollowObjcet = Player;

        for (int number = 1; number <= 2; number++)
        {
            var level = Child("Level " + number, GameController.transform, 0).AddComponent<LevelController>();
            level.GameController = GameController;
            level.PlayerStartPosition = Child("Player start", level.transform, 0).transform;
            level.PlayerStartPosition.position = new Vector3(-3, 0, 0);
            level.AiStartPosition = Child("Rival start", level.transform, 0).transform;
            level.AiStartPosition.position = new Vector3(3, 0, 0);
            level.Waypoints = Child("Waypoints", level.transform, 0).transform;
            for (int i = 1; i <= number + 2; i++)
            {
                var checkpoint = Child("Checkpoint " + i, level.Waypoints, 100 * i).AddComponent<WayPointTrigger>();
                checkpoint.LevelController = level;
                checkpoint.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "checkpoint" };
            }
            Child("Finish", level.Waypoints, 100 * (number + 3)).AddComponent<FinishWaypoint>().LevelController = level;
            level.gameObject.SetActive(false);
        }
    }

    public static GameObject Car(string tag, float mass)
    {
        var car = new GameObject(tag);
        car.tag = tag;
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>().mass = mass;
        car.AddComponent<CarControl>();
        car.AddComponent<CarController>();
        return car;
    }

    // A child object standing z metres ahead on the track.
    public static GameObject Child(string name, Transform parent, float z)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        child.transform.position = new Vector3(0, 0, z);
        return child;
    }

    public void Show(string when)
    {
        Console.WriteLine(when + ": time " + UiGame.TimeText.text + ", stars bar " + UiGame.ProgressBar.fillAmount + ", HP bar " + UiGame.HpBar.fillAmount
            + ", arrow on " + GameController.DirectionArrowController.TargetObject.gameObject.name);
        foreach (var car in new[] { Player, Rival })
        {
            var control = car.GetComponent<CarControl>();
            Console.WriteLine("  " + car.name + ": gear " + control.gearInput + ", steer " + control.steerInput + ", motor " + control.motorInput
                + ", brake " + control.brakeInput + ", handbrake " + control.handbrakeInput);
        }
    }
}
