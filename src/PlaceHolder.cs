/*
 * A hexagon slot on the board that records which of its piece positions are filled in the string
 * status, one digit per piece rotation. It also shows selection feedback through the selector
 * sprite and the highlight. Callers check canRecive before AddPiece, and isToClear reports a full
 * slot. RemovePiecesAllPieces, TunichExplosion and HammerExplosion then find Piece objects within
 * 20 units, disable them and spawn pooled explosions at each piece's slot. All three also move
 * GameController's status on, and the first two award points through pooled Plus objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class PlaceHolder : MonoBehaviour
{

    /// <summary>
    /// Its colour shows the selection state: clear, white or the bad-selection colour; it is also
    /// pulsed while a hammer is offered.
    /// </summary>
    public SpriteRenderer sr_selector;
    /// <summary>
    /// Indexed by a piece's rotation, so each rotation digit must be a valid index here.
    /// </summary>
    public List<Transform> positionsPiece;
    public GameObject pieceHiglight;
    public GameObject hammerIcon;

    [SerializeField]
    string status = string.Empty;
    /// <summary>
    /// The last applied selection state, so repeated calls with the same state do nothing.
    /// </summary>
    string selection_status = string.Empty;

    //Selection status possible values
    //wait
    //selection_yes
    //selection_no

    public string Status
    {
        get
        {
            return status;
        }
    }

    private void OnEnable()
    {
        // If selection_status is already "wait", this call changes nothing and the colours stay as
        // they were.
        SetSpriteSelectionStatus("wait");
        hammerIcon.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        if (status!= "selection_yes")
        {
            if (pieceHiglight.activeSelf == true)
            {
                pieceHiglight.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// start menu only this call.
    /// </summary>
    public void SetStartStatus(string _status)
    {
        // Overwrites status as given, with no check on its characters.
        status = _status;
    }

    /// <summary>
    /// clears the placeholder status and its selector
    /// </summary>
    public void Reset()
    {
        // Only clears the record and visuals; placed pieces and selection_status are left alone.
        status = string.Empty;
        sr_selector.color = Color.clear;
        hammerIcon.SetActive(false);
    }

    /// <summary>
    /// this function is called to see if in the current placeholder state
    /// can recive a new piece
    /// </summary>
    public bool canRecive(string pieceToString)
    {
        // A substring check: with status "024", piece "2" is refused and piece "3" is accepted.
        if (status.Contains(pieceToString))
        {
            Debug.Log("can recive: false");
            return false;
        }
        else
        {
            Debug.Log("can recive: true");
            float f = float.Parse(pieceToString);
            // Each rotation step is 60 degrees clockwise, so "3" turns the highlight to -180
            // degrees.
            f *= -60f;
            pieceHiglight.transform.localRotation = Quaternion.Euler(0f, 0f, f);
            return true;
        }
    }

    public void AddPiece(string pieceToAddRotation)
    {
        // Duplicates are skipped, so the length of status counts distinct rotations.
        if (!status.Contains(pieceToAddRotation))
        {
            status += pieceToAddRotation;
        }
    }

    public Vector3 GetSlicePosition(int index)
    {
        Vector3 p = positionsPiece[index].position;
        // Same depth that FillForTutorial gives placed pieces.
        p.z = -5;
        return p;
    }

    public void SetSpriteSelectionStatus(string _selectionStatus)
    {
        // Unknown values fall to default and change nothing.
        switch (_selectionStatus)
        {
            case "wait":
                if (!selection_status.Equals(_selectionStatus))
                {
                    selection_status = _selectionStatus;
                    sr_selector.color = Color.clear;
                    pieceHiglight.SetActive(false);
                }
                break;
            case "selection_yes":
                if (!selection_status.Equals(_selectionStatus))
                {
                    selection_status = _selectionStatus;
                    sr_selector.color = Color.white;
                    pieceHiglight.SetActive(true);
                }
                break;
            case "selection_no":
                if (!selection_status.Equals(_selectionStatus))
                {
                    selection_status = _selectionStatus;
                    sr_selector.color = GameController.instance.color_badSelection;
                    pieceHiglight.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    public void PulseForHammer()
    {
        // Kills any running tween first, then fades between white and transparent every 0.5 s,
        // looping until HammerStopPulse kills it.
        sr_selector.DOKill();
        sr_selector.color = Color.white;
        sr_selector.DOFade(0, 0.5f).SetLoops(-1, LoopType.Yoyo);
        hammerIcon.SetActive(true);
    }

    public void HammerStopPulse()
    {
        sr_selector.DOKill();
        sr_selector.color = Color.clear;
        hammerIcon.SetActive(false);
    }

    public bool isToClear()
    {
        // Six characters means six distinct rotations, since AddPiece never repeats one.
        if (status.Length == 6)
        {
            return true;
        }
        return false;
    }

    public void HammerExplosion()
    {
        // Clears the record and sets the game state before removing pieces; no points are awarded
        // here.
        GameController.instance.StopHammerAnim();

        status = string.Empty;

        GameController.instance.status = GameController.GAMESTATUS.WAIT_CHECK_GAMEOVER;

        // Takes every collider within 20 units of the slot centre whose object carries a Piece.
        Collider2D[] hitsInRange = Physics2D.OverlapCircleAll(transform.position, 20f);
        List<GameObject> gos = new List<GameObject>();

        foreach (Collider2D c in hitsInRange)
        {
            if (c.gameObject.GetComponent<Piece>())
                gos.Add(c.gameObject);
        }

        foreach (GameObject go in gos)
        {
            Sprite sprite = go.GetComponent<Piece>().sr.sprite;
            GameObject explosionGO = ObjectsPool.instance.GetPoolObject("explosion");
            Explosion explosion = explosionGO.GetComponent<Explosion>();
            explosion.gradient = GameController.instance.colorExplosion(sprite);
            int rotation = go.GetComponent<Piece>().rotation;
            // The explosion appears at the slot point for the piece's rotation, at depth 0.
            Vector3 piecePosition = positionsPiece[rotation].position;
            piecePosition.z = 0;
            explosionGO.transform.position = piecePosition;
            go.SetActive(false);
            explosionGO.SetActive(true);
        }

        SoundsManager.instance.Play("hexagon_multicolor");

    }



    //remove pieces from the placeholder
    public void RemovePiecesAllPieces(bool lastExplosion)
    {

        // Clears the record first, then gathers pieces and their distinct sprites to judge whether
        // the hexagon is one colour.
        status = string.Empty;
        Collider2D[] hitsInRange = Physics2D.OverlapCircleAll(transform.position, 20f);
        List<Sprite> spritesToClearCheck = new List<Sprite>();

        List<GameObject> gos = new List<GameObject>();

        foreach (Collider2D c in hitsInRange)
        {
            if (c.gameObject.GetComponent<Piece>())
            {
                gos.Add(c.gameObject);
                Piece p = c.gameObject.GetComponent<Piece>();
                if (!spritesToClearCheck.Contains(p.sr.sprite))
                {
                    spritesToClearCheck.Add(p.sr.sprite);
                }
            }
        }

        bool isMonochrome = false;
        // Exactly one distinct sprite counts as monochrome; if no pieces are found, the count is 0
        // and the mixed branch runs.
        if (spritesToClearCheck.Count == 1)
        {
            isMonochrome = true;

            Debug.Log("IS TO CLEAR A MONOCHROME HEXAGON");
        }else{
            Debug.Log("IS TO CLEAR A MIXCHROME HEXAGON");
        }


        foreach (GameObject go in gos)
        {
            Sprite sprite = go.GetComponent<Piece>().sr.sprite;
            GameObject exp_clone = ObjectsPool.instance.GetPoolObject("explosion");
            Explosion explosion = exp_clone.GetComponent<Explosion>();
            explosion.gradient = GameController.instance.colorExplosion(sprite);

            int rotation = go.GetComponent<Piece>().rotation;
            Vector3 piecePosition = positionsPiece[rotation].position;
            piecePosition.z = 0;
            exp_clone.transform.position = piecePosition;

            go.SetActive(false);
            exp_clone.SetActive(true);
        }

        if (isMonochrome)
        {
            // When tunich is already on, only the last explosion advances to the game-over check;
            // otherwise a tunich slice is added whatever lastExplosion is.
            if (GameController.instance.tunichEnabled)
            {
                if (lastExplosion)
                {
                    GameController.instance.status = GameController.GAMESTATUS.WAIT_CHECK_GAMEOVER;
                }
            }
            else
            {
                GameController.instance.status = GameController.GAMESTATUS.WAIT_TUNICH_ADD;
                GameController.instance.TunichAddSlice();
            }

            Vector3 piecePosition = transform.position;
            piecePosition.z = -9;

            GameObject pointGo = ObjectsPool.instance.GetPoolObject("plus10");
            // Set before SetActive because Plus.OnEnable reads value to display and add it; with
            // multiplier 3 this gives +30.
            pointGo.GetComponent<Plus>().value = 10 * GameController.instance.multiplier;
            pointGo.transform.position = piecePosition;
            pointGo.SetActive(true);
            pointGo.transform.position = piecePosition;

            //sound
            SoundsManager.instance.Play("hexagon_unicolor");

            // In the tutorial, a cleared one-colour hexagon rebuilds the tutorial board.
            if (CanvasUI.instance.isTutorial)
            {
                GameController.instance.CreateTutorialBoard();
            }

        }
        else
        {
            if (lastExplosion)
            {
                GameController.instance.status = GameController.GAMESTATUS.WAIT_CHECK_GAMEOVER;
            }

            Vector3 piecePosition = transform.position;
            piecePosition.z = -9;

            GameObject pointGo = ObjectsPool.instance.GetPoolObject("plus5");
            // A mixed hexagon scores half as much: with multiplier 3, +15.
            pointGo.GetComponent<Plus>().value = 5 * GameController.instance.multiplier;
            pointGo.transform.position = piecePosition;
            pointGo.SetActive(true);
            pointGo.transform.position = piecePosition;

            //sound
            SoundsManager.instance.Play("hexagon_multicolor");
        }

    }

    public void TunichExplosion(bool isLastOne = false)
    {
        // An empty slot still advances the game state when it is the last one, so the sequence is
        // not left waiting.
        if (status.Equals(string.Empty))
        {
            Debug.Log("PlaceHolder has not pieces to explode");
            if (isLastOne)
            {
                GameController.instance.status = GameController.GAMESTATUS.WAIT_CHECK_GAMEOVER;
            }
            return;
        }

        status = string.Empty;
        Collider2D[] hitsInRange = Physics2D.OverlapCircleAll(transform.position, 20f);

        List<GameObject> gos = new List<GameObject>();

        foreach (Collider2D c in hitsInRange)
        {
            if (c.gameObject.GetComponent<Piece>())
            {
                gos.Add(c.gameObject);
            }
        }

        foreach (GameObject go in gos)
        {
            Sprite sprite = go.GetComponent<Piece>().sr.sprite;
            GameObject exp_clone = ObjectsPool.instance.GetPoolObject("explosion");
            Explosion explosion = exp_clone.GetComponent<Explosion>();
            explosion.gradient = GameController.instance.colorExplosion(sprite);

            int rotation = go.GetComponent<Piece>().rotation;
            Vector3 piecePosition = positionsPiece[rotation].position;
            piecePosition.z = 0;
            exp_clone.transform.position = piecePosition;

            go.SetActive(false);
            exp_clone.SetActive(true);

            // Each piece scores its own popup worth the multiplier: four pieces at multiplier 2
            // give four +2 popups, 8 in all.
            GameObject pointGo = ObjectsPool.instance.GetPoolObject("plus");
            Vector3 pos = piecePosition;
            pos.z = -9;
            pointGo.GetComponent<Plus>().value = GameController.instance.multiplier;
            pointGo.transform.position = pos;
            pointGo.SetActive(true);
            pointGo.transform.position = pos;

        }

        if (isLastOne)
        {
            GameController.instance.status = GameController.GAMESTATUS.WAIT_CHECK_GAMEOVER;
        }

        //sound
        SoundsManager.instance.Play("hexagon_multicolor");

    }



    /// <summary>
    /// Sets status to _state and spawns one placed piece per digit, at the slot point for that
    /// rotation.
    /// </summary>
    public void FillForTutorial(string _state, bool monochrome)
    {
        status = _state;
        char[] chars = _state.ToCharArray();
        int currentRandom = 0;

        for (int i = 0; i < chars.Length; i++)
        {
            // Each character must be a single digit that indexes positionsPiece.
            int currentPos = int.Parse(chars[i].ToString());

            if (!monochrome && i > 0)
            {
                // The upper bound is exclusive, so later pieces of a mixed fill get sprite 1 or 2,
                // while the first piece and every monochrome piece use sprite 0.
                currentRandom = UnityEngine.Random.Range(1, 3);
                if (currentRandom > 2)
                {
                    currentRandom = 2;
                }
            }

            GameObject go = ObjectsPool.instance.GetPoolObject("piece");
            Piece pScript = go.GetComponent<Piece>();
            pScript.SetRotation(currentPos);
            Vector3 p = positionsPiece[currentPos].position;
            p.z = -5;
            pScript.sr.sprite = GameController.instance.GetSprite(currentRandom);
            go.transform.position = p;
            go.SetActive(true);
            pScript.placed = true;
            pScript.indexINRowGenerator = 0;
        }
    }



    #region JSON

    //function to return status json version
    public string GetJSONVersion()
    {
        // An empty slot is saved as "E".
        if (status == string.Empty) return "E";
        return status;
    }

    #endregion

}
