/*
 * Demo button handlers that each request an ad and show it straight away; the show coroutine waits
 * for the load, and failures only log the ad type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityMyGoogleAds
{
    public class UnityMyAdDemoMain : MonoBehaviour
    {
        public void ReloadScene()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        public void ShowInterstitialAd()
        {
            // Repeat clicks reuse the existing interstitial, which is reloaded rather than
            // rebuilt.
            AdMobManager._Instance.RequestInterstitialAd(() => { FailLoad("Interstitial Ad"); });
            AdMobManager._Instance.ShowInterstitialAd();
        }

        public void ShowRewardedVideoAd()
        {
            // The reward callback only logs; it runs when the manager receives the SDK reward
            // event.
            AdMobManager._Instance.RequestRewardedVideoAd(() => { Debug.Log("-> Get Reward !!"); },
                () => { FailLoad("Rewarded Video"); });
            AdMobManager._Instance.ShowRewardedVideoAd();
        }

        public void ShowFooterBanner()
        {
            AdMobManager._Instance.RequestBanner(AdMobManager.BannerType.FOOTER_BANNER, Vector2.zero,
                () => { FailLoad("Footer Banner"); });
            AdMobManager._Instance.ShowHideBannerView(AdMobManager.BannerType.FOOTER_BANNER, true);
        }

        public void ShowFooterRectangle()
        {
            AdMobManager._Instance.RequestBanner(AdMobManager.BannerType.FOOTER_RECTANGLE, Vector2.zero,
                () => { FailLoad("Footer Rectangle"); });
            AdMobManager._Instance.ShowHideBannerView(AdMobManager.BannerType.FOOTER_RECTANGLE, true);
        }

        public void ShowTapRectangle()
        {
            // A zero offset makes the pop rectangle use the SDK's centered position.
            AdMobManager._Instance.RequestBanner(AdMobManager.BannerType.POP_RECTANGLE, Vector2.zero,
                () => { FailLoad("Tap Rectangle"); });
            AdMobManager._Instance.ShowHideBannerView(AdMobManager.BannerType.POP_RECTANGLE, true);
        }

        void FailLoad(string type)
        {
            Debug.Log(string.Format("-> Fail Load {0} !!", type));
        }
    }
}
