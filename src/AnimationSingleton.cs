/*
 * Runs time-based UI animations as coroutines on this singleton. It can fade Image components and
 * CanvasGroups in or out, grow an object and then shrink it away, and slide a Transform between
 * two points. Each public method logs through MessagesPrinter and starts a coroutine that moves
 * forward once per frame by Time.deltaTime. The method returns at once and the effect plays over
 * the following frames. Several animations can run on the same object at the same time, and
 * ScaleOUT chains into a parallel shrink and fade once its growth phase ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimationSingleton : Singleton<AnimationSingleton>
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void InitializeSingleton()
    {
   
    }


    /// <summary>
    /// Fades to full opacity. The coroutine first forces alpha to 0, so the fade always starts from
    /// invisible, whatever the group's current alpha is.
    /// </summary>
    public void Canvas_FadeIN(CanvasGroup ca, float aTime)
    {
        Singleton<MessagesPrinter>.Instance.PrintAMessage("FADE IN CANVAS ", "log");
        StartCoroutine(EN_CANVAS_FadeTo(ca, 1f, aTime));

    }

    /// <summary>
    /// Fades to transparent. Interaction is switched off right away, before the alpha starts to
    /// drop.
    /// </summary>
    public void Canvas_FadeOUT(CanvasGroup ca, float aTime)
    {
        Singleton<MessagesPrinter>.Instance.PrintAMessage("FADE OUT CANVAS ", "log");
        StartCoroutine(EN_CANVAS_FadeTo(ca, 0f, aTime));

    }



    /// <summary>
    /// isStone is only passed through. On a fade-out, EN_FadeTo uses it to decide whether the Image
    /// keeps its sprite.
    /// </summary>
    public void FadeIn(GameObject go, float time,bool isStone)
    {
        Singleton<MessagesPrinter>.Instance.PrintAMessage("FADE IN OBJECT " + go.name, "log");
        StartCoroutine(EN_FadeTo(go, 1f, time,isStone));
    }

    public void FadeOUT(GameObject go, float time, bool isStone)
    {

        Singleton<MessagesPrinter>.Instance.PrintAMessage("FADE IN OBJECT " + go.name, "log");
        StartCoroutine(EN_FadeTo(go, 0f, time,isStone));
    }

    /// <summary>
    /// Grows the object to 1.5 over time seconds, then shrinks and fades it out over half that
    /// time. For example, time 0.4 gives 0.4 s of growth followed by 0.2 s of shrinking and fading.
    /// </summary>
    public void ScaleOUT(GameObject go, float time, bool isStone)
    {
        float finalScale = 1.5f;
        Singleton<MessagesPrinter>.Instance.PrintAMessage("FADE IN OBJECT " + go.name, "log");
        StartCoroutine(EN_ScaleTo(go, finalScale, time, isStone));
    }

    public void Slide(Transform thisTransform,Vector2 startPos, Vector2 endPos, float time)
    {
        StartCoroutine(MoveObject(thisTransform, startPos, endPos, time ));
    }

 
    

    /// <summary>
    /// rate turns elapsed seconds into a 0..1 fraction: with time 2 and a 0.02 s frame, i rises by
    /// 0.01 per frame. Vector2.Lerp clamps i, so the last frame lands exactly on endPos even when i
    /// overshoots 1. This sets the world position, not the local one.
    /// </summary>
    IEnumerator MoveObject(Transform thisTransform, Vector2 startPos, Vector2 endPos, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector2.Lerp(startPos, endPos, i);
            yield return null;
        }
    }


    IEnumerator EN_FadeTo(GameObject go,float aValue, float aTime, bool isStone)
    {
        // The colour is set to the start alpha for the chosen direction, and the Image is enabled
        // before the loop, so a hidden Image becomes visible for a fade-in.
        Color c = go.GetComponent<Image>().color;
        if (aValue == 1f)
        {
            c.a = 0f;
        }
        else
        {
            c.a = 1f;
        }
     
        go.GetComponent<Image>().color = c;
        go.GetComponent<Image>().enabled = true;

        float alpha = c.a;

        // t grows by this frame's share of aTime and the loop stops before t reaches 1, so the
        // loop alone never hits the target alpha; the steps after it finish the fade. The RGB
        // channels are forced to white on every frame.
        for (float t = 0f; t < 1f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
            go.GetComponent<Image>().color = newColor;
            yield return null;
        }

        // A finished fade-out disables the Image and, unless isStone is set, also clears its
        // sprite.
        if (aValue == 0f)
        {
            if(!isStone) go.GetComponent<Image>().sprite = null;
            go.GetComponent<Image>().enabled = false;

        }
        else
        {
            Color c_aux = go.GetComponent<Image>().color;
            c_aux.a = 1f;
            go.GetComponent<Image>().color = c_aux;
        }
      
    }
    
     IEnumerator EN_CANVAS_FadeTo(CanvasGroup ca, float aValue, float aTime)
    {
        if (aValue == 1f)
        {
            ca.alpha = 0f;
        }
        else
        {
            ca.interactable = false;
            ca.alpha = 1f;
        }
    
   

        float alpha = ca.alpha;

        // Same stepping as EN_FadeTo: each frame adds Time.deltaTime / aTime, so aTime 0.5 at 60
        // fps takes about 30 frames.
        for (float t = 0f; t < 1f; t += Time.deltaTime / aTime)
        {
            float newAlpha = Mathf.Lerp(alpha, aValue, t);
            ca.alpha = newAlpha;
            yield return null;
        }
        // Snaps to the exact target, because the loop exits before t reaches 1.
        ca.alpha = aValue;

        if (aValue == 1f)
        {
            ca.interactable = true;
            ca.alpha = 1f;
            // SendMessage calls any method named ResetCounter on components of the GameManager's
            // GameObject. This happens only after a completed fade-in.
            if (Singleton<SceneLoader>.Instance.GetSceneLoaded() == "scene_gameOver" && Singleton<GameManager>.Instance.IsToShowInterstitial)
            {
                Singleton<GameManager>.Instance.SendMessage("ResetCounter");
            }
        }

    }

    IEnumerator EN_ScaleTo(GameObject go, float aValue, float aTime,bool isStone)
    {
        // The z component is taken as the current uniform scale.
        float scale = go.transform.localScale.z;

        for (float t = 0f; t < 1f; t += Time.deltaTime / aTime)
        {
            float newScale = Mathf.Lerp(scale, aValue, t);
            Vector3 newLocalScale = new Vector3(newScale, newScale, newScale);
            go.transform.localScale = newLocalScale;
            yield return null;
        }

        // Only the 1.5 growth step chains onward, and both follow-ups run in parallel for half the
        // duration. Reaching 0 resets the scale to 1, so the object is back at normal size when it
        // is shown again.
        if(aValue == 1.5f)
        {
            StartCoroutine(EN_ScaleTo(go, 0f, aTime / 2f, isStone));
            StartCoroutine(EN_FadeTo(go, 0f, aTime / 2f, isStone));
        }else if(aValue == 0f)
        {
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }

    }

   
}
