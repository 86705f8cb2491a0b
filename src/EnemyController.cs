/*
 * Enemy hit points; on death it asks GameController to complete the level.
 */
using UnityEngine;

public class EnemyController : AbstactHpController
{
    public GameController GameController;
    protected override void ObjectDead()
    {
        this.GameController.EnemyDead();
    }
}
