using UnityEngine;
using UnityEngine.UI;

public class CanvasScalerManager : MonoBehaviour
{
    private CanvasScaler _scaler = null;

    /// <summary>
    /// Unity calls Awake once when the component loads, before any Start.
    /// </summary>
    void Awake()
    {
        _scaler = GetComponent<CanvasScaler>();
        // Screens wider than the 540 x 960 reference layout match height, the others match width.
        _scaler.matchWidthOrHeight = ((float)Screen.width / Screen.height > 540f / 960f) ? 1 : 0;
    }

    
}
