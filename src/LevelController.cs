/*
 * Sets up one level and tracks its checkpoints. InitLevel places the AI car, gives it the waypoint
 * transforms, finds the WayPointTrigger children and aims the arrow at the first. The AI and
 * player are placed again shortly after. Each trigger pass moves the arrow to the next trigger by
 * count, and after the last one GameController completes the level.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelController : MonoBehaviour
{
    private int _waypointsPassed = 0;
    public GameController GameController;
    private GameObject _player;
    private SmartAICar2_4 _ai;
    public Transform PlayerStartPosition;
    public Transform AiStartPosition;
    public Transform Waypoints;

    private int _waypoints;
    private WayPointTrigger[] _waypointTriggers;

    public void InitLevel()
    {
        gameObject.SetActive(true);
        this._ai = this.GameController.AI;
        if (AiStartPosition != null)
        {
            _ai.transform.position = AiStartPosition.position;
            this._ai.transform.rotation = this.AiStartPosition.rotation;
            // GetComponentsInChildren returns the Waypoints object itself first, so RemoveAt(0)
            // leaves only its descendants as AI waypoints.
            this._ai.waypoints = new List<Transform>(this.Waypoints.GetComponentsInChildren<Transform>());
            this._ai.waypoints.RemoveAt(0);
        }
        else
        {
            // Without an AI start point the AI car is disabled for this level.
            _ai.enabled = false;
        }

        this._player = this.GameController.Player;

        // Invoke finds MoveLater by name, so renaming that method silently stops the delayed
        // placement.
        Invoke("MoveLater", 0.1f);

        this._waypointTriggers = this.Waypoints.GetComponentsInChildren<WayPointTrigger>();

        // At least one WayPointTrigger must exist under Waypoints, or indexing 0 fails.
        this.GameController.SetTarget(this._waypointTriggers[0].transform);
    }

    void MoveLater()
    {
        if (AiStartPosition != null)
        {
            _ai.transform.position = AiStartPosition.position;
            this._ai.transform.rotation = this.AiStartPosition.rotation;
        }

        this._player.transform.position = this.PlayerStartPosition.position;
        this._player.transform.rotation = this.PlayerStartPosition.rotation;
    }

    public void WaypointPassed(WayPointTrigger wayPoint)
    {
        this._waypointsPassed += 1;
        // The next target comes from how many triggers have been passed, not which one. With 3
        // triggers, the first pass targets index 1, and the third calls LastWaypointPassed.
        if (this._waypointsPassed == this._waypointTriggers.Length)
        {
            this.GameController.LastWaypointPassed();
        }
        else
        {
            this.GameController.WaypointPassed(_waypointTriggers[_waypointsPassed].transform);
        }
    }

    public void EnemyFinished()
    {
        this.GameController.EnemyFinished();
    }
}
