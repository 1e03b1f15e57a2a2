/*
 * Holds the game's sounds on one persistent object, gives each its own AudioSource, and plays
 * effects and background music by name. Mute flags come from GameSettingsHandler and the game
 * state from GameController. While the Load scene is active, Play, StopMusic and PlaySceneMusic do
 * nothing, though PlayMusic has no such check. The names music_main, music_game and music_gameover
 * count as music and bypass the sound-effect mute. PlaySceneMusic keeps one of them playing per
 * scene.
 */
using UnityEngine;
using System;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class SoundsManager : MonoBehaviour
{
	public static SoundsManager instance;
	public Sound[] sounds;


	// Use this for initialization
	void Awake () {

		// Only the first instance builds the sources, copying each Sound's settings onto a new
		// AudioSource, so later code only calls Play or Stop on s.source.
		if(instance==null){ 
			instance = this;

			foreach(Sound s in sounds){
				s.source = gameObject.AddComponent<AudioSource>();
				s.source.clip = s.clip;
				s.source.volume = s.volume;
				s.source.loop = s.loop;
				s.source.playOnAwake = s.playAwake;
				s.source.pitch = s.pitch;
			}

		DontDestroyOnLoad(this.gameObject);
		}else{
			Destroy(this.gameObject);
		}
	}

    private void Start()
    {
        GameSettingsHandler.SetInitialSoundStatus();
	}

    public void Play(string _name){
        if (SceneManager.GetActiveScene().name.Equals("Load")) {
            return;
        }
        else if (!_name.Equals("music_main") && !_name.Equals("music_game") && !_name.Equals("music_gameover")  && GameSettingsHandler.isMuteSound == 1)
        {
            return;
        }

        // An unknown name makes Array.Find return null, and the call does nothing.
        Sound sound = Array.Find(sounds,sound => sound.name == _name);
        if(sound==null){return;}

		sound.source.Play();
	}
    
    public void StopMusic()
    {
        if (SceneManager.GetActiveScene().name.Equals("Load"))
        {
            return;
        }
        // Stops every playing source, effects as well as music.
        foreach (Sound s in sounds)
        {
            if (s.source.isPlaying)
            {
                s.source.Stop();
            }
        }
    }//StopMusic

    public void PlaySceneMusic()
    {
        if (GameSettingsHandler.isMuteMusic == 1 || SceneManager.GetActiveScene().name.Equals("Load"))
        {
            return;
        }
        Sound soundMain = Array.Find(sounds, sound => sound.name == "music_main");
        Sound soundGame = Array.Find(sounds, sound => sound.name == "music_game");
        Sound soundGameOver = Array.Find(sounds, sound => sound.name == "music_gameover");

        // Picks one track and stops the other two. The Game scene in GAME_OVER gives
        // music_gameover, the Game scene otherwise gives music_game, and any other scene gives
        // music_main. AudioSource.Play restarts a track that is already playing.
        if (SceneManager.GetActiveScene().name == "Game")
        {
            if ((GameController.instance != null) && GameController.instance.status == GameController.GAMESTATUS.GAME_OVER)
            {
                soundGameOver.source.Play();
                if (soundGame.source.isPlaying)
                {
                    soundGame.source.Stop();
                }
                if (soundMain.source.isPlaying)
                {
                    soundMain.source.Stop();
                }
            }
            else
            {
                soundGame.source.Play();
                if (soundGameOver.source.isPlaying)
                {
                    soundGameOver.source.Stop();
                }
                if (soundMain.source.isPlaying)
                {
                    soundMain.source.Stop();
                }
            }
        }
        else
        {
            soundMain.source.Play();
            if (soundGame.source.isPlaying)
            {
                soundGame.source.Stop();
            }
            if (soundGameOver.source.isPlaying)
            {
                soundGameOver.source.Stop();
            }

        }
    }//PlaySceneMusic

    public void PlayMusic()
    {
        if (GameSettingsHandler.isMuteMusic == 1)
        {
            return;
        }
        string _name = string.Empty;
        if (SceneManager.GetActiveScene().name == "Game")
        { 
            if (GameController.instance.status == GameController.GAMESTATUS.GAME_OVER) { _name = "music_gameover"; } else { _name = "music_game"; }
        }
        else
        {
            _name = "music_main";
        }

        Sound s = Array.Find(sounds, sound => sound.name == _name);
        if (s == null) { return; }
        s.source.Play();
    }//PlayMusic
}
