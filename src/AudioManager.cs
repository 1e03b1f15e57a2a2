/*
 * Plays looping background music through one AudioSource that Start adds to this object, choosing
 * among three clips loaded from Resources by index. The source's mute flag doubles as the music
 * on/off state: Start sets it from a debug flag or the saved preference, PlayOrStopMusic flips it
 * and saves the choice, and PlaySound does nothing while muted. Every method that reads
 * audioSource needs Start to have run first.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    private AudioListener audioLinstener;
    private AudioSource audioSource;
    private AudioClip[] musics;
    private bool adsResume;

    private float volumeMusic = 0.4f;

    public AudioManager()
    {
    }
    void Start()
    {
        adsResume = false;

        audioLinstener = gameObject.AddComponent<AudioListener>();
        audioLinstener.enabled = true;
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.volume = volumeMusic;

        // Array order sets the meaning of PlaySound's index, so index 1 plays music_loop_1; any
        // index outside 0 to 2 throws.
        musics = new AudioClip[3] {
            Resources.Load("Music/music_loop_2") as AudioClip,
            Resources.Load("Music/music_loop_1") as AudioClip,
            Resources.Load("Music/music_loop_4") as AudioClip
        };


        if (Singleton<DebugManager>.Instance.IsToMuteMusic)
        {
            audioSource.mute = true;
        }
        else
        {
            audioSource.mute = !PreferencesManager.Get_Music_Active();
        }



    }

    public void InitializeSingleton() { }

    public void PlaySound(int zeroMain_oneGame_twoLose)
    {

        if (!IsMute())
        {
            if (audioSource.isPlaying)
            {
                // Asking again for the clip already playing leaves playback running instead of
                // restarting it.
                if (audioSource.clip != musics[zeroMain_oneGame_twoLose])
                {
                    audioSource.Stop();
                    audioSource.clip = musics[zeroMain_oneGame_twoLose];
                    audioSource.loop = true;
                    audioSource.Play();
                }
            }
            else
            {
                audioSource.clip = musics[zeroMain_oneGame_twoLose];
                audioSource.loop = true;
                audioSource.Play();
            }
        }
    }

    public void PlayOrStopMusic()
    {
        if (IsMute())
        {

            audioSource.mute = false;
            PreferencesManager.Set_MusicON(true);
            // Turning music back on always starts clip 1, whatever clip played before.
            PlaySound(1);

        }
        else
        {
            StopMusic();
        }
    }

    private void StopMusic()
    {
        if (!IsMute())
        {
            audioSource.mute = true;
            PreferencesManager.Set_MusicON(false);
            audioSource.Stop();
            audioSource.mute = true;
        }

    }


    public bool IsMute()
    {
        // There is no separate on/off field; muted means the music is off.
        return audioSource.mute;
    }

    public AudioSource AudioSource
    {
        get { return audioSource; }
    }

    void Update()
    {

    }

}
