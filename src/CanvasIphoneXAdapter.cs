/*
 * In Awake, when the screen ratio is within 0.001 of 1125/2436 or of 0.5, sets this object's
 * CanvasScaler to match width only (0). Other ratios keep the scaler's existing setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasIphoneXAdapter : MonoBehaviour
{
    void Awake()
    {
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        float iphoneX = 1125f / 2436f;
        float iphoneX_h = 0.5f;
        float diff = 0.001f;
        if (Mathf.Abs(aspectRatio - iphoneX) <= diff || Mathf.Abs(aspectRatio - iphoneX_h) <= diff
        )
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
    }

    void Start()
    {

    }
    void Update()
    {
    }
}
