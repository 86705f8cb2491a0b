using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public bool GameSoundMuted;
    public float GameSoundVolume = 1;

    public enum SoundType
    {
        GameSound
    }

    void Awake()
    {
        instance = this;
    }

    public float GetValueByType(SoundType type)
    {
        return GameSoundMuted ? 0 : GameSoundVolume;
    }

    public static void PlaySoundAtPosition(AudioClip clip, Vector3 position, SoundType type)
    {
        AudioSource.PlayClipAtPoint(clip, position, instance.GetValueByType(type));
    }
}
