/*
 * Colors a game-mode button to show whether its mode is the active one. Each frame, it compares
 * the shared static GameSettingsHandler.GAMEMODE with this button's gameMode. It then applies
 * entry 0 of both color lists when they match and entry 1 otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameModeButtonStatus : MonoBehaviour
{
    public int gameMode;
    public Image _image;
    public Text tx;
    public List<Color> colorsTexts;
    public List<Color> colorsButton;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        SetStatus();
    }

    // Update is called once per frame
    void Update()
    {
        SetStatus();
    }

    /// <summary>
    /// Each list needs at least two entries, or the indexing throws. A color is assigned only when
    /// it differs from the current one.
    /// </summary>
    void SetStatus()
    {
        if (GameSettingsHandler.GAMEMODE == gameMode)
        {
            if (!_image.color.Equals(colorsButton[0]))
            {
                _image.color = colorsButton[0];
            }
            if (!tx.color.Equals(colorsTexts[0]))
            {
                tx.color = colorsTexts[0];
            }
        } else
        {
            if (!_image.color.Equals(colorsButton[1]))
            {
                _image.color = colorsButton[1];
            }
            if (!tx.color.Equals(colorsTexts[1]))
            {
                tx.color = colorsTexts[1];
            }
        }
    }
}
