/*
 * Each instance manages one six-slice hexagon on the board and keeps its own slice images in step
 * with a shared board array held by GameManager, in which the hexagon's six entries begin at
 * indexToGetBoardStatus and the value 100 marks an empty slice. Start rebuilds the free slot list
 * and redraws slices saved from an earlier game. CheckIfSlotIsAvailable and DeselectHexagon show
 * and clear a placement preview, and AddPieceToHexagon commits a piece into one slot. Once all six
 * slots are filled, FreeSpace clears the whole hexagon and passes a value to GameManager's SetPlus
 * according to whether every slice shares a sprite, while FreeSpaceFromStone clears only the
 * filled slots and starts explosion effects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hexagon : MonoBehaviour
{
    /// <summary>
    /// Offset of this hexagon's first entry in colors_all_board_slices, so slice i is read and
    /// written at indexToGetBoardStatus + i.
    /// </summary>
    public int indexToGetBoardStatus;

    private Image hexagon_selection_status;
    public Image[] slices_in_exagons;

    /// <summary>
    /// Slot indices 0 to 5 that hold no piece; a slot is removed when it is filled and added back
    /// when it is cleared.
    /// </summary>
    public List<int> availableSlots;

    public GameObject plus1;

    public GameObject[] explosions;

    public Color[] colors;

    void Start()
    {

        // The eight explosion colours that SetColorExplosion picks from, filled here so the array
        // is ready before any explosion runs.
        colors = new Color[] {
            new Color(0.15f, 0.69f, 0.63f, 1f),
            new Color(0.93f, 0.24f, 0.17f, 1f),
            new Color(0.96f, 0.70f, 0.20f, 1f),
            new Color(0.95f, 0.66f, 0.56f, 1f),
            new Color(0.52f, 0.45f, 0.36f, 1f),
            new Color(0.34f, 0.71f, 0.76f, 1f),
            new Color(0.80f, 0.23f, 0.47f, 1f),
            new Color(0.62f, 0.71f, 0.82f, 1f),
        };

        availableSlots = new List<int>();

        // All six slots start free, and SetInitialSprite then removes the ones the board array
        // shows as filled, so this list must exist before that call.
        for (int i = 0; i <6; i++)
        {
            availableSlots.Add(i);
        }

        // The selection image has to be found before any method that sets its sprite can run.
        InitializeImages();
        SetInitialSprite();

        Singleton<GameManager>.Instance.counterHexagonsScripts++;
        Singleton<MessagesPrinter>.Instance.PrintAMessage("COUNTER HEXAGONS = " + Singleton<GameManager>.Instance.counterHexagonsScripts, "log");
    }

    /// <summary>
    /// Maps a stored colour value to an explosion colour: values 0 to 6 pick the entry at that
    /// index, and anything else, such as 9 or -1, falls through to colors[7].
    /// </summary>
    public Color SetColorExplosion(int color)
    {

        if(color == 0)
        {
            Debug.Log("COLOR EXPLOSION 0");

            return colors[0];
        }
        else
            if (color == 1)
        {
            Debug.Log("COLOR EXPLOSION 1");

            return colors[1];
        }
        else
            if (color == 2)
        {
            Debug.Log("COLOR EXPLOSION 2");

            return colors[2];
        }
        else
            if (color == 3)
        {
            Debug.Log("COLOR EXPLOSION 3");

            return colors[3];
        }
        else
            if (color == 4)
        {
            Debug.Log("COLOR EXPLOSION 4");

            return colors[4];
        }
        else
            if (color == 5)
        {
            Debug.Log("COLOR EXPLOSION 5");

            return colors[5];
        }
        else
            if (color == 6)
        {
            Debug.Log("COLOR EXPLOSION 6");

            return colors[6];
        }
        else
        {
            Debug.Log("COLOR EXPLOSION 7");

            return colors[7];
        }


    }


    void InitializeImages()
    {
        // Takes the first Image found on this object or its parents, and every selection highlight
        // is drawn on it.
        hexagon_selection_status = this.gameObject.GetComponentInParent<Image>();
    }



    public void RemoveSelection()
    {

        // Selection status sprite 0 is the state that DeselectHexagon and AddPieceToHexagon also
        // use to clear the highlight.
        hexagon_selection_status.sprite = Singleton<SpritesLoader>.Instance.Get_HexagnSelectionsStatus(0);

        foreach(Image i in slices_in_exagons)
        {
            // Only slices showing the preview sprite (piece sprite 8) are hidden, so pieces
            // already placed stay visible.
            if (i.sprite == Singleton<SpritesLoader>.Instance.Get_Piece(8))
            {
                i.gameObject.SetActive(false);
            }
        }

    }

    void SetInitialSprite()
    {
        for (int i = 0; i < slices_in_exagons.Length; i++)
        {
            // Any value other than 100 is a saved colour, so the slice is drawn with that colour's
            // sprite and its slot is marked as taken.
            if (Singleton<GameManager>.Instance.colors_all_board_slices[indexToGetBoardStatus + i] != 100)
            {
                Singleton<MessagesPrinter>.Instance.PrintAMessage("RESUME SLICE PREV GAME", "log");
                // The slice is turned off and on again around the sprite change.
                slices_in_exagons[i].gameObject.SetActive(false);

                slices_in_exagons[i].sprite = Singleton<SpritesLoader>.Instance.Get_Piece(Singleton<GameManager>.Instance.colors_all_board_slices[indexToGetBoardStatus + i]);

                slices_in_exagons[i].gameObject.SetActive(true);

                // List.Remove does nothing when the index is already gone, so calling this again
                // through CreateHexagonForTutorial leaves the list unchanged.
                availableSlots.Remove(i);

            }
            else
            {
                Singleton<MessagesPrinter>.Instance.PrintAMessage("NOT TO RESUME SLICE FROM PREV GAME", "no");
                slices_in_exagons[i].gameObject.SetActive(false);
            }


        }


    }


    /// <summary>
    /// Runs only through FreeSpace, which AddPieceToHexagon calls once availableSlots is empty, so
    /// all six slices hold pieces and the loop frees every slot.
    /// </summary>
    void RegenerateAvailableSlots()
    {

        // Sprites are compared against slice 0 to tell whether the whole hexagon has one colour.
        Sprite color_to_check = slices_in_exagons[0].sprite;

        bool issameColor = true;

        for (int i = 0; i < 6; i++)
        {
            if(slices_in_exagons[i].sprite != color_to_check && issameColor)
            {
                issameColor = false;
                Singleton<MessagesPrinter>.Instance.PrintAMessage("NO SAME COLOR on INDEX = " + i, "log");
            }

            availableSlots.Add(i);
            // Writing 100 marks the slice as empty in the shared board array, so a resumed game
            // will not redraw it.
            Singleton<GameManager>.Instance.colors_all_board_slices[indexToGetBoardStatus + i ] = 100;
        }

        Singleton<MessagesPrinter>.Instance.PrintAMessage("IS SAME COLOR ??? " + issameColor, "log");

        if (issameColor)
        {

            // When the Stone counter is already 5, SetPlus gets 20. Otherwise the counter is
            // updated first and read again, and SetPlus gets 140 if it has now reached 5, or 20 if
            // not.
            if (GameObject.Find("Stone").GetComponent<Stone>().stonesActiveCounter == 5)
            {
                Singleton<GameManager>.Instance.SendMessage("SetPlus", 20);
            }
            else 
            {
                GameObject.Find("Stone").GetComponent<Stone>().SendMessage("UpdateCounterStonesActive", false);
                if (GameObject.Find("Stone").GetComponent<Stone>().stonesActiveCounter == 5)
                {
                    Singleton<GameManager>.Instance.SendMessage("SetPlus", 140);
                }
                else
                {
                    Singleton<GameManager>.Instance.SendMessage("SetPlus", 20);
                }

            }

            this.GetComponentInParent<Animator>().enabled = true;
            // Piece movement is blocked here so that play waits while the hexagon's animation
            // runs.
            GameObject.Find("Pieces").GetComponent<Pieces>().cantMove = true;
            Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_hexagon_2);
            this.GetComponentInParent<Animator>().SetTrigger("trigger_colored");
        }
        else
        {
            // A mixed-colour hexagon passes 7 to SetPlus and plays the other sound and animation
            // trigger.
            Singleton<GameManager>.Instance.SendMessage("SetPlus", 7);
            this.GetComponentInParent<Animator>().enabled = true;
            GameObject.Find("Pieces").GetComponent<Pieces>().cantMove = true;
            Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_hexagon_1);
            this.GetComponentInParent<Animator>().SetTrigger("trigger_no_colored");
        }
    }

    /// <summary>
    /// Clears only the filled slots. Each explosion colour is read from the board array before that
    /// entry is reset to 100, so the reset must not move above it.
    /// </summary>
    public void RegenerateAvailableSlotsFromStone()
    {
        for (int i = 0; i < 6; i++)
        {
            if (availableSlots.Contains(i) == false)
            {
                explosions[i].GetComponent<Explosion>().c = SetColorExplosion(Singleton<GameManager>.Instance.colors_all_board_slices[indexToGetBoardStatus + i]);
                Singleton<MessagesPrinter>.Instance.PrintAMessage("REMOVE SLOT " + i + "IN " + this.gameObject.name, "log");
                availableSlots.Add(i);
                Singleton<GameManager>.Instance.colors_all_board_slices[indexToGetBoardStatus + i] = 100;

                // In the tutorial the explosion is shown only on tutorial screen 6, and the slot
                // is never reported to AvailableSlicesHandler.
                if (Singleton<GameManager>.Instance.isTutorial)
                {
                    if(Singleton<TutorialHandler>.Instance.TutorialScreen == 6)
                    {
                        explosions[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    explosions[i].gameObject.SetActive(true);
                }

                slices_in_exagons[i].gameObject.SetActive(false);

                if (!Singleton<GameManager>.Instance.isTutorial)
                {
                    this.GetComponentInParent<AvailableSlicesHandler>().AddItemToAvailableSlices(i);
                }

            }
        }

    }

    /// <summary>
    /// pieceOrientation is the slot the piece would fill. If it is free, the preview sprite is
    /// shown there and selection status 2 is set; if it is taken, only status 1 is set.
    /// </summary>
    public void CheckIfSlotIsAvailable(int pieceOrientation)
    {
        if (availableSlots.Contains(pieceOrientation))
        {
            slices_in_exagons[pieceOrientation].sprite = Singleton<SpritesLoader>.Instance.Get_Piece(8);
            slices_in_exagons[pieceOrientation].gameObject.SetActive(true);
            hexagon_selection_status.sprite = Singleton<SpritesLoader>.Instance.Get_HexagnSelectionsStatus(2);
        }else hexagon_selection_status.sprite = Singleton<SpritesLoader>.Instance.Get_HexagnSelectionsStatus(1);
    }

    public void DeselectHexagon()
    {
        foreach (var item in slices_in_exagons)
        {
            if (item.sprite == Singleton<SpritesLoader>.Instance.Get_Piece(8))
            {
                item.gameObject.SetActive(false);
            }
        }
        hexagon_selection_status.sprite = Singleton<SpritesLoader>.Instance.Get_HexagnSelectionsStatus(0);
    }

    public void AddPieceToHexagon(int indexPiece)
    {

        hexagon_selection_status.sprite = Singleton<SpritesLoader>.Instance.Get_HexagnSelectionsStatus(0);

        // colors_pieces and orientation_pieces are indexed by the same piece index and give the
        // colour and target slot; for example, with orientation 3 and indexToGetBoardStatus 12,
        // board entry 15 receives the colour.
        int calculatedPieceColor = Singleton<GameManager>.Instance.colors_pieces[indexPiece];

        Singleton<MessagesPrinter>.Instance.PrintAMessage("INDEX piece " + indexPiece, "log");
        Singleton<MessagesPrinter>.Instance.PrintAMessage("INDEX COLOR " + calculatedPieceColor, "log");


        slices_in_exagons[Singleton<GameManager>.Instance.orientation_pieces[indexPiece]].sprite = Singleton<SpritesLoader>.Instance.Get_Piece(calculatedPieceColor);

        int calculated_index_board = Singleton<GameManager>.Instance.orientation_pieces[indexPiece] + indexToGetBoardStatus;
        Singleton<MessagesPrinter>.Instance.PrintAMessage("added Color To index +" + calculated_index_board, "print");

        // Array.SetValue boxes the int, and this throws if the value does not match the array's
        // element type.
        Singleton<GameManager>.Instance.colors_all_board_slices.SetValue(calculatedPieceColor, calculated_index_board);

        availableSlots.Remove(Singleton<GameManager>.Instance.orientation_pieces[indexPiece]);

        // Filling the last free slot clears the whole hexagon at once.
        if (availableSlots.Count == 0)
        {
            Singleton<MessagesPrinter>.Instance.PrintAMessage("IS TO RESET HEXAGON", "log");
            FreeSpace();
        }
    }

    public void FreeSpace()
    {
        RegenerateAvailableSlots();
        // Slot regeneration runs before AvailableSlicesHandler is told that every slot of this
        // hexagon is free again.
        this.GetComponentInParent<AvailableSlicesHandler>().AddAllHexagonItemToAvailableSlices();
    }

    public void FreeSpaceFromStone()
    {

        RegenerateAvailableSlotsFromStone();
    }

    public void CreateHexagonForTutorial()
    {
        // Replays the start-up redraw so a tutorial hexagon picks up board values that were
        // written after Start.
        SetInitialSprite();
        Singleton<MessagesPrinter>.Instance.PrintAMessage("AVAILABLE SLOTS TUTORIAL HEXAGON " + this.gameObject.name +" = " + availableSlots.Count, "log");
    }

}
