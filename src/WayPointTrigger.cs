/*
 * One-shot checkpoint: the first Player-tagged collider to enter plays the attached clip at
 * game-sound volume, then the trigger marks and hides itself and reports to its LevelController.
 */
using System;
using UnityEngine;

public class WayPointTrigger : MonoBehaviour
{
    public LevelController LevelController;
    public bool _waypointChecked;

    void OnTriggerEnter(Collider other)
    {
        if (this._waypointChecked) return;
        if ("Player".Equals(other.gameObject.tag))
        {

            if (audio && audio.clip)
            {
                AudioSource.PlayClipAtPoint(audio.clip, transform.position, SoundManager.instance.GetValueByType(SoundManager.SoundType.GameSound));
            }
            // Flagging and deactivating before reporting keeps each trigger from being counted
            // twice.
            this._waypointChecked = true;
            gameObject.SetActive(false);
            this.LevelController.WaypointPassed(this);
        }
    }
}
