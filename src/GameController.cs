/*
 * Runs a timed level. Start gives 680 plus 20 seconds per level, enables the matching
 * LevelController child and points the arrow at the AI car. Each physics step counts down,
 * refreshes the timer and star progress, and keeps calling Loose once time is out. Waypoint,
 * enemy-death and enemy-finish events from other scripts steer the arrow, end the level or cost
 * stars.
 */
using System.Linq;
using UnityEngine;

public class GameController : MonoBehaviour
{
    private int _waypointsToPass;
    public UIGame UiGame;
    public GameObject Player;
    public SmartAICar2_4 AI;
    public DirectionArrowController DirectionArrowController;
    private float _totalTimeGiven;
    private float _secondsLeft;
    private int _enemyFinishedCount;

    // Use this for initialization
    public void Start()
    {
        SoundManager.instance.GameSoundMuted = false;
        this._secondsLeft = 680 + MApplication.CurrentLevel*20;
        this._totalTimeGiven = this._secondsLeft;
        // CurrentLevel is 1-based and indexes child LevelControllers, including inactive ones, in
        // hierarchy order.
        var levelController = GetComponentsInChildren<LevelController>(true)[MApplication.CurrentLevel - 1];
        levelController.gameObject.SetActive(true);
        levelController.InitLevel();
        this.SetTarget(AI.transform);
    }

    void FixedUpdate()
    {
        // In FixedUpdate, Time.deltaTime returns the fixed step, so this subtracts one physics
        // step each call.
        this._secondsLeft -= Time.deltaTime;
        if (this._secondsLeft > 0)
        {
            this.UiGame.SetTime(Utils.createDateTime(this._secondsLeft));
        }
        else
        {
            this.UiGame.SetTime(Utils.createDateTime(0));
            UiGame.Loose();
        }

        UiGame.SetProgress(this.GetStarsCount()/3.0f);
    }

    public void EnemyDead()
    {
        UiGame.Complete(true, (int)GetStarsCount());
    }

    public void WaypointPassed(Transform nextWaypointPosition)
    {
        this.SetTarget(nextWaypointPosition);
    }

    public void LastWaypointPassed()
    {
        UiGame.Complete(true, (int) this.GetStarsCount());
    }

    public void SetTarget(Transform targetPosition)
    {
        this.DirectionArrowController.TargetObject = targetPosition;
    }

    public void EnemyFinished()
    {
        this._enemyFinishedCount++;
    }

    private float GetStarsCount()
    {
        // With 700 seconds given and 200 left, 8*200/700 is about 2.29, below the cap of 3. One
        // enemy finish leaves 1.29, and callers casting to int get 1 star. The result can go
        // negative.
        return Mathf.Min(3, 8*_secondsLeft/_totalTimeGiven) - _enemyFinishedCount;

    }
}
