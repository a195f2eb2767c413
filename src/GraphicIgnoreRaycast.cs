/*
 * Rejects every raycast point, so its UI graphic never blocks clicks beneath.
 */
using UnityEngine.UI;
using UnityEngine;

public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
{


    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }
}
