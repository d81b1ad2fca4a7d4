/*
 * Initializes AppLovin mediation on Awake, then in Start loads the next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.AppLovin;

namespace UnityMyGoogleAds
{
    public class UnityMyAdDemoInit : MonoBehaviour
    {
        void Awake()
        {
            AppLovin.Initialize();
        }

        void Start()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
