/*
 * Update turns the pointer into a world point each frame and works as a small state machine. In
 * WAIT a fresh press is routed, in order, to the bonus meter, a hammer cell or the nearest tray
 * piece. TOUCHING hands every later frame to Drag until the button is released. The handler shares
 * GameController.status with the rest of the game and sets it to TOUCHING itself when a drag
 * starts.
 */
using UnityEngine;

/// <summary>
/// Reads the player's touch on the board: drags a tray piece onto a cell, picks a cell for the
/// hammer and taps the full bonus meter. It reads nothing while a move, an explosion, a message or
/// a pause runs.
/// </summary>
public class TouchHandler : MonoBehaviour
{
    public static TouchHandler instance;

    public enum StatusTouch
    {
        WAIT,
        TOUCHING,
        RELEASED
    }

    public StatusTouch currentStatus;

    /// <summary>
    /// How far from a piece, a cell or the meter a touch still reaches it, in world units.
    /// </summary>
    public float reach = 130f;

    /// <summary>
    /// The piece under the finger; it is null outside a drag.
    /// </summary>
    Piece piece;

    void Awake()
    {
        instance = this;
        currentStatus = StatusTouch.WAIT;
    }

    void Update()
    {
        GameController gc = GameController.instance;
        Vector3 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        touch.z = 0;

        if (currentStatus == StatusTouch.TOUCHING)
        {
            Drag(gc, touch);
            return;
        }

        // Only the frame of a new press starts anything, and RELEASED ignores presses until the
        // piece's move ends.
        if (currentStatus != StatusTouch.WAIT || !Input.GetMouseButtonDown(0))
        {
            return;
        }

        // The meter is checked first, so a tap near it never also picks a piece.
        if (gc.tunichEnabled && gc.status == GameController.GAMESTATUS.WAIT_TOUCH && Vector2.Distance(touch, gc.tunichGO.transform.position) <= reach)
        {
            gc.TUNICH_CLICK();
            return;
        }

        if (gc.status == GameController.GAMESTATUS.HAMMER_WAIT_CLICK)
        {
            PlaceHolder cell = GetCell(gc, touch);
            // A cell whose Status is empty holds nothing, so the hammer does nothing there.
            if (cell != null && !cell.Status.Equals(string.Empty))
            {
                cell.HammerExplosion();
            }
        }
        else if (gc.status == GameController.GAMESTATUS.WAIT_TOUCH)
        {
            piece = GetPiece(touch);
            if (piece != null)
            {
                currentStatus = StatusTouch.TOUCHING;
                gc.status = GameController.GAMESTATUS.TOUCHING;
                // Dragging on the same frame puts the piece at the touch at once.
                Drag(gc, touch);
            }
        }
    }

    void Drag(GameController gc, Vector3 touch)
    {
        Vector3 pos = touch;
        pos.z = -6;
        piece.transform.position = pos;

        PlaceHolder cell = GetCell(gc, touch);
        // The fit is worked out each frame, so the highlight shows the outcome of a release at
        // that point.
        bool fits = cell != null && cell.canRecive(piece.rotation.ToString());

        foreach (PlaceHolder p in gc.placeHolders)
        {
            if (p != cell)
            {
                p.SetSpriteSelectionStatus("wait");
            }
            else
            {
                p.SetSpriteSelectionStatus(fits ? "selection_yes" : "selection_no");
            }
        }

        if (!Input.GetMouseButtonUp(0))
        {
            return;
        }

        foreach (PlaceHolder p in gc.placeHolders)
        {
            p.SetSpriteSelectionStatus("wait");
        }

        // Piece sets currentStatus back to WAIT when its release move ends.
        currentStatus = StatusTouch.RELEASED;
        if (fits)
        {
            cell.AddPiece(piece.rotation.ToString());
            piece.MoveRelease(cell.GetSlicePosition(piece.rotation), true);
        }
        else
        {
            // A piece that fits nowhere goes back to its tray slot, indexed by
            // indexINRowGenerator.
            piece.MoveRelease(gc.positionsPieces[piece.indexINRowGenerator], false);
        }
        piece = null;
    }

    Piece GetPiece(Vector3 touch)
    {
        Piece nearest = null;
        // Starting at reach rejects anything farther away, and with <= an equal distance goes to
        // the later item. With pieces 40 and 40 away, the second one wins.
        float best = reach;
        foreach (Piece p in ObjectsPool.instance.Get_PiecesToPlace())
        {
            float d = Vector2.Distance(touch, p.transform.position);
            if (d <= best)
            {
                best = d;
                nearest = p;
            }
        }
        return nearest;
    }

    PlaceHolder GetCell(GameController gc, Vector3 touch)
    {
        PlaceHolder nearest = null;
        float best = reach;
        foreach (PlaceHolder p in gc.placeHolders)
        {
            float d = Vector2.Distance(touch, p.transform.position);
            // Inactive cells can't be picked, even when they are closest.
            if (p.gameObject.activeInHierarchy && d <= best)
            {
                best = d;
                nearest = p;
            }
        }
        return nearest;
    }
}
