/*
 * Loses the game when any collider, of any tag, enters this trigger.
 */
using UnityEngine;

public class LooseTrigger : MonoBehaviour
{
    public UIGame UiGame;

    private void OnTriggerEnter(Collider other)
    {
        UiGame.Loose();
    }

}
