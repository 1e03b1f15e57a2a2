/*
 * Keeps a list of orientation numbers, 0 to 5, one entry for each free board slice, and answers
 * questions about it. Start first places and scales this RectTransform by camera aspect ratio,
 * then builds the list from GameManager's 36 slice colours, where 100 marks a free slice. Other
 * code adds, removes, queries and draws random entries; in tutorial mode the bulk add and all
 * removals are skipped. IsToShowPanelAtStart compares the list with GameManager's current piece
 * orientations and stone flags to decide whether the no-moves panel appears.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvailableSlicesHandler : MonoBehaviour {
    /// <summary>
    /// An orientation appears once per free slice that has it, so duplicates are expected and
    /// counts reflect slices, not distinct orientations.
    /// </summary>
    public List<int> availableSlices;
    void Start () {
         var canvas=  this.GetComponent<RectTransform>();
        Singleton<MessagesPrinter>.Instance.PrintAMessage("ASPECT RATIO = "+Camera.main.aspect,"log");
        // Example: aspect 0.75 (3:4) gives scale 0.7, aspect 2/3 ≈ 0.667 gives 0.9, and 9:16 ≈
        // 0.5625 falls to the last branch at full scale.
        if(Camera.main.aspect>=0.75){
            canvas.localPosition = new Vector3(0f,40f,0f);
            canvas.localScale = new Vector3(0.7f,0.7f,0.7f);
        }else if(Camera.main.aspect>=0.666 && Camera.main.aspect< 0.75){
         canvas.localPosition = new Vector3(0f,35f,0f);
            canvas.localScale = new Vector3(0.9f,0.9f,0.9f);
        }else{
           
           
            canvas.localPosition = new Vector3(0f,40f,0f);
            canvas.localScale = new Vector3(1f,1f,1f);
        }
        // The list is created here, so calls that touch it before this Start runs find it null.
        availableSlices=new List<int>();
        GenerateInitialAvailableSlices();
    }
    void Update(){

    }


    /// <summary>
    /// Returns true only outside the tutorial, in a running game, when no current piece orientation
    /// is in the list and at least one index_stones_active entry is false; when every entry is true
    /// (or the array is empty) the Stone pulses instead.
    /// </summary>
    public bool IsToShowPanelAtStart(){
        //ver si ya se jugo al menos una vez
        bool isToShow=true;
        if(Singleton<GameManager>.Instance.isTutorial){
            isToShow=false;
        }else if(!Singleton<GameManager>.Instance.Get_gameIsRunning()){//SI ES NUEVO JUEGO NO MOSTRAR
            isToShow=false;
            Singleton<MessagesPrinter>.Instance.PrintAMessage("1. SHOW NO MOVES AT START ? no because new game","log");
        }else{
            foreach (var item in Singleton<GameManager>.Instance.orientation_pieces)
            {
                
                // One match is enough to clear the flag; the loop does not break, but later items
                // cannot set it back.
                if(this.availableSlices.Contains(item)){
                    isToShow=false;
                }


            }
            if(isToShow){//SI NO HAY NINGUN MOVIMIENTO REVISAR SI NO PUEDE HABER MUERTOS

                bool cantShow=true;
                for (int i = 0; i < Singleton<GameManager>.Instance.index_stones_active.Length; i++)
                {
                    
                    // Any inactive stone clears cantShow, which lets the panel show.
                    if(!Singleton<GameManager>.Instance.index_stones_active[i]){
                        cantShow=false;

                    }

                }

                if(cantShow){//si no hay dead pieces , mostrarlo
                    isToShow=false;
                    GameObject.Find("Stone").GetComponent<Stone>().SendMessage("PulseAtStart");
                    Singleton<MessagesPrinter>.Instance.PrintAMessage("3b. SHOW NO MOVES AT START ? no because stone is active","log");
                }else{
                    Singleton<MessagesPrinter>.Instance.PrintAMessage("4. SHOW NO MOVES AT START ? YES","log");
                }
            }else{

                Singleton<MessagesPrinter>.Instance.PrintAMessage("2. SHOW NO MOVES AT START ? no because some piece placeble","log");
            }
        }

        Singleton<MessagesPrinter>.Instance.PrintAMessage("IS TO SHOW DIALOG ? "+isToShow,"log");
        return isToShow;
    }

    /// <summary>
    /// ori runs -1 then increments before use, so it equals i % 6. For example, slice 13 gives
    /// orientation 1 and slice 6 gives 0.
    /// </summary>
    public void GenerateInitialAvailableSlices(){
        int ori=-1;

        for(int i=0; i<36;i++){
            ori++;
            if(ori==6){ori=0;}

            if(Singleton<GameManager>.Instance.colors_all_board_slices[i]==100){
                AddItemToAvailableSlices(ori);
            }


        }
    
    }
    public int GetAvailableSlices(){
        return availableSlices.Count;
    }
    public void AddItemToAvailableSlices(int item){
     availableSlices.Add(item);

    }
    /// <summary>
    /// Adds 0 through 5 once each on top of existing entries, so orientations already present
    /// become duplicated.
    /// </summary>
    public void AddAllHexagonItemToAvailableSlices(){
        if(!Singleton<GameManager>.Instance.isTutorial){
            for(int i=0; i<6;i++){
                 availableSlices.Add(i);
            }
        }


    }
    public void RemoveAvailableItem(int item){
        //never avoid tutorial remove items
        if(!Singleton<GameManager>.Instance.isTutorial){
            if(availableSlices.Contains(item) ){
            // Remove drops only the first occurrence, so one free slice's entry goes and other
            // slices with that orientation stay.
            availableSlices.Remove(item);
            }
        }

    }

    public bool IsItemAvailable(int item){

        if(availableSlices.Contains(item)){
            return true;
        }else{
            return false;
        }


    }
    /// <summary>
    /// Random.Range with ints excludes the maximum, giving an index from 0 to Count - 1; callers
    /// must not call this on an empty list.
    /// </summary>
    public int GetAnAvailableRandomItem(){
        int indexRandom= Random.Range(0,availableSlices.Count);
        return availableSlices[indexRandom];
    }



}
