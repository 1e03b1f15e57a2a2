/*
 * Activates dialog objects by their index in the dialogs list (0 buy, 1 use, 2 pause, as the
 * method names pair them). The use and pause methods, and the buy-to-use swap, act only when the
 * loaded scene is "scene_game"; showBUY and ActiveFromReload do not check. At aspect 0.75 or wider
 * in that scene, Start shrinks the first three dialogs to 0.7.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dialgos_Activation_Handler : MonoBehaviour {
    /// <summary>
    /// Set in Start, so it stays null until this component starts, and the most recently started
    /// instance replaces any earlier one.
    /// </summary>
    public static Dialgos_Activation_Handler dialogsController;
    public List<GameObject> dialogs;
    public bool isFromReload;
    void Start () {
        isFromReload=false;
        dialogsController=this;

         if(Camera.main.aspect >=0.75 && Singleton<SceneLoader>.Instance.GetSceneLoaded()== "scene_game"){
              dialogs[0].gameObject.GetComponent<RectTransform>().localScale =new  Vector3(0.7f,0.7f,0.7f);
             dialogs[1].gameObject.GetComponent<RectTransform>().localScale =new  Vector3(0.7f,0.7f,0.7f);
             dialogs[2].gameObject.GetComponent<RectTransform>().localScale =new  Vector3(0.7f,0.7f,0.7f);

            

        }
      
       

    }
    public void showUSE(){

        if(Singleton<SceneLoader>.Instance.GetSceneLoaded()== "scene_game"){
           
            dialogs[1].SetActive(true);
        }

    }
    public void showBUY(){
        dialogs[0].SetActive(true);


    }
    public void showPause(){
         if(Singleton<SceneLoader>.Instance.GetSceneLoaded()== "scene_game"){
            dialogs[2].SetActive(true);
         }
    }
    /// <summary>
    /// Being private, this can be reached by name through SendMessage; it hides buy and shows use
    /// in one step.
    /// </summary>
    void DisableBuyPanelAndShowUse(){
        if(Singleton<SceneLoader>.Instance.GetSceneLoaded()== "scene_game"){
            dialogs[0].SetActive(false);
            dialogs[1].SetActive(true);
        }
        
    }
    public void ActiveFromReload(){
        // isFromReload is reset to false only in Start.
        isFromReload=true;
        dialogs[0].SetActive(true);

    }


}
