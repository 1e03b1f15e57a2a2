/*
 * Controls one game piece: its rotation in 60-degree steps, the tweened moves that bring it in and
 * send it back or into place after a drag, and its save record. Move animates arrival; for the
 * last piece it also returns the game to waiting for touch and saves. MoveRelease drives the game
 * and touch statuses while a released piece settles. placed is cleared on enable and disable, so a
 * pooled piece starts fresh when reused.
 */
using System.Globalization;
using UnityEngine;

using DG.Tweening;
using I2.Loc;

public class Piece : MonoBehaviour {

        public SpriteRenderer sr;

        public int rotation;

        public float timeAnimAppear;


        public GameObject center;




        public int indexINRowGenerator;

        [Header("status")]
        public bool placed;



	void OnEnable () {
           placed = false;
	}



	void OnDisable () {
           placed = false;
	}

	

	public void SetRotation(int _rotation = -1){

     transform.DOKill();
     
                // -1 picks a random step from 0 to 5. Each step turns the piece 60 degrees
                // clockwise, so step 2 gives -120 degrees.
                if(_rotation == -1){
                    _rotation = Random.Range(0,6);
                }

                float angle = _rotation * -60f;

                rotation = _rotation;

                transform.localRotation = Quaternion.Euler(0,0,angle);

               
	}

	public void Move(Vector3 pos, float delay, bool last)
		{
            transform.DOKill();
            if(!last){
                transform.DOMove(pos,timeAnimAppear).SetDelay(delay);
            }else{
                 transform.DOMove(pos,timeAnimAppear).SetDelay(delay).OnComplete(LastMoveComplete);
            }
			
		}


    void LastMoveComplete(){
        GameController.instance.status = GameController.GAMESTATUS.WAIT_TOUCH;
        
        GameController.instance.SAVEGAME();
    } 

	public void MoveRelease(Vector3 pos, bool placed = false){
            
            float time = 0.15f;

            // The status stays WAIT_TOUCH_RELEASED until the tween's completion callback sets the
            // next one.
            GameController.instance.status = GameController.GAMESTATUS.WAIT_TOUCH_RELEASED;

            // The piece is pulled to z -6 while moving and set back to -5 when the tween ends.
            pos.z = -6;

             transform.DOKill();
            // The parameter shadows the placed field. False sends the piece back with a sound;
            // true bounces it into place and sets the field only on arrival.
            if(!placed){
				SoundsManager.instance.Play("piece_back");
                 transform.DOMove(pos,time).OnComplete( ()=>{
                ChangeStatusAfterGoBack();

                });
            } else {
				
                 transform.DOMove(pos,time).OnComplete( ()=>{
               

                ChangeStatusAfterRelease();

                }).SetEase(Ease.OutBounce);

               
            }
		}

	void ChangeStatusAfterGoBack(){
        Vector3 pos = transform.position;

        pos.z = -5;
        transform.position = pos;
        

        GameController.instance.status = GameController.GAMESTATUS.WAIT_TOUCH;

        TouchHandler.instance.currentStatus = TouchHandler.StatusTouch.WAIT;

    }

    void ChangeStatusAfterRelease()
    {

         Vector3 pos = transform.position;

        pos.z = -5;
        transform.position = pos;
		placed = true;

		SoundsManager.instance.Play("piece_placed");
        // A placed piece hands control to the explosion check.
        GameController.instance.status = GameController.GAMESTATUS.CHECK_EXPLOSION;

        TouchHandler.instance.currentStatus = TouchHandler.StatusTouch.WAIT;

    }

	public string GetJSONVersion()
      {
          // Builds the save record by string concatenation, with the fields placed, indexRow,
          // rotation, indexSprite and position, the last as an x,y,z array.
          string toReturn = "";
          string sPos;
          
          string valuePlaced = "false";
          

          // Invariant culture keeps the decimal point a dot, so 1.5 is not written as 1,5 under
          // other locales.
          sPos = "[" + this.transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + this.transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + this.transform.position.z.ToString(CultureInfo.InvariantCulture) + "]" ;

          // Gives -1 if the sprite is not in piecesSprites.
          int indexSprite = GameController.instance.piecesSprites.IndexOf(sr.sprite);
         

          if(placed){
              valuePlaced = "true";
          }
          


          toReturn = toReturn + "{";


          


          toReturn = toReturn + GameController.LabelJSON("placed") + ":" + valuePlaced;
		  toReturn = toReturn + ",";
		 toReturn = toReturn + GameController.LabelJSON("indexRow") + ":" + indexINRowGenerator;
		  toReturn = toReturn + ",";
          toReturn = toReturn + GameController.LabelJSON("rotation") + ":" +  rotation;
          toReturn = toReturn + ",";
          toReturn = toReturn + GameController.LabelJSON("indexSprite") + ":" +  indexSprite;
          toReturn = toReturn + ",";

          

          
          toReturn = toReturn + GameController.LabelJSON("position") + ":" + sPos;
          

          toReturn = toReturn + "}";


          return toReturn;
      }



   


}
