/*
 * Ends the game as lost when an object tagged Player enters this trigger collider.
 */
using System;
using UnityEngine;

public class DeathTrigger : MonoBehaviour
{
    public UIGame UiGame;

    public DeathTrigger ()
	{
	}

    private void OnTriggerEnter(Collider other)
    {
        if ("Player".Equals(other.gameObject.tag))
        {
            UiGame.Loose();
        }
    }
}
