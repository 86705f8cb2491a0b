/*
 * Plays one randomly chosen crash clip at this object's position through SoundManager, each time
 * another collider enters its trigger.
 */
using UnityEngine;

public class CrashSoundController: MonoBehaviour {

    public AudioClip[] CrashSounds;

    public void PlayCrashSound()
    {
        int index = Random.Range(0, CrashSounds.Length);
        SoundManager.PlaySoundAtPosition(CrashSounds[index], transform.position, SoundManager.SoundType.GameSound);
    }

    void OnTriggerEnter(Collider other)
    {
        PlayCrashSound();
    }
}
