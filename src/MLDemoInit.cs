/*
 * Loads the scene that follows the active one in build order as soon as it starts.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class MLDemoInit : MonoBehaviour {
	void Start () {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


}
