/*
 * Starts the canvas invisible and non-interactive, then fades it in over 0.5 seconds. It also
 * exposes a matching fade-out and a toggle of the sorting order between 0 and 1.
 */
using UnityEngine;

public class CanvasHandler : MonoBehaviour {
    CanvasGroup canvasGroup;
    Canvas canvas;
    void Start () {
        canvas=GetComponent<Canvas>();
        canvasGroup=GetComponent<CanvasGroup>();
        canvasGroup.interactable=false;
        canvasGroup.alpha=0;
        FadeIN();
    }
    public void FadeIN(){
        Singleton<AnimationSingleton>.Instance.Canvas_FadeIN(canvasGroup,0.5f);
    }
    public void FadeOUT(){
        Singleton<AnimationSingleton>.Instance.Canvas_FadeOUT(canvasGroup,0.5f);
    }
    public void ChangeOrderInLayer(){
        // Any order other than 0 becomes 0, so the toggle always settles into the 0/1 pair.
        if(canvas.sortingOrder==0){
            canvas.sortingOrder=1;
        }else{
            canvas.sortingOrder=0;
        }
    }
}
