/*
 * Holds game-wide settings in static fields that any script can read or change without an
 * instance. The sound and music mute flags are stored in PlayerPrefs. SetInitialSoundStatus loads
 * both flags, defaulting to 0 (unmuted) when no key exists. Each Change method flips its flag and
 * saves it.
 */
using UnityEngine;

public class GameSettingsHandler : MonoBehaviour
{
    public static bool ADSVERSION;
    public static int NUMBERS_OF_TUNICH_SLICES;
    public static int NUMBERS_OF_PLACEHOLDERS = 6;
    public static int NUMBER_OF_PIECES_IN_ROW = 3;
    public static int PIECES_THEME;
    public static bool INFINITE;
    public static bool BOARDFULL;
    public static int GAMEMODE;
    public static int isMuteSound;
    public static int isMuteMusic;

    public static int unlockHARD = 1000;

    public static void SetInitialSoundStatus()
    {
        isMuteSound = PlayerPrefs.GetInt("isMuteSound", 0);
        isMuteMusic = PlayerPrefs.GetInt("isMuteMusic", 0);
    }

    public static void ChangeSoundStatus()
    {
        // Toggles by incrementing and wrapping: 0 becomes 1, while 1 becomes 2 and wraps to 0.
        int IsMuteSound = isMuteSound;
        IsMuteSound = IsMuteSound + 1;
        if (IsMuteSound > 1)
        {
            IsMuteSound = 0;
        }
        isMuteSound = IsMuteSound;
        PlayerPrefs.SetInt("isMuteSound", isMuteSound);
    }
    public static void ChangeMusicStatus()
    {
        int IsMuteMusic = isMuteMusic;
        IsMuteMusic = IsMuteMusic + 1;
        if (IsMuteMusic > 1)
        {
            IsMuteMusic = 0;
        }
        isMuteMusic = IsMuteMusic;
        PlayerPrefs.SetInt("isMuteMusic", isMuteMusic);

    }
}
