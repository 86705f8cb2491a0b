/*
 * Tells the level controller an enemy finished whenever an object tagged Enemy enters this
 * trigger.
 */
using System;
using UnityEngine;

public class FinishWaypoint : MonoBehaviour
{
    public LevelController LevelController;

    private void OnTriggerEnter(Collider other)
    {
        if ("Enemy".Equals(other.gameObject.tag))
        {
            LevelController.EnemyFinished();
        }
    }
}
