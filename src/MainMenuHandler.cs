using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Main menu: chooses the game mode (hard mode only once unlocked), starts a game and opens the
/// background selector. On start it plays the menu music and asks for the "start" ad.
/// </summary>
public class MainMenuHandler : MonoBehaviour
{
    void Start()
    {
        SoundsManager.instance.PlaySceneMusic();
        OBMENOAdsManager.instance.Show_FS("start");
    }

    public void ClickMode(int mode)
    {
        if (mode == 1 && PlayerPrefs.GetInt("hard_unlocked", 0).Equals(0))
        {
            CanvasMessageMain.instance.ShowMessage();
            return;
        }

        GameSettingsHandler.GAMEMODE = mode;
        PlayerPrefs.SetInt("tunichGM", mode);
    }

    public void ClickPlay()
    {
        SceneManager.LoadScene("Game");
    }

    public void ClickBackgrounds()
    {
        SceneManager.LoadScene("BackGroundSelector");
    }
}
