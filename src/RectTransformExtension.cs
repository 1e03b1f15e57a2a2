/*
 * Returns a RectTransform's screen rectangle with the origin at the top-left. It projects the
 * top-left and bottom-right world corners to screen pixels and flips y so that it grows downward.
 */
using UnityEngine;

public static class RectTransformExtension
{
    public static Rect GetScreenRect(this RectTransform rectTransform, Canvas canvas)
    {
        Vector3[] corners = new Vector3[4];
        Vector3[] screenCorners = new Vector3[2];

        rectTransform.GetWorldCorners(corners);

        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so indices 1
            // and 3 are opposite corners; overlay canvases project with a null camera.
            screenCorners[0] = RectTransformUtility.WorldToScreenPoint(null, corners[1]);
            screenCorners[1] = RectTransformUtility.WorldToScreenPoint(null, corners[3]);
        }
        else
        {
            screenCorners[0] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, corners[1]);
            screenCorners[1] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, corners[3]);
        }

        // Example: with Screen.height 1920, a top edge at 1800 becomes 120 and a bottom edge at
        // 600 becomes 1320, so the height comes out positive at 1200.
        screenCorners[0].y = Screen.height - screenCorners[0].y;
        screenCorners[1].y = Screen.height - screenCorners[1].y;

        
        
        return new Rect(screenCorners[0], screenCorners[1] - screenCorners[0]);
    }
}
