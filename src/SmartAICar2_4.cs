using System.Collections.Generic;
using UnityEngine;

public class SmartAICar2_4 : MonoBehaviour
{
    public List<Transform> waypoints;
    public float ReachDistance = 5;
    private CarController _carController;
    private int _nextWaypoint;
    private bool _brakeRelease = true;

    void Awake()
    {
        _carController = GetComponent<CarController>();
    }

    void FixedUpdate()
    {
        if (_nextWaypoint < waypoints.Count && (waypoints[_nextWaypoint].position - transform.position).magnitude < ReachDistance)
        {
            _nextWaypoint++;
        }

        // Reverse requires a stop, so braking after the last waypoint holds the car instead of
        // backing it up.
        if (_nextWaypoint == waypoints.Count)
        {
            _brakeRelease = _carController.SendInput(true, _brakeRelease, 0, 0, 1, 0);
            return;
        }

        // Steers by the sine of the angle to the waypoint: its side, and more the further off it is.
        Vector3 toWaypoint = waypoints[_nextWaypoint].position - transform.position;
        float steer = Vector3.Dot(toWaypoint, transform.right) / toWaypoint.magnitude;
        _brakeRelease = _carController.SendInput(true, _brakeRelease, steer, 1, 0, 0);
    }
}
