/*
 * A pooled score popup: on enable it shows "+value", adds value to the score and then counts time
 * in Update. Once timeOut is reached, it hides its child and itself so the pool can reuse it. The
 * value must be set before the popup is activated.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Plus : MonoBehaviour
{

    public TextMesh tm;
    public int value;
    float time;
    bool isToCount = false;
    public float timeOut;
    public GameObject child;

    void OnEnable()
    {
        isToCount = false;
        time = 0;
        tm.text = "+" + value.ToString();
        isToCount = true;
        child.SetActive(true);
        // Points are added on every activation, so re-enabling the same object scores again.
        GameController.instance.AddPoints(value);
    }

    void OnDisable()
    {
        isToCount = false;
        time = 0;
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isToCount)
        {
            time += Time.deltaTime;
            // Resetting the flag before deactivating stops the count; OnDisable clears the timer
            // as well.
            if (time >= timeOut)
            {
                time = 0;
                isToCount = false;
                child.SetActive(false);
                gameObject.SetActive(false);
            }
        }
    }
}
