/*
 * Opens a fixed store listing URL when its button is clicked.
 */
using UnityEngine;

public class GoToApp : MonoBehaviour {

    public void OnGoToAppClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp&hl=ja");
    }
}
