/*
 * Sets the main camera's orthographic size once at Start, choosing one of three inspector values
 * from the screen's width-to-height ratio.
 */
using UnityEngine;

public class CameraAdapter : MonoBehaviour
{
    public float sizeIphoneX;
    public float sizeIpad;
    public float size916;

    // Start is called before the first frame update
    void Start()
    {
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        float ipadX = 0.75f;
        float iphoneX = 1125f / 2436f;
        float iphoneX_h = 0.5f;
        float diff = 0.001f;

        // Tolerance is 0.001. A 1125x2436 screen gives about 0.4618 and a 1080x2160 screen gives
        // 0.5; both match here. A 1536x2048 screen gives 0.75 and uses sizeIpad. Anything else,
        // such as 1080x1920 at 0.5625, falls to size916.
        if (Mathf.Abs(aspectRatio - iphoneX) <= diff || Mathf.Abs(aspectRatio - iphoneX_h) <= diff)
        {
            Camera.main.orthographicSize = sizeIphoneX;
        }
        else if (Mathf.Abs(aspectRatio - ipadX) < diff)
        {
            Camera.main.orthographicSize = sizeIpad;
        }
        else
        {
            Camera.main.orthographicSize = size916;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
