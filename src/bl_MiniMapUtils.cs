/*
 * Converts a 0–1 viewport point into coordinates centred on maxAnchor's rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

public static class bl_MiniMapUtils
{
    public static Vector3 CalculateMiniMapPosition(Vector3 viewPoint, RectTransform maxAnchor)
    {
        // For a width of 200 and x = 0.75, x becomes 150 − 100 = 50. The z value is dropped to 0.
        viewPoint = new Vector2((viewPoint.x * maxAnchor.sizeDelta.x) - (maxAnchor.sizeDelta.x * 0.5f), (viewPoint.y * maxAnchor.sizeDelta.y) - (maxAnchor.sizeDelta.y * 0.5f));
        return viewPoint; 
    }
}
