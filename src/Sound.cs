using UnityEngine;

/// <summary>
/// One entry of SoundsManager.sounds; SoundsManager creates its source in Awake.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
    public float pitch = 1f;
    public bool loop;
    public bool playAwake;

    public AudioSource source;
}
