/*
 * Initializes Unity Ads through UnityAdsManager, then loads the next scene in build order.
 */
using UnityEngine;
using UnityMyUnityAds;
using UnityEngine.SceneManagement;

public class UnityAdsDemoInit : MonoBehaviour {


	void Start () {
		UnityAdsManager.Init ("YOUR_UNITY_ADS_GAME_ID", string.Empty);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


}
