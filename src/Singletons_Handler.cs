/*
 * Boots the app: Awake reads whether this is the first launch, Start caps the frame rate and
 * initializes the singletons in a fixed order, and five seconds later one scene is chosen and
 * loaded.
 */
using UnityEngine;

public class Singletons_Handler : MonoBehaviour {

    public bool firstTime;
    float wait = 5f;

    void Awake ()
    {
        firstTime = PreferencesManager.Get_isFirstLaunch();
        Singleton<MessagesPrinter>.Instance.PrintAMessage("FIRST TIME ??? " + firstTime, "log");
       
    }

    private void Start()
    {

        // Vsync must be off, or Unity ignores targetFrameRate.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        
        
       
        Singleton<PushInit>.Instance.InitializeSingleton();

        Singleton<IAPManager2>.Instance.Initialize();
        
        Singleton<GameServicesInit>.Instance.InitializeSingleton();
        Singleton<DebugManager>.Instance.InitializeSingleton();
        Singleton<AdsManager>.Instance.InitializeSingleton();
        Singleton<LinksManager>.Instance.InitializeSingleton();
        Singleton<TutorialHandler>.Instance.InitializeSingleton();
        Singleton<CustomLocalizationText>.Instance.InitializeSingleton();
        Singleton<AnimationSingleton>.Instance.InitializeSingleton();
        Singleton<MessagesPrinter>.Instance.InitializeSingleton();
        Singleton<GameManager>.Instance.InitializeSingleton();
        Singleton<SceneLoader>.Instance.InitializeSingleton();

        Singleton<SpritesLoader>.Instance.InitializeSingleton();
        Singleton<AudioManager>.Instance.InitializeSingleton();
        Singleton<SoundsManager>.Instance.InitializeSingleton();

        // Invoke looks up the method by its name string, so renaming LoadFirstScene breaks this
        // without a compile error.
        Invoke("LoadFirstScene",wait);
       
        
    }

    void LoadFirstScene(){
        // This debug override is checked first and wins over the first-launch flag; BugsToTest
        // needs at least six entries.
        if (Singleton<DebugManager>.Instance.Test == Singleton<DebugManager>.Instance.BugsToTest[5]){ // QA MAIN SCENE
            Singleton<SceneLoader>.Instance.Load_Scene_Main();
        }
        
        else if (firstTime) {
            Singleton<SceneLoader>.Instance.Load_Scene_Game();
        } else {
            Singleton<SceneLoader>.Instance.Load_Scene_Main();
        }
        
    }
   

   
}
