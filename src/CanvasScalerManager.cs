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
    }

    
}
