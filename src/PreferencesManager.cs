using UnityEngine;

/// <summary>
/// Static wrapper over PlayerPrefs and PlayerPrefsX; every value lives under one of the string keys
/// below, so renaming a key orphans data already saved on devices.
/// </summary>
public class PreferencesManager
{
    // se attiva il dialog necessario a far scegliere all'utente cosa fare

    private const string key_dialog_no_moves = "dialogNoMoves";

    // primo avvio

    private const string key_first_launch = "firstLaunch";

    // flag iniziale e finale

    private const string key_is_a_game_running = "isAGameRunning";

    // stati iniziali dopo che un game è terminato

    private const string key_array_board_status_empty = "array_board_status_empty";
    /// <summary>
    /// The four "empty" arrays describe the same start layout and are written and read as a set;
    /// their lengths must stay consistent with each other.
    /// </summary>
    private const string key_array_pieces_status_empty = "array_pieces_status_empty";
    private const string key_array_orientation_status_empty = "array_orientation_status_empty";
    private const string key_array_activeStones_status_empty = "array_activeStones_status_empty";

    // stati per un eventuale restore del gioco (a game in pausa)

    private const string key_array_board_status_restore = "array_board_status_restore";
    /// <summary>
    /// The restore arrays mirror the empty ones key by key, so a paused game is rebuilt from four
    /// separate entries that must all be saved together.
    /// </summary>
    private const string key_array_pieces_status_restore = "array_pieces_status_restore";
    private const string key_array_orientation_status_restore = "array_orientation_status_restore";
    private const string key_array_activeStones_status_restore = "array_activeStones_status_restore";

    // cronometro

    private const string key_time = "time";

    /// <summary>
    /// Music, sound and invite flags go through PlayerPrefsX bools, while the day and timer use
    /// plain PlayerPrefs int and float.
    /// </summary>
    private const string key_music = "music";
    private const string key_sound = "sound";

    private const string key_invite = "canInvite";
    private const string key_lastday = "lastDay";

    /// <summary>
    /// All members are static; an instance carries no state.
    /// </summary>
    public PreferencesManager()
    {

    }

    // lastDayOpened

    public static void SetLastDay(int day)
    {
        // Read back by Get_LastDay, which returns 0 when nothing has been stored yet.
        PlayerPrefs.SetInt(key_lastday, day);
    }

    // canInvite

    public static void SetCanInvite(bool canInvite)
    {
        // Get_Can_Invite defaults to true, so clearing this key re-enables inviting.
        PlayerPrefsX.SetBool(key_invite, canInvite);
    }


    // set cronometro

    public static void Set_time(float time)
    {
        // Stored as a float; Get_time returns 0 when the key is absent, which reads the same as a
        // timer at zero.
        PlayerPrefs.SetFloat(key_time, time);
    }

    // setters

    public static void Set_MusicON(bool isON)
    {
        PlayerPrefsX.SetBool(key_music, isON);
    }

    public static void Set_SoundON(bool isON)
    {
        PlayerPrefsX.SetBool(key_sound, isON);
    }

    public static void Set_dialogNoMovesActive(bool isActive)
    {
        // Defaults to false on read, so the no-moves dialog stays off until explicitly set.
        PlayerPrefsX.SetBool(key_dialog_no_moves, isActive);
    }

    public static void Set_isFirstLaunch(bool isFirstLaunch)
    {
        // Get_isFirstLaunch defaults to true, so a device with no saved data counts as a first
        // launch until this is set to false.
        PlayerPrefsX.SetBool(key_first_launch, isFirstLaunch);
    }

    public static void Set_isAGameRunning(bool isAGameRunning)
    {
        // Defaults to false on read; callers use it to decide whether the restore arrays hold a
        // game worth resuming.
        PlayerPrefsX.SetBool(key_is_a_game_running, isAGameRunning);
    }

    /// <summary>
    /// Parte centrale contenente le icone dei blocchi nello stato INIZIALE
    /// 0: nessun blocco più piccolo; 1: un blocco più piccolo; 2: due blocchi più piccoli; 3: tre blocchi più piccoli; 4: quattro blocchi più piccoli.
    /// </summary>
    /// <param name="array"></param>
    public static void Set_emptyBoardArrayStatus(int[] array)
    {
        PlayerPrefsX.SetIntArray(key_array_board_status_empty, array);
    }

    /// <summary>
    /// Sinistra, tutti i pezzi, stato INIZIALE.    
    /// 0: 1x1, 1: 1x2, 2: 1x3, 3: 1x4, 4: 1x5,
    /// 5: 2x1, 6: 2x2, 7: reversedL, 8: reversedT, 9: reversedZ,
    /// 10: threedY, 11: 2x3, 12: 2x4, 13: square, 14: threedstair.
    /// </summary>
    /// <param name="array"></param>
    public static void Set_emptyPiecesArrayStatus(int[] array)
    {
        PlayerPrefsX.SetIntArray(key_array_pieces_status_empty, array);
    }

    ///<summary>
    /// 0: normal, 1: R90, 2: R180, 3: R270, 4: flipped
    ///</summary>
    /// <param name="array"></param>
    public static void Set_emptyOrientationArrayStatus(int[] array)
    {
        PlayerPrefsX.SetIntArray(key_array_orientation_status_empty, array);
    }

    /// <summary>
    /// Indica se ogni pezzo è nella parte sinistra (a disposizione dell'utente) oppure è stato utilizzato (nella parte centrale)
    /// </summary>
    /// <param name="array"></param>
    public static void Set_emptyActiveStonesArrayStatus(bool[] array)
    {
        PlayerPrefsX.SetBoolArray(key_array_activeStones_status_empty, array);
    }

    /// <summary>
    /// Parte centrale contenente le icone dei blocchi nello stato RESTORE
    /// 0: nessun blocco più piccolo; 1: un blocco più piccolo; 2: due blocchi più piccoli; 3: tre blocchi più piccoli; 4: quattro blocchi più piccoli.
    /// </summary>
    /// <param name="array"></param>
    public static void Set_restoreBoardArrayStatus(int[] array)
    {
        PlayerPrefsX.SetIntArray(key_array_board_status_restore, array);
    }

    /// <summary>
    /// Sinistra, tutti i pezzi, stato RESTORE.    
    /// 0: 1x1, 1: 1x2, 2: 1x3, 3: 1x4, 4: 1x5,
    /// 5: 2x1, 6: 2x2, 7: reversedL, 8: reversedT, 9: reversedZ,
    /// 10: threedY, 11: 2x3, 12: 2x4, 13: square, 14: threedstair.
    /// </summary>
    /// <param name="array"></param>
    public static void Set_restorePiecesArrayStatus(int[] array)
    {
        PlayerPrefsX.SetIntArray(key_array_pieces_status_restore, array);
    }

    ///<summary>
    /// 0: normal, 1: R90, 2: R180, 3: R270, 4: flipped
    ///</summary>
    /// <param name="array"></param>
    public static void Set_restoreOrientationArrayStatus(int[] array)
    {
        PlayerPrefsX.SetIntArray(key_array_orientation_status_restore, array);
    }

    /// <summary>
    /// Indica se ogni pezzo è nella parte sinistra (a disposizione dell'utente) oppure è stato utilizzato (nella parte centrale)
    /// </summary>
    /// <param name="array"></param>
    public static void Set_restoreActiveStonesArrayStatus(bool[] array)
    {
        PlayerPrefsX.SetBoolArray(key_array_activeStones_status_restore, array);
    }

    // getters

    public static bool Get_dialogNoMovesActiveStatus()
    {
        // Each getter's default applies only when the key was never written or was deleted.
        return PlayerPrefsX.GetBool(key_dialog_no_moves, false);
    }


    public static bool Get_isFirstLaunch()
    {
        return PlayerPrefsX.GetBool(key_first_launch, true);
    }

    public static bool Get_isAGameRunning()
    {
        return PlayerPrefsX.GetBool(key_is_a_game_running, false);
    }

    public static int[] Get_empty_board_status()
    {
        // No default is passed; what comes back for a missing key depends on PlayerPrefsX, so
        // callers should check before indexing.
        return PlayerPrefsX.GetIntArray(key_array_board_status_empty);
    }

    public static int[] Get_empty_pieces_status()
    {
        return PlayerPrefsX.GetIntArray(key_array_pieces_status_empty);
    }

    public static int[] Get_empty_orientation_status()
    {
        return PlayerPrefsX.GetIntArray(key_array_orientation_status_empty);
    }

    public static bool[] Get_empty_activeStones_status()
    {
        return PlayerPrefsX.GetBoolArray(key_array_activeStones_status_empty);
    }

    public static int[] Get_restore_board_status()
    {
        return PlayerPrefsX.GetIntArray(key_array_board_status_restore);
    }

    public static int[] Get_restore_pieces_status()
    {
        return PlayerPrefsX.GetIntArray(key_array_pieces_status_restore);
    }

    public static int[] Get_restore_orientation_status()
    {
        return PlayerPrefsX.GetIntArray(key_array_orientation_status_restore);
    }

    public static bool[] Get_restore_activeStones_status()
    {
        return PlayerPrefsX.GetBoolArray(key_array_activeStones_status_restore);
    }

    public static  float Get_time()
    {
        return PlayerPrefs.GetFloat(key_time, 0);
    }

    public static bool Get_Music_Active()
    {
        // Music and sound both default to on for a fresh install.
        return PlayerPrefsX.GetBool(key_music, true);
    }

    public static bool Get_Sound_Active()
    {
        return PlayerPrefsX.GetBool(key_sound, true);
    }

    public static bool Get_Can_Invite()
    {
        return PlayerPrefsX.GetBool(key_invite, true);
    }

    public static int Get_LastDay()
    {
        return PlayerPrefs.GetInt(key_lastday, 0);
    }

}
