/*
 * Scene-persistent singleton holding fixed tutorial data: a 36-cell board plus three arrays each
 * of piece orientations and colors. Each read-only property returns the array itself, so callers
 * can change its contents. Start resets TutorialScreen to -1 and fills the board. Before that,
 * Board_0 is null unless Populate_board_0 was called.
 */
using UnityEngine;

public class TutorialHandler : Singleton<TutorialHandler>{
    [SerializeField]
    private int tutorialScreen;
    private int[] board_0;

    private int[] pieces_orientation_0 = new int[3] { 3, 0, 5 };
    private int[] pieces_orientation_1 = new int[3] { 5, 4, 2 };
    private int[] pieces_orientation_2 = new int[3] { 3, 3, 3};

    private int[] pieces_color_0 = new int[3] { 2, 1, 0};
    private int[] pieces_color_1 = new int[3] { 1, 0, 2};
    private int[] pieces_color_2 = new int[3] { 0, 0, 0};


    void Start() {
        // Overrides any value serialized from the inspector.
        TutorialScreen = -1;
        Populate_board_0();
    }

    void Update() {

    }

    public void InitializeSingleton() {

    }

    public void Populate_board_0() {
        // Written as six rows of six cells. Calling this again replaces the array, discarding any
        // edits made through Board_0.
        board_0 = new int[36] { 2, 100, 1, 0, 0, 2,
                                1, 100, 1, 100, 1, 2,
                                0, 0, 0, 100, 0, 0,
                                0, 2, 100, 2, 100, 100,
                                1, 100, 1, 0, 2, 2,
                                100, 2, 2, 2, 2, 2 };
    }

    public int[] Board_0 {
        get {
            return board_0;
        }
    }

    public int[] Pieces_orientation_0 {
        get {
            return pieces_orientation_0;
        }
    }
    public int[] Pieces_orientation_1 {
        get {
            return pieces_orientation_1;
        }
    }
    public int[] Pieces_orientation_2 {
        get {
            return pieces_orientation_2;
        }
    }
    public int[] Pieces_color_0 {
        get {
            return pieces_color_0;
        }
    }
    public int[] Pieces_color_1 {
        get {
            return pieces_color_1;
        }
    }
    public int[] Pieces_color_2 {
        get {
            return pieces_color_2;
        }
    }
    public int TutorialScreen {
        get {
            return tutorialScreen;
        }
        set {
            tutorialScreen = value;
        }
    }
}
