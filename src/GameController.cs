/*
 * Runs one game scene as a state machine. FixedUpdate reads the shared status field and moves it
 * through explosion checks, the no-moves check and piece generation, while placeholders, pieces,
 * tweens and UI handlers set status again as their animations and clicks finish. Start either
 * rebuilds the board from a JSON string kept in PlayerPrefs under a per-mode key or builds a fresh
 * board, and SAVEGAME rewrites that string each time the no-moves check finds pieces waiting. A
 * six-slice meter fills slice by slice, raises the score multiplier on each completion and, when
 * clicked, blasts every placeholder. Hammer and refresh tools cost diamonds at a price that
 * doubles per use, and game over or a second chance pays the score out as diamonds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System;
using I2.Loc;

/// <summary>
/// Other components reach the status field and the public entry points through the static instance
/// set in Awake; each Awake overwrites it, so the controller awakened last is the one reached.
/// </summary>
public class GameController : MonoBehaviour
{
    [Header("DEBUG")]

    public static GameController instance;

    [Header("gameStatus")]
    public GAMESTATUS status;

    [Header("placeholders")]
    public Color color_badSelection;

    /// <summary>
    /// Number of placeholders for the current mode, copied from GameSettingsHandler in Reset and
    /// ResumeGame; it picks which positions_N list lays out the board, and at 8 or more the board
    /// is drawn at 0.8 scale.
    /// </summary>
    public int placeholders_count;
    /// <summary>
    /// Working copy of the chosen positions_N list. Its length, not placeholders_count, sets how
    /// many placeholders are spawned, and any count outside 2 to 10 falls back to positions_6.
    /// </summary>
    List<Vector3> placeholder_position;
    /// <summary>
    /// Board layouts for 2 to 10 placeholders, one world position per placeholder, set in the
    /// Inspector.
    /// </summary>
    public List<Vector3> positions_2;
    public List<Vector3> positions_3;
    public List<Vector3> positions_4;
    public List<Vector3> positions_5;
    public List<Vector3> positions_6;
    public List<Vector3> positions_7;
    public List<Vector3> positions_8;
    public List<Vector3> positions_9;
    public List<Vector3> positions_10;

    public ObjectsPool objectpool;

    /// <summary>
    /// Live placeholders in spawn order. The board builders append to it, the clear and blast loops
    /// use its last element to flag the final call, and the resume error path clears it.
    /// </summary>
    public List<PlaceHolder> placeHolders;

    [Header("pieces")]

    public int numOfPiecesToGenerate;

    public List<Vector3> positions3pieces; //for create pieces in the start
    /// <summary>
    /// Copied into positionsPieces when numOfPiecesToGenerate is 4; every other row length uses
    /// positions3pieces.
    /// </summary>
    public List<Vector3> positions4pieces; //for create pieces in the start

    /// <summary>
    /// Resting position of each slot in the generation row, indexed by indexINRowGenerator;
    /// GeneratePieces starts each piece 500 units to the right of its slot and tweens it in.
    /// </summary>
    public List<Vector3> positionsPieces;

    /// <summary>
    /// Index into piecesByThemesList; it selects both the sprite set copied into piecesSprites and
    /// the gradient returned by colorExplosion.
    /// </summary>
    public int indexThemePieces;
    public List<PiecesTheme> piecesByThemesList;
    public List<Sprite> piecesSprites;

    /// <summary>
    /// Scale given to new pieces and, on boards of 8 or more placeholders, to placeholders; Awake
    /// sets 1 and the board builders lower it to 0.8 for dense boards.
    /// </summary>
    float scaleGame;

    [Header("Tunich")]
    public GameObject tunichGO;
    public GameObject tunichHand;
    /// <summary>
    /// Duration in seconds of each slice tween, both into the meter and back out in
    /// ResetTunichStatus.
    /// </summary>
    public float animTunichSliceTime;

    /// <summary>
    /// True while the meter is full and waiting for a click; while it is true the no-moves check
    /// never ends the game.
    /// </summary>
    public bool tunichEnabled;
    /// <summary>
    /// Slices currently in the meter, from 0 up to tunichTOTALSLICES; slice k, counting from 1, is
    /// tunichSlicesTransform[k-1].
    /// </summary>
    public int numOfSlices;
    /// <summary>
    /// Meter capacity; TunichAddSlice stops at this value and a full meter enables the blast.
    /// </summary>
    int tunichTOTALSLICES = 6; //deafult is 6
    /// <summary>
    /// Completed meters in this game; the multiplier is this value plus one, capped at 6.
    /// </summary>
    public int numOfTunichCompleted;
    /// <summary>
    /// Slice objects in fill order; a filled slice sits at local position zero.
    /// </summary>
    public List<Transform> tunichSlicesTransform;

    /// <summary>
    /// Local start position of each slice, captured once by TunichSetInitialStatus while the list
    /// is empty. ResetTunichStatus indexes it in step with tunichSlicesTransform, so it has to be
    /// filled first.
    /// </summary>
    public List<Vector3> tunichSlices_positionsStart;

    [Header("multiplier")]
    public int multiplier;

    [Header("score")]
    int score;
    /// <summary>
    /// Last end-of-game payout in diamonds; GameOver and SecondChance use it to pay only the score
    /// earned since the previous payout.
    /// </summary>
    int diamondsToGive;

    [Header("SecondChanche")]
    public GameObject SecondChancheGO;

    /// <summary>
    /// Times the no-moves check found nothing placeable in this game; ShowGameOverOrSecondChance
    /// offers a second chance only while it is at most 1.
    /// </summary>
    int numOfSecondChances;

    [Header("GameOver")]
    public GameObject GameOverGO;

    [Header("REWARD VIDEO")]
    int diamondsForVideo = 500;
    int diamondsForInterstitial = 250;

    [Header("PRICES")]
    [SerializeField]
    int price_hammer = 1000;
    [SerializeField]
    int price_refresh = 1000;

    /// <summary>
    /// Counts rows generated while INFINITE is on; GeneratePieces turns INFINITE off once the count
    /// passes 4.
    /// </summary>
    [SerializeField]
    int invincibleSteps = 0;

    /// <summary>
    /// Price labels, rewritten by FixedUpdate only when their text differs from the price.
    /// </summary>
    public TextMeshPro price_hammer_TXT;
    public TextMeshPro price_refresh_TXT;

    [Header("labels")]
    
    public List<Text> gameOverTXTs;
    /// <summary>
    /// Text shown on every gameOverTXTs label; bestscoreTXT replaces it when the latest
    /// SaveBestScore set a new record.
    /// </summary>
    public LocalizedString gameOverTXT;
    public LocalizedString bestscoreTXT;
    int bestScore;

    /// <summary>
    /// savedGame holds the last saved game JSON for the current mode, or is empty when there is
    /// none; it mirrors the PlayerPrefs key tunich_gameSaved_mode followed by the mode number.
    /// </summary>
    [Header("SAVE GAME")]
    public string savedGame = String.Empty;

    /// <summary>
    /// Diamonds paid at the latest game end or second chance.
    /// </summary>
    public int DiamondsToGive
    {
        get
        {
            return diamondsToGive;
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
    }

    public int BestScore
    {
        get
        {
            return bestScore;
        }
    }

    /// <summary>
    /// FixedUpdate branches only on CHECK_EXPLOSION, WAIT_CHECK_GAMEOVER and
    /// WAIT_TUNICH_EXPLOSIONS. The other values mark waits for animations, input, messages or ads,
    /// and each wait lasts until some other code assigns a new value.
    /// </summary>
    public enum GAMESTATUS
    {
        WAIT_GENERATION_PIECES,
        GENERATION_PIECES,
        WAIT_CHECK_GAMEOVER,
        WAIT_TOUCH,
        CHECK_EXPLOSION,
        WAIT_EXPLOSION,
        WAIT_TUNICH_ADD,
        WAIT_TUNICH_COMPLETE,
        WAIT_TUNICH_EXPLOSIONS,
        TUNICH_EXPLOSION_RUNNING,
        TOUCHING,
        WAIT_TOUCH_RELEASED,
        PAUSED,
        SECOND_CHANCHE_ASK,
        GAME_OVER,
        TUTORIAL_TYPE,
        HAMMER_ANIM,
        HAMMER_WAIT_CLICK,
        NO_MOVES,
        MESSAGE_SHOWN,
        WAIT_RW_DIAMONDS,
        WAIT_TO_BE_REWARDED_DIAMONDS,
        STORE_ON,
        NO_DIAMONDS,
        UNLOCK
    }

    private void Awake()
    {
        // Unity ignores targetFrameRate while vSyncCount is non-zero, so vSync is switched off for
        // the 60 fps cap to apply.
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
        GameController.instance = this;

        scaleGame = 1;
    }

    /// <summary>
    /// Sets every game-over label to the best-score string when bestScore is true and to the plain
    /// game-over string otherwise; assigning a LocalizedString to Text.text goes through its
    /// implicit conversion to string.
    /// </summary>
    public void SetGameOverTexts(bool bestScore = false)
    {
        LocalizedString ltxt = gameOverTXT;

        if (bestScore)
        {
            ltxt = bestscoreTXT;
        }
        foreach(Text txt in gameOverTXTs)
        {
            txt.text = ltxt;
        }
    }

    /// <summary>
    /// Restores per-game counters and copies mode settings: mode 1 gets 4 placeholders and every
    /// other mode gets 6. The slice count, row length and theme come from GameSettingsHandler, so
    /// numOfSlices starts at the configured value, not necessarily 0.
    /// </summary>
    void Reset()
    {
        GameSettingsHandler.INFINITE = false;
        status = GAMESTATUS.WAIT_GENERATION_PIECES;
        multiplier = 1;
        price_hammer = 1000;
        price_refresh = 1000;
        score = 0;
        numOfSecondChances = 0;
        diamondsToGive = 0;
        invincibleSteps = 0;

        if (GameSettingsHandler.GAMEMODE == 1)
        {
            GameSettingsHandler.NUMBERS_OF_PLACEHOLDERS = 4;
        }
        else
        {
            GameSettingsHandler.NUMBERS_OF_PLACEHOLDERS = 6;
        }

        numOfSlices = GameSettingsHandler.NUMBERS_OF_TUNICH_SLICES;

        placeholders_count = GameSettingsHandler.NUMBERS_OF_PLACEHOLDERS;
        numOfPiecesToGenerate = GameSettingsHandler.NUMBER_OF_PIECES_IN_ROW;
        indexThemePieces = GameSettingsHandler.PIECES_THEME;
    }

    void Start()
    {
        // Playing mode 1 stores hard_unlocked as 1 the first time.
        if (GameSettingsHandler.GAMEMODE.Equals(1))
        {
            if(PlayerPrefs.GetInt("hard_unlocked", 0).Equals(0))
            {
                PlayerPrefs.SetInt("hard_unlocked", 1);
            }
        }

        // The record is loaded before ResumeGame, so the first SaveBestScore compares against the
        // stored value.
        bestScore = GetBestScore();
        SoundsManager.instance.PlaySceneMusic();

        ResumeGame();
    }

    /// <summary>
    /// Mode 0 reads its own record key and every other mode shares the second key; each read goes
    /// through SecurePlayerPrefs with its own key string.
    /// </summary>
    int GetBestScore()
    {
        if (GameSettingsHandler.GAMEMODE == 0)
        {
            return SecurePlayerPrefs.GetInt("migliorePunteggio", "08tLwQZCM%x#@wzy");
        }
        else
        {
            return SecurePlayerPrefs.GetInt("migliorePunteggioEsperto", "uIid2bd!Yfwo$oki");
        }
    }

    /// <summary>
    /// Keeps the higher of the stored record and score and writes it back for the current mode even
    /// when it is unchanged. Labels switch to the best-score text only on a new record. Example:
    /// with a record of 300, a score of 450 stores 450 and shows the best-score text, while a score
    /// of 200 stores 300 and shows the plain text.
    /// </summary>
    void SaveBestScore(int score)
    {
        bool bs = false;
        if (score > bestScore)
        {
            bestScore = score;
            bs = true;
        }

        if (GameSettingsHandler.GAMEMODE == 0)
        {
            SecurePlayerPrefs.SetInt("migliorePunteggio", bestScore, "08tLwQZCM%x#@wzy");
        }
        else
        {
            SecurePlayerPrefs.SetInt("migliorePunteggioEsperto", bestScore, "uIid2bd!Yfwo$oki");
        }

        SetGameOverTexts(bs);
    }

    void Update()
    {
    }

    /// <summary>
    /// Runs on each physics step. It keeps the price and score labels in sync and advances the
    /// state machine, so a status set elsewhere is acted on at the next fixed step.
    /// </summary>
    private void FixedUpdate()
    {
        // Floors both prices at 1000.
        if (price_hammer < 1000)
        {
            price_hammer = 1000;
        }

        if (price_refresh < 1000)
        {
            price_refresh = 1000;
        }

        // Compares before writing, so the text mesh is rebuilt only when the price changed.
        if (!price_hammer_TXT.text.Equals(price_hammer.ToString()))
        {
            price_hammer_TXT.text = price_hammer.ToString();
        }

        if (!price_refresh_TXT.text.Equals(price_refresh.ToString()))
        {
            price_refresh_TXT.text = price_refresh.ToString();
        }

        // During tutorial step 11 the status is pinned to WAIT_TOUCH before the branches below
        // run, so any other status set then is replaced within one physics step.
        if(CanvasUI.instance.isTutorial && (CanvasUI.instance.tutorialSteps == 11) && status!=GAMESTATUS.WAIT_TOUCH)
        {
            status = GAMESTATUS.WAIT_TOUCH;
        }

        if (CanvasUI.instance.scoreTXt.text != score.ToString())
        {
            CanvasUI.instance.scoreTXt.text = score.ToString();
        }

        if (status == GAMESTATUS.CHECK_EXPLOSION)
        {
            Debug.Log("status = check explosion");
            //eseguo un check su tutte le placeholders, se ce ne è una che deve esplodere lo faccio esplodere e imposto lo stato su wait explosion
            //altrimenti imposto lo stato a wait check game over
            List<PlaceHolder> pl = new List<PlaceHolder>();

            foreach (PlaceHolder p in placeHolders)
            {
                if (p.isToClear())
                {
                    pl.Add(p);
                }
            }

            // When several placeholders clear together, only the last one gets true. Example:
            // three to clear get false, false, true. The status then stays WAIT_EXPLOSION until
            // code outside this method changes it.
            if (pl.Count > 0)
            {
                status = GAMESTATUS.WAIT_EXPLOSION;
                Debug.Log("status = wait explosion");

                for (int i = 0; i < pl.Count; i++)
                {
                    if (i == pl.Count - 1)
                    {
                        pl[i].RemovePiecesAllPieces(true);
                    }
                    else
                    {
                        pl[i].RemovePiecesAllPieces(false);
                    }
                }
            }
            else
            {
                // Nothing to clear, so the next step runs the no-moves check.
                status = GAMESTATUS.WAIT_CHECK_GAMEOVER;
                Debug.Log("status = wait check if GameOver");
            }
        }
        else if (status == GAMESTATUS.WAIT_CHECK_GAMEOVER)
        {
            //controllo se il gioco è finito ossia se non ci sono piu mosse da fare !!!

            List<Piece> pieces = new List<Piece>(objectpool.Get_PiecesToPlace());

            // Copies the pool's unplaced pieces before testing them.
            Debug.Log("pieces to place = " + pieces.Count);

            // An empty row is refilled at once outside the tutorial. In the tutorial only steps 1
            // and 5 advance, typing texts 1 and 3; other steps leave the status at
            // WAIT_GENERATION_PIECES.
            if (pieces.Count == 0)
            {
                status = GAMESTATUS.WAIT_GENERATION_PIECES;
                //genero nuovi pezzi e faccio partire l'inserimento dalla posizione cieca alla posizione del tabellone
                if (CanvasUI.instance.isTutorial)
                {
                    if (CanvasUI.instance.tutorialSteps == 1)
                    {
                        status = GAMESTATUS.TUTORIAL_TYPE;
                        CanvasUI.instance.tutorialSteps++;
                        TutorialTextsHandler.instance.TypeAText(1);
                    }
                    else if (CanvasUI.instance.tutorialSteps == 5)
                    {
                        status = GAMESTATUS.TUTORIAL_TYPE;
                        CanvasUI.instance.tutorialSteps++;
                        TutorialTextsHandler.instance.TypeAText(3);
                    }
                }
                else
                {
                    GeneratePieces();
                }
            }
            else
            {
                // Saving before the check means the stored game holds the row that is still to be
                // placed.
                SAVEGAME();
                //controllo se i pezzi su "pieces" possono essere messi da qualche parte, se si allora imposto lo stato su wait touch
                //altrimenti mostro il messaggio di nessuna mossa

                bool gameOver = true;
                foreach (Piece p in pieces)
                {
                    if (isPiecePlaceableSomeWhere(p))
                    {
                        gameOver = false;
                        break;
                    }
                }

                // A full or enabled meter keeps the game going, because a blast is still
                // available.
                if (tunichEnabled || numOfSlices == tunichTOTALSLICES)
                {
                    gameOver = false;
                }

                // Each no-moves result increments numOfSecondChances, and the game then holds in
                // NO_MOVES while the message is shown.
                if (gameOver)
                {
                    numOfSecondChances++;
                    status = GAMESTATUS.NO_MOVES;
                    ShowMessage();
                }
                else
                {
                    status = GAMESTATUS.WAIT_TOUCH;
                }
            }
        }
        else if (status == GAMESTATUS.WAIT_TUNICH_EXPLOSIONS)
        {
            // TunichExplodeAllExagons sets TUNICH_EXPLOSION_RUNNING first, so this branch fires
            // once per blast.
            TunichExplodeAllExagons();
        }
    }

    public void ShowMessage()
    {
        CanvasMessageHandler.instance.ShowMessage();
    }

    /// <summary>
    /// Checks run in order. A score that unlocks hard mode ends the game and unlocks it. From the
    /// second no-moves result on, the game ends. Otherwise a second chance is offered only when the
    /// second_chance rewarded video is available. Example: the first no-moves sets the count to 1
    /// and may offer a chance; the next sets it to 2 and ends the game.
    /// </summary>
    public void ShowGameOverOrSecondChance()
    {
        if (CanvasUI.instance.isToUnlockHard(score))
        {
            GameOver();
            CanvasUI.instance.UNLOCK_HARD();
        }
        else if (numOfSecondChances > 1)
        {
            GameOver();
        }
        else 
        {
            
            if(OBMENOAdsManager.instance.isAvailableRW("second_chance"))
            {
                SecondChance();
            }
            else
            {
                GameOver();
            }
        }
    }

    /// <summary>
    /// Builds tutorial stages keyed on tutorialSteps; each branch advances the step by one and
    /// types its text, and at any other step the call does nothing.
    /// </summary>
    public void CreateTutorialBoard()
    {
        if(CanvasUI.instance.tutorialSteps == 3)
        {
            status = GAMESTATUS.TUTORIAL_TYPE;
            CanvasUI.instance.tutorialSteps++;
            TutorialTextsHandler.instance.TypeAText(2);

            ObjectsPool.instance.DeactiveAllItem("piece");

            foreach (PlaceHolder p in placeHolders)
            {
                p.Reset();
            }

            // Fills each placeholder from tutorialBoard by index, so tutorialBoard needs at least
            // as many entries as placeHolders; only the placeholder at index 2 gets firstOne.
            for (int i=0; i<placeHolders.Count; i++)
            {
                bool firstOne = false;

                if(i==2)
                {
                    firstOne = true;
                }
                placeHolders[i].FillForTutorial(CanvasUI.instance.tutorialBoard[i], firstOne);
            }
        }
        else if (CanvasUI.instance.tutorialSteps == 7)
        {
            status = GAMESTATUS.TUTORIAL_TYPE;
            CanvasUI.instance.tutorialSteps++;
            TutorialTextsHandler.instance.TypeAText(4);

            // Step 7 hides the unplaced row.
            List<Piece> pieces = ObjectsPool.instance.Get_PiecesToPlace();
            
            foreach(Piece p in pieces)
            {
                p.gameObject.SetActive(false);
            }
        }
        else if(CanvasUI.instance.tutorialSteps==9)
        {
            status = GAMESTATUS.TUTORIAL_TYPE;
            CanvasUI.instance.tutorialSteps++;
            TutorialTextsHandler.instance.TypeAText(5);

            // Runs five times, for i from 1 to 5, leaving a meter that started empty one slice
            // short of full.
            for (int i=1; i<6; i++)
            {
                TunichAddSlice();
            }
        }
    }

    /// <summary>
    /// Tests the piece's rotation, as text, against each placeholder's canRecive and returns true
    /// on the first that accepts it.
    /// </summary>
    bool isPiecePlaceableSomeWhere(Piece p)
    {
        foreach(PlaceHolder pl in placeHolders)
        {
            if(pl.canRecive(p.rotation.ToString()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// With -1 it returns one of the first three sprites at random (integer Random.Range excludes
    /// its upper bound, so 0, 1 or 2); any other value indexes piecesSprites directly.
    /// </summary>
    public Sprite GetSprite(int _index =-1)
    {        
        int Length = 3;

        if(_index==-1)
        {
            int index = UnityEngine.Random.Range(0, Length);
            return piecesSprites[index];    
        }
        else
        {
            return piecesSprites[_index];
        }
    }

    public void GeneratePieces(bool outposition = true)
    {
        if (CanvasUI.instance.isTutorial)
        {
            // Tutorial step 0 only types the first text and spawns nothing.
            if (CanvasUI.instance.tutorialSteps == 0)
            {
                status = GAMESTATUS.TUTORIAL_TYPE;
                TutorialTextsHandler.instance.TypeAText(0);
                return;
            }
        }
        // Candidate rotations, one entry per slot each placeholder accepts (see
        // GetAllAvailablePositions).
        List<int> allPositions = new List<int>(GetAllAvailablePositions());
        List<int> rotations = new List<int>();

        // INFINITE lasts four rows. RefreshPieces sets invincibleSteps to 0, and the next four
        // rows raise it to 1 through 4. On the fifth it passes 4, resets and turns INFINITE off
        // before that row is built.
        if(GameSettingsHandler.INFINITE)
        {
            invincibleSteps++;
            if(invincibleSteps>4)
            {
                invincibleSteps = 0;
                GameSettingsHandler.INFINITE = false;
            }
        }

        // ADSVERSION switches INFINITE back on at every row.
        if(GameSettingsHandler.ADSVERSION)
        {
            GameSettingsHandler.INFINITE = true;
        }

        if (GameSettingsHandler.INFINITE)
        {
            // Draws without replacement, so each piece gets a different entry of the candidate
            // list; the same rotation can still repeat when several placeholders accept it.
            for (int i = 0; i < numOfPiecesToGenerate; i++)
            {
                int index = UnityEngine.Random.Range(0, allPositions.Count);
                rotations.Add(allPositions[index]);
                allPositions.RemoveAt(index);
            }
        }
        else
        {
            // Without INFINITE only one rotation is drawn, and one random slot below receives it.
            int index = UnityEngine.Random.Range(0, allPositions.Count);
            rotations.Add(allPositions[index]);
        }

        List<int> piecesAvailable = new List<int>();

        if (GameSettingsHandler.INFINITE)
        {
            for (int i = 0; i < numOfPiecesToGenerate; i++)
            {
                piecesAvailable.Add(i);
            }
        }
        else
        {
            // Example: a row of 3 with index 1 gives slot 1 rotations[0], and slots 0 and 2 get
            // rotation -1.
            int index = UnityEngine.Random.Range(0, numOfPiecesToGenerate);
            piecesAvailable.Add(index);
        }
        
        for (int i = 0; i < numOfPiecesToGenerate; i++)
        {
            GameObject p = objectpool.GetPoolObject("piece");
            Piece pp = p.GetComponent<Piece>();
            pp.indexINRowGenerator = i;

            if (CanvasUI.instance.isTutorial)
            {
                // Tutorial entry i supplies the rotation in x and the sprite index in y.
                pp.sr.sprite = GetSprite((int)CanvasUI.instance.GetPiecesTutorial()[i].y);
                pp.SetRotation((int)CanvasUI.instance.GetPiecesTutorial()[i].x);
            }
            else
            {
                pp.sr.sprite = GetSprite();
                if (piecesAvailable.Contains(i))
                {
                    if (GameSettingsHandler.INFINITE)
                    {
                        pp.SetRotation(rotations[i]);
                    }
                    else
                    {
                        pp.SetRotation(rotations[0]);
                    }
                }
                else
                {
                    pp.SetRotation(-1);
                }
            }

            p.transform.localScale = new Vector3(scaleGame, scaleGame, 1f);

            p.transform.position = GetPiecePosition(i, true);

            p.SetActive(true);
            // Each piece waits 0.1 s per slot before moving (0, 0.1 and 0.2 s for three), and only
            // the last passes true to Move.
            if (i < numOfPiecesToGenerate - 1)
            {
                pp.Move(positionsPieces[i], i * 0.1f, false);
            }
            else
            {
                Debug.Log("Last move");
                pp.Move(positionsPieces[i], i * 0.1f, true);
            }
        }
    }

    /// <summary>
    /// Returns the slot's resting position, shifted 500 units along x when outposition is true.
    /// </summary>
    Vector3 GetPiecePosition(int index, bool outposition)
    {
        Vector3 pos = positionsPieces[index];

        if (outposition)
        {
            pos.x += 500;
        }
        return pos;
    }

    /// <summary>
    /// World position of slot index inside the given placeholder.
    /// </summary>
    public Vector3 SetPieceInPlaceHolderPosition(PlaceHolder pl, int index)
    {
        return pl.positionsPiece[index].transform.position;
    }

    /// <summary>
    /// Lists slot indices 0 to 5 for every placeholder that accepts them and keeps duplicates.
    /// Example: if the first placeholder accepts 0 and 3 and the second accepts 3, the result is
    /// [0, 3, 3], so GeneratePieces draws 3 twice as often.
    /// </summary>
    public List<int> GetAllAvailablePositions()
    {
        List<int> possiblePieces = new List<int>();
        for (int i = 0; i < placeHolders.Count; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (placeHolders[i].canRecive(j.ToString()))
                {
                    possiblePieces.Add(j);
                }
            }
        }

        Debug.Log("Placeable pieces are " + possiblePieces.Count);

        return possiblePieces;
    }

    public Gradient colorExplosion(Sprite sr)
    {
        // Gradient for this sprite from the current theme.
        return piecesByThemesList[indexThemePieces].getGradient(sr);
    }

    /// <summary>
    /// Shows numOfSlices on the meter without animation.
    /// </summary>
    void TunichSetInitialStatus()
    {
        tunichGO.transform.DOKill();
        tunichGO.transform.localScale = Vector3.one;

        // Captured only on the first call, while every slice still sits at its scene position;
        // later calls reuse it.
        if (tunichSlices_positionsStart.Count == 0)
        {
            for (int i = 0; i < tunichSlicesTransform.Count; i++)
            {
                tunichSlices_positionsStart.Add(tunichSlicesTransform[i].localPosition);
            }
        }

        for (int i = 0; i < tunichSlicesTransform.Count; i++)
        {

            tunichSlicesTransform[i].gameObject.transform.DOKill();
            // Slices below numOfSlices snap to zero, the filled spot, and the others keep their
            // current position.
            if (i < numOfSlices)
            {
                tunichSlicesTransform[i].gameObject.transform.localPosition = Vector3.zero;
            }
        }

        // A full meter is enabled and pulsing at once, which is how a resumed full meter becomes
        // clickable.
        if (numOfSlices == tunichTOTALSLICES)
        {
            tunichHand.SetActive(true);
            tunichEnabled = true;
            TunichPulse();
        }
    }

    /// <summary>
    /// Empties the meter by moving slices back to their captured start positions, tweened over
    /// animTunichSliceTime or instantly when newGame is true. Only newGame clears
    /// numOfTunichCompleted and hides the hand, so after a normal blast the multiplier earned so
    /// far stays.
    /// </summary>
    void ResetTunichStatus(bool newGame = false)
    {
        // Killing running tweens first stops a pulse or an unfinished slice tween from moving
        // objects during the reset.
        tunichGO.transform.DOKill();
        tunichGO.transform.localScale = Vector3.one;

        for (int i = 0; i < tunichSlicesTransform.Count; i++)
        {

            tunichSlicesTransform[i].gameObject.transform.DOKill();
            if (!newGame)
            {
                tunichSlicesTransform[i].gameObject.transform.DOLocalMove(tunichSlices_positionsStart[i], animTunichSliceTime, false);
            }
            else
            {
                tunichSlicesTransform[i].gameObject.transform.localPosition = tunichSlices_positionsStart[i];
            }
        }

        tunichEnabled = false;

        if (newGame)
        {
            numOfSlices = 0;
            numOfTunichCompleted = 0;

            tunichHand.SetActive(false);
        }
        else
        {
            numOfSlices = 0;
        }
    }

    public void TunichAddSlice()
    {
        // WAIT_TUNICH_ADD holds the state machine until the slice tween's callback sets
        // WAIT_CHECK_GAMEOVER.
        status = GAMESTATUS.WAIT_TUNICH_ADD;

        // Returns at a full meter; no caller reaches it then, since a full meter (also a resumed
        // one) sets tunichEnabled.
        if (numOfSlices == tunichTOTALSLICES)
        {
            return;
        }
        
        numOfSlices++;

        SoundsManager.instance.Play("tunich_slice");

        if (numOfSlices < tunichTOTALSLICES)
        {
            // The slice just counted, index numOfSlices-1, tweens to zero.
            tunichSlicesTransform[numOfSlices-1].DOLocalMove(Vector3.zero, animTunichSliceTime, false).OnComplete(()=>ChangeStatusAfterSliceMoveNOTunichComplete());
        }
        else
        {
            // Filling the last slice enables the blast and counts a completion. Example: the first
            // full meter gives multiplier 2, and the fifth and every later one give 6.
            numOfSlices = tunichTOTALSLICES;
            tunichSlicesTransform[numOfSlices - 1].DOLocalMove(Vector3.zero, animTunichSliceTime, false).OnComplete(() => ChangeStatusAfterSliceMoveTunichComplete());
            tunichEnabled = true;
            numOfTunichCompleted++;
            if (numOfTunichCompleted + 1 > 6)
            {
                multiplier = 6;
            }
            else
            {
                multiplier = numOfTunichCompleted + 1;
            }
        }
    }

    void ChangeStatusAfterSliceMoveNOTunichComplete()
    {
        status = GAMESTATUS.WAIT_CHECK_GAMEOVER;
    }

    /// <summary>
    /// The completion callback plays the sound, shows the hand and starts the pulse before
    /// releasing the state machine.
    /// </summary>
    void ChangeStatusAfterSliceMoveTunichComplete()
    {
        SoundsManager.instance.Play("tunich_complete");        
        tunichHand.SetActive(true);
        TunichPulse();
        status = GAMESTATUS.WAIT_CHECK_GAMEOVER;
    }

    public void TUNICH_CLICK()
    {
        if (CanvasUI.instance.isTutorial)
        {
            if (CanvasUI.instance.tutorialSteps == 11)
            {
                CanvasUI.instance.tutorialSteps++;
            }
        }

        // The next FixedUpdate sees WAIT_TUNICH_EXPLOSIONS and blasts every placeholder.
        SoundsManager.instance.Play("tunich_click");
        tunichHand.SetActive(false);
        //blast all the hexagons
        status = GAMESTATUS.WAIT_TUNICH_EXPLOSIONS;
        tunichEnabled = false;
        
        // In the tutorial the click ends the tutorial: meter, score, save string and multiplier
        // return to their start values.
        if (CanvasUI.instance.isTutorial)
        {
            ResetTunichStatus(true);
            score = 0;
            savedGame = String.Empty;
            multiplier = 1;

            CanvasUI.instance.TutorialCompleted();
        }
        else
        {
            // Normal play empties the meter with animation but keeps numOfTunichCompleted and the
            // multiplier.
            ResetTunichStatus();
        }
        
    }

    public void TunichPulse()
    {
        // Restarts from full scale, then scales between 1 and 0.9 over 0.5 s each way in an
        // endless loop; DOKill first keeps repeated calls from stacking loops.
        tunichGO.transform.DOKill();
        tunichGO.transform.localScale = Vector3.one;
        Vector3 localS = new Vector3(0.9f, 0.9f, 1);
        tunichGO.transform.DOScale(localS, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void TunichExplodeAllExagons()
    {
        // Marks the blast as running and calls TunichExplosion on each placeholder, passing true
        // only to the last.
        status = GAMESTATUS.TUNICH_EXPLOSION_RUNNING;
        for (int i = 0; i < placeHolders.Count; i++)
        {
            bool isLastOne = false;
            if (i == placeHolders.Count - 1)
            {
                isLastOne = true;
            }
            placeHolders[i].TunichExplosion(isLastOne);
        }
    }

    public void ChangePieces()
    {
        // Hides every unplaced piece; the next no-moves check then finds an empty row and
        // generates a new one.
        List<Piece> pieces = new List<Piece>(objectpool.Get_PiecesToPlace());

        foreach (Piece p in pieces)
        {
            p.gameObject.SetActive(false);
        }

        status = GAMESTATUS.WAIT_CHECK_GAMEOVER;
    }

    public void RefreshPieces()
    {
        // A fresh count gives the replacement row and the three after it rotations drawn only from
        // accepted slots (see GeneratePieces).
        GameSettingsHandler.INFINITE = true;
        invincibleSteps = 0;
        ChangePieces();
    }

    public void AddPoints(int points)
    {
        AddPts(points);
    }

    /// <summary>
    /// Adds pts only when it equals the multiplier, 5 times it or 10 times it, and ignores any
    /// other value. Example: with multiplier 3, 3, 15 and 30 count but 12 is dropped.
    /// </summary>
    void AddPts(int pts)
    {
        Debug.Log("POINTS ARE = " + pts);
        List<int> pt = new List<int>();
        
        pt.Add(multiplier);
        pt.Add(5 * multiplier);
        pt.Add(10 * multiplier);
        
        if (pt.Contains(pts))
        {
            score += pts;
        }
    }

    public void RewardDiamonds(bool video = true)
    {
        // A video pays 500 and an interstitial 250.
        if (video)
        {
            AddDiamondsForVideo();
        }
        else
        {
            AddDiamondsForInterstitial();
        }
    }

    public void RewardUsers()
    {
        // Closes both end panels and refreshes the row, continuing the same game.
        GameOverGO.SetActive(false);
        SecondChancheGO.SetActive(false);
        RefreshPieces();
    }

    //TOOLS=========================
    public void Refresh()
    {
        // Charges the price read before AddPrice doubles it: at 1000 the player pays 1000 and the
        // next refresh costs 2000. Without enough diamonds the no-diamonds message is shown
        // instead.
        if (CanvasUI.instance.TotalDiamonds >= price_refresh)
        {
            int price = price_refresh;

            AddPrice(false);
            RemoveDiamonds(price * -1);
            RewardUsers();
            FirebaseInit.instance.Event_toolUsed("reload");
        }
        else
        {
            instance.status = GAMESTATUS.NO_DIAMONDS;
            ShowMessage();
            FirebaseInit.instance.Event_toolNotAvailable("noDiamonds");
        }
    }

    void AddDiamondsForInterstitial()
    {
        // Every diamond change goes through CanvasUI.AddDiamonds with the same key string.
        CanvasUI.instance.AddDiamonds("HAF!666&", diamondsForInterstitial);
    }

    void AddDiamondsForVideo()
    {
        CanvasUI.instance.AddDiamonds("HAF!666&", diamondsForVideo);
    }

    void RemoveDiamonds(int num)
    {
        // num is expected to be already negated by the caller.
        CanvasUI.instance.AddDiamonds("HAF!666&", num);
    }

    public void GameOver()
    {
        // Clears the stored save for this mode, so the next Start builds a new game.
        savedGame = String.Empty;
        PlayerPrefs.SetString("tunich_gameSaved_mode"+GameSettingsHandler.GAMEMODE.ToString(), savedGame);

        SocialManager.Instance.RecordAScore(score);

        FirebaseInit.instance.Event_GAMEEND(score);

        status = GAMESTATUS.GAME_OVER;

        SoundsManager.instance.PlaySceneMusic();
        
        // Pays only what is not yet paid. Example: after a second chance paid 400 at score 400, a
        // final score of 700 pays |700 - 400| = 300, so the total equals the final score. With
        // nothing paid before, the whole score is paid.
        if (diamondsToGive > 0)
        {
            diamondsToGive = Mathf.Abs(score - diamondsToGive);
        }
        else
        {
            diamondsToGive = score;
        }

        // The record is saved before the panel appears, so its labels already show the right text.
        SaveBestScore(score);
        AddEndDiamonds();
        GameOverGO.SetActive(true);

        OBMENOAdsManager.instance.Show_FS("game_over");
    }

    void AddEndDiamonds()
    {
        CanvasUI.instance.AddDiamonds("HAF!666&", diamondsToGive);
    }

    /// <summary>
    /// Same save clearing, payout and record steps as GameOver, but it holds in SECOND_CHANCHE_ASK
    /// with the second-chance panel and leaves the board untouched.
    /// </summary>
    public void SecondChance()
    {
        savedGame = String.Empty;
        PlayerPrefs.SetString("tunich_gameSaved_mode"+GameSettingsHandler.GAMEMODE.ToString(), savedGame);

        SocialManager.Instance.RecordAScore(score);

        status = GAMESTATUS.SECOND_CHANCHE_ASK;
        if (diamondsToGive > 0)
        {
            diamondsToGive = Mathf.Abs(score - diamondsToGive);
        }
        else
        {
            diamondsToGive = score;
        }

        // Paid now, so a later GameOver subtracts this amount.
        AddEndDiamonds();

        SaveBestScore(score);

        SecondChancheGO.SetActive(true);
    }

    public void GOMainFromGameOver()
    {
        SceneManager.LoadScene("Main");
    }

    void DeactiveGameOver()
    {
        GameOverGO.SetActive(false);
        SecondChancheGO.SetActive(false);
    }

    /// <summary>
    /// Restarts in place on the existing placeholders instead of spawning new ones. Counters,
    /// pieces, placeholders and the meter are reset, and with numOfTunichCompleted cleared the
    /// multiplier becomes 1.
    /// </summary>
    public void NewGame()
    {
        ButtonVideoInGame.instance.Reset();

        savedGame = String.Empty;

        DeactiveGameOver();

        Reset();

        ObjectsPool.instance.DeactiveAllItem("piece");
        for (int i = 0; i < placeHolders.Count; i++)
        {
            placeHolders[i].Reset();
        }

        ResetTunichStatus(true);

        if (numOfTunichCompleted + 1 > 6)
        {
            multiplier = 6;
        }
        else
        {
            multiplier = numOfTunichCompleted + 1;
        }

        GeneratePieces();

        SoundsManager.instance.PlaySceneMusic();

        OBMENOAdsManager.instance.Show_FS("game_over");
    }

    public static string LabelJSON(string _label)
    {
        // Wraps text in double quotes without escaping, so text passed in must not contain quotes
        // or backslashes for ResumeGame to parse it. Example: score becomes "score" with its
        // quotes.
        return "\"" + _label + "\"";
    }

    public void SAVEGAME()
    {
        // Writes nothing in the tutorial or ads builds. Otherwise it concatenates JSON such as
        // {"placeHolders":["...","..."],"pieces":[...],"score":120,...,"numOfSlices":3} and stores
        // it under the per-mode key.
        if (CanvasUI.instance.isTutorial || GameSettingsHandler.ADSVERSION)
        {
            return;
        }

        string s_json = "{" + LabelJSON("placeHolders") + ":[";

        //SAVE THE TABLE
        for (int i = 0; i < placeHolders.Count; i++)
        {
            // Each placeholder status is stored as a quoted string; ResumeGame reads the value E
            // back as an empty status.
            s_json += LabelJSON(placeHolders[i].GetJSONVersion());
            if (i < placeHolders.Count - 1)
            {
                s_json += ",";
            }
        }

        s_json += "]" + ",";

        //SAVE THE PIECES
        s_json += LabelJSON("pieces") + ":[";
        // Takes every pooled piece, placed or not, and inserts each GetJSONVersion as is; it has
        // to yield an object with the placed, indexRow, rotation, indexSprite and position fields
        // that ResumeGame reads.
        List<Piece> allPieces = ObjectsPool.instance.GetAllPieces();

        for (int i = 0; i < allPieces.Count; i++)
        {
            s_json += allPieces[i].GetJSONVersion();
            if (i < allPieces.Count - 1)
            {
                s_json += ",";
            }
        }

        s_json += "]" + ",";

        // These key names must match the keys ResumeGame reads.
        s_json += LabelJSON("score") + ":" + score.ToString();

        s_json += ",";
        s_json += LabelJSON("numOfSecondChances") + ":" + numOfSecondChances.ToString();

        s_json += ",";
        s_json += LabelJSON("diamondsToGive") + ":" + diamondsToGive.ToString();

        s_json += ",";
        s_json += LabelJSON("invincibleSteps") + ":" + invincibleSteps.ToString();

        s_json += ",";
        s_json += LabelJSON("numOfTunichCompleted") + ":" + numOfTunichCompleted.ToString();

        s_json += ",";
        s_json += LabelJSON("multiplier") + ":" + multiplier.ToString();

        s_json += ",";
        s_json += LabelJSON("price_hammer") + ":" + price_hammer.ToString();

        s_json += ",";
        s_json += LabelJSON("price_refresh") + ":" + price_refresh.ToString();

        s_json += ",";
        s_json += LabelJSON("numOfSlices") + ":" + numOfSlices.ToString();

        s_json += "}";

        savedGame = s_json;
        PlayerPrefs.SetString("tunich_gameSaved_mode" + GameSettingsHandler.GAMEMODE.ToString(), savedGame);
    }

    //Ripristina i parametri del resume creati in save

    public void ResumeGame()
    {
        // Ads builds never resume. Otherwise an empty stored string starts a new game, and
        // anything else is parsed and rebuilt. Any exception during the rebuild clears what was
        // spawned and starts a new game.
        if(GameSettingsHandler.ADSVERSION)
        {
            savedGame = String.Empty;
            CreateAGameNotResumed();
        }
        else
        {
            savedGame = PlayerPrefs.GetString("tunich_gameSaved_mode"+GameSettingsHandler.GAMEMODE.ToString(), String.Empty);
            if (savedGame.Equals(String.Empty))
            {
                CreateAGameNotResumed();
            }
            else
            {
                try
                {
                    Debug.Log("RESUME GAME");
                    var json = SimpleJSON.JSON.Parse(savedGame);

                    // INFINITE and invincibleSteps restart at off and 0 regardless of the save,
                    // and the multiplier set here is overwritten by the saved value below.
                    GameSettingsHandler.INFINITE = false;
                    status = GAMESTATUS.WAIT_GENERATION_PIECES;
                    multiplier = 1;
                    score = json["score"].AsInt;
                    numOfSecondChances = json["numOfSecondChances"].AsInt;
                    diamondsToGive = json["diamondsToGive"].AsInt;
                    invincibleSteps = 0;
                    numOfTunichCompleted = json["numOfTunichCompleted"].AsInt;
                    numOfSlices = json["numOfSlices"].AsInt;
                    multiplier = json["multiplier"].AsInt;
                    price_hammer = json["price_hammer"].AsInt;
                    price_refresh = json["price_refresh"].AsInt;

                    if(GameSettingsHandler.GAMEMODE==1)
                    {
                        GameSettingsHandler.NUMBERS_OF_PLACEHOLDERS = 4;
                    }
                    else
                    {
                        GameSettingsHandler.NUMBERS_OF_PLACEHOLDERS = 6;
                    }

                    placeholders_count = GameSettingsHandler.NUMBERS_OF_PLACEHOLDERS;
                    numOfPiecesToGenerate = GameSettingsHandler.NUMBER_OF_PIECES_IN_ROW;
                    indexThemePieces = GameSettingsHandler.PIECES_THEME;

                    // Same layout choice as CreateAGameNotResumed.
                    switch (placeholders_count)
                    {
                        case 2:
                            placeholder_position = new List<Vector3>(positions_2);
                            break;
                        case 3:
                            placeholder_position = new List<Vector3>(positions_3);
                            break;
                        case 4:
                            placeholder_position = new List<Vector3>(positions_4);
                            break;
                        case 5:
                            placeholder_position = new List<Vector3>(positions_5);
                            break;
                        case 6:
                            placeholder_position = new List<Vector3>(positions_6);
                            break;
                        case 7:
                            placeholder_position = new List<Vector3>(positions_7);
                            break;
                        case 8:
                            placeholder_position = new List<Vector3>(positions_8);
                            break;
                        case 9:
                            placeholder_position = new List<Vector3>(positions_9);
                            break;
                        case 10:
                            placeholder_position = new List<Vector3>(positions_10);
                            break;
                        default:
                            placeholder_position = new List<Vector3>(positions_6);
                            break;
                    }

                    SimpleJSON.JSONArray ja = json["placeHolders"].AsArray;

                    // Spawns one placeholder per layout position and reads saved status i for it,
                    // so the saved array has to follow the same layout order.
                    for (int i = 0; i < placeholder_position.Count; i++)
                    {
                        var cellStatus = (string)ja[i];
                        if (cellStatus == "E")
                        {
                            cellStatus = String.Empty;
                        }


                        GameObject go = objectpool.GetPoolObject("placeholder");

                        go.transform.position = placeholder_position[i];
                        go.GetComponent<PlaceHolder>().SetStartStatus(cellStatus);

                        // Dense boards use 0.8, which GeneratePieces then also applies to new
                        // pieces.
                        if (placeholders_count >= 8)
                        {
                            scaleGame = 0.8f;
                            go.transform.localScale = new Vector3(scaleGame, scaleGame, 1f);
                        }

                        go.SetActive(true);

                        placeHolders.Add(go.GetComponent<PlaceHolder>());
                    }

                    piecesSprites = new List<Sprite>(piecesByThemesList[indexThemePieces].pieces);

                    //restart the pieces

                    SimpleJSON.JSONArray ja2 = json["pieces"].AsArray;

                    // Restores each saved piece directly at its saved position with its rotation,
                    // sprite index, placed flag and row slot, without tweening.
                    for (int i = 0; i < ja2.Count; i++)
                    {
                        bool placed = ja2[i]["placed"].AsBool;

                        int indexrow = ja2[i]["indexRow"].AsInt;
                        int rot = ja2[i]["rotation"].AsInt;
                        int indexsprite = ja2[i]["indexSprite"].AsInt;

                        Vector3 pos = Vector3.zero;

                        pos.x = ja2[i]["position"][0].AsFloat;
                        pos.y = ja2[i]["position"][1].AsFloat;
                        pos.z = ja2[i]["position"][2].AsFloat;


                        GameObject go = ObjectsPool.instance.GetPoolObject("piece");

                        Piece p = go.GetComponent<Piece>();

                        p.SetRotation(rot);
                        p.sr.sprite = GetSprite(indexsprite);

                        go.transform.position = pos;

                        go.SetActive(true);

                        p.placed = placed;
                        p.indexINRowGenerator = indexrow;
                    }

                    switch (numOfPiecesToGenerate)
                    {
                        case 4:
                            positionsPieces=new List<Vector3>(positions4pieces);
                            break;
                        default:
                            positionsPieces = new List<Vector3>(positions3pieces);
                            break;
                    }

                    // Shows the saved slice count on the meter.
                    TunichSetInitialStatus();

                    //ACTIVE SCORE
                    CanvasUI.instance.ActiveScore();

                    GameSettingsHandler.INFINITE = false;
                    

                    // WAIT_CHECK_GAMEOVER makes the next step test the restored row, or generate
                    // one if it was empty.
                    status = GAMESTATUS.WAIT_CHECK_GAMEOVER;
                }
                catch (Exception)
                {
                    // The error path empties the placeholder list and deactivates pool items
                    // before building a fresh game.
                    Debug.LogError("Error on resume A game...create new one");

                    savedGame = String.Empty;
                    placeHolders.Clear();
                    objectpool.DeactiveAllItem(String.Empty);
                    CreateAGameNotResumed();
                }
            }
        }
    }

    /// <summary>
    /// Builds a fresh board after Reset. It spawns placeholders with empty status, optionally
    /// prefills them, then sets up the row slots, the meter, the first row of pieces and the
    /// multiplier.
    /// </summary>
    void CreateAGameNotResumed()
    {
        Debug.Log("NEW GAME");
        Reset();
        switch (placeholders_count)
        {
            case 2:
                placeholder_position = new List<Vector3>(positions_2);
                break;
            case 3:
                placeholder_position = new List<Vector3>(positions_3);
                break;
            case 4:
                placeholder_position = new List<Vector3>(positions_4);
                break;
            case 5:
                placeholder_position = new List<Vector3>(positions_5);
                break;
            case 6:
                placeholder_position = new List<Vector3>(positions_6);
                break;
            case 7:
                placeholder_position = new List<Vector3>(positions_7);
                break;
            case 8:
                placeholder_position = new List<Vector3>(positions_8);
                break;
            case 9:
                placeholder_position = new List<Vector3>(positions_9);
                break;
            case 10:
                placeholder_position = new List<Vector3>(positions_10);
                break;
            default:
                placeholder_position = new List<Vector3>(positions_6);
                break;
        }

        for (int i = 0; i < placeholder_position.Count; i++)
        {
            GameObject go = objectpool.GetPoolObject("placeholder");

            go.transform.position = placeholder_position[i];
            go.GetComponent<PlaceHolder>().SetStartStatus(String.Empty);

            if (placeholders_count >= 8)
            {
                scaleGame = 0.8f;
                go.transform.localScale = new Vector3(scaleGame, scaleGame, 1f);
            }

            go.SetActive(true);

            placeHolders.Add(go.GetComponent<PlaceHolder>());
        }

        piecesSprites = new List<Sprite>(piecesByThemesList[indexThemePieces].pieces);

        // BOARDFULL gives each placeholder a status listing five of the six slot digits and leaves
        // one random slot open. Example: index 2 gives 01345.
        if (GameSettingsHandler.BOARDFULL)
        {
            // One random placeholder draws all its pieces with the same sprite.
            int indexForSingleSprite = UnityEngine.Random.Range(0, placeHolders.Count);
            int indexForSpriteInGame = UnityEngine.Random.Range(0, 3);

            for (int i = 0; i < placeHolders.Count; i++)
            {
                int index = UnityEngine.Random.Range(0, 6);
                string text = String.Empty;

                for (int j = 0; j < 6; j++)
                {
                    if (index != j)
                    {
                        text += j.ToString();
                    }
                }

                placeHolders[i].SetStartStatus(text);
            }

            // For each slot that canRecive refuses, a placed piece is spawned at that slot's
            // position with z set to -5.
            for (int i = 0; i < placeHolders.Count; i++)
            {
                PlaceHolder ph = placeHolders[i];
                for (int j = 0; j < 6; j++)
                {
                    if (!ph.canRecive(j.ToString()))
                    {
                        GameObject go = ObjectsPool.instance.GetPoolObject("piece");
                        Piece pP = go.GetComponent<Piece>();
                        pP.SetRotation(j);

                        Vector3 pos = ph.positionsPiece[j].position;
                        pos.z = -5;

                        if (i == indexForSingleSprite)
                        {
                            pP.sr.sprite = GetSprite(indexForSpriteInGame);
                        }
                        else
                        {
                            pP.sr.sprite = GetSprite();
                        }

                        go.transform.position = pos;

                        go.SetActive(true);

                        pP.placed = true;
                    }
                }
            }
        }

        switch (numOfPiecesToGenerate)
        {
            case 4:
                positionsPieces = new List<Vector3>(positions4pieces);
                break;
            default:
                positionsPieces = new List<Vector3>(positions3pieces);
                break;
        }

        // numOfSlices here is the setting copied in Reset.
        TunichSetInitialStatus();

        GeneratePieces();

        // The multiplier comes from completed meters, capped at 6.
        if (numOfTunichCompleted + 1 > 6)
        {
            multiplier = 6;
        }
        else
        {
            multiplier = numOfTunichCompleted + 1;
        }

        CanvasUI.instance.ActiveScore();
    }

    public void ClickHammer()
    {
        // The status becomes HAMMER_ANIM first and stays there when the board is empty and the
        // message is shown.
        instance.status = GAMESTATUS.HAMMER_ANIM;
        List<PlaceHolder> ph = new List<PlaceHolder>();

        foreach (PlaceHolder pl in placeHolders)
        {

            if (!pl.Status.Equals(String.Empty))
            {
                ph.Add(pl);
            }
        }

        if (ph.Count == 0)
        {
            Debug.Log("can't use hammer because board is empty");
            ShowMessage();
            FirebaseInit.instance.Event_toolNotAvailable("emptyBoard");
        } 
        else if (CanvasUI.instance.TotalDiamonds >= price_hammer)
        {
            int price = price_hammer;
            AddPrice();
            RemoveDiamonds(price * -1);

            instance.status = GAMESTATUS.HAMMER_WAIT_CLICK;

            FirebaseInit.instance.Event_toolUsed("hammer");

            foreach (PlaceHolder p in ph)
            {
                p.PulseForHammer();
            }
        }
        else
        {
            // Not enough diamonds shows the no-diamonds message instead.
            instance.status = GAMESTATUS.NO_DIAMONDS;
            ShowMessage();
            FirebaseInit.instance.Event_toolNotAvailable("noDiamonds");
        }
    }

    /// <summary>
    /// Stops the pulse on every placeholder, including those that were not pulsing.
    /// </summary>
    public void StopHammerAnim()
    {
        foreach (PlaceHolder ph in placeHolders)
        {
            ph.HammerStopPulse();
        }
    }

    public void ClickDiamondsFreeInGame()
    {
        // In the editor the video reward is granted directly with no ad.
        if (Application.isEditor)
        {
            RewardDiamonds();
            return;
        }

        // On device an available interstitial is shown with status WAIT_TOUCH; otherwise the
        // status becomes WAIT_RW_DIAMONDS and a message is shown.
        if (!OBMENOAdsManager.instance.isInterstitialAvailable("game_diamonds"))
        {
            status = GAMESTATUS.WAIT_RW_DIAMONDS;
            ShowMessage();
        }
        else
        {
            status = GAMESTATUS.WAIT_TOUCH;
            OBMENOAdsManager.instance.Show_FS("game_diamonds");
        }
    }

    /// <summary>
    /// Doubles the hammer price by default and the refresh price when hammer is false. Example:
    /// 1000, then 2000, then 4000.
    /// </summary>
    public void AddPrice(bool hammer = true)
    {
        if (hammer)
        {
            price_hammer *= 2;
        }
        else
        {
            price_refresh *= 2;
        }
    }
}
