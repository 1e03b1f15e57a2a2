/*
 * Links dragged pieces to this hexagon slot through 2D triggers. On enter, it records this object
 * as the piece's selected hexagon and asks the child Hexagon whether the piece's orientation fits.
 * On exit, it clears that record and deselects the hexagon. DeactiveImageAtEnd resets the slot's
 * images, rotation, animator and plus1 marker, and then lets pieces move again.
 */
using UnityEngine;
using UnityEngine.UI;



public class ColliderHexagon : MonoBehaviour
{ 
    public GameObject[] goImages;



void Start () {
	}

	
	/*    OnTrigger_	*/

    void OnTriggerEnter2D(Collider2D pieceGO){//PIEZA LLEGA
       // Assumes every object entering the trigger carries a Piece component.
       pieceGO.gameObject.GetComponent<Piece>().hexagonSelected=this.gameObject;

       // The piece's own index selects its orientation from GameManager.orientation_pieces.
       int orientationPiece=GameManager.Instance.orientation_pieces[pieceGO.gameObject.GetComponent<Piece>().GetIndexOfPiece()];
       MessagesPrinter.Instance.PrintAMessage("Trigger Enter bye piece orientation pos= "+orientationPiece,"print");
         
        this.GetComponentInChildren<Hexagon>().CheckIfSlotIsAvailable(orientationPiece);

       
    }
    void OnTriggerExit2D(Collider2D pieceGO){//PIEZA SE VA
       pieceGO.gameObject.GetComponent<Piece>().hexagonSelected=null;

        MessagesPrinter.Instance.PrintAMessage("Trigger exit so deselect","print");
        this.GetComponentInChildren<Hexagon>().DeselectHexagon();



       
    }





    public void DeactiveImageAtEnd()
    {
         // Each image is hidden and its alpha restored to 1, so it appears fully opaque when next
         // enabled.
         foreach (GameObject go in goImages)             
        {
            go.SetActive(false);
            Color cl=  go.GetComponent<Image>().color;
            cl.a=1f;
            go.GetComponent<Image>().color=cl;
        }
        this.gameObject.GetComponent<RectTransform>().localRotation=Quaternion.Euler(0f,0f,0f);
        this.GetComponent<Animator>().enabled = false;
        if(this.GetComponentInChildren<Hexagon>().plus1.activeSelf)
        this.GetComponentInChildren<Hexagon>().plus1.SetActive(false);

        // plus1 is moved back to the local origin while inactive and then switched on again.
        this.GetComponentInChildren<Hexagon>().plus1.transform.localPosition=new Vector3(0f,0,0f);
        this.GetComponentInChildren<Hexagon>().plus1.SetActive(true);
        // Unlocks piece movement on the object named "Pieces".
        GameObject.Find("Pieces").GetComponent<Pieces>().cantMove=false;
    }
}
