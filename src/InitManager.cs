/*
 * Sets up the app in a bootstrap scene. Awake sets the frame rate, turns off the debug flag and
 * writes PlayCount 0 on a first run. Start initializes analytics, Unity Ads and MLManager, then
 * loads a language from the system language. It then requests ads and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityMyGoogleAds;
using UnityMyUnityAds;
using UnityMyMultiLanguage;

public class InitManager : MonoBehaviour {

	public int _targetFrameRate = 60;

    private void Awake ()
	{
		// Comes from the inspector field, which defaults to 60.
		Application.targetFrameRate = _targetFrameRate;

		// 預設不顯示 Debug 資訊
		PlayerPrefs.SetInt ( "IsDebugValueActive" , 0 );

		// 檢查是否是第一次玩
        // 並且在此刻初始化遊戲數值
        if ( !PlayerPrefs.HasKey ( "PlayCount" ) )
            PlayerPrefs.SetInt ( "PlayCount" , 0 );
    }

    private void Start ()
    {
           
        // 初始化 Google Analytics
        GoogleAnalyticsManager.Init ();

        //初始化 Unity Ads
        UnityAdsManager.Init ( "YOUR_UNITY_ADS_GAME_ID" , string.Empty );

        // 初始化 MLManager
        MLManager.Init ();

		// 檢查是否已有設定過語系設定
		MLManager._Instance.LoadLanguage ( Application.systemLanguage.ToString () );

        // MLManager.Init runs before LoadLanguage is called through _Instance.
        Debug.Log ( "-> Init Ready !" );

        // 預載廣告
        AdMobManager._Instance.RequestInterstitialAd ( null );
        AdMobManager._Instance.RequestBanner ( AdMobManager.BannerType.POP_RECTANGLE , Vector2.zero , null );
        AdMobManager._Instance.RequestBanner ( AdMobManager.BannerType.FOOTER_BANNER , Vector2.zero , null );
        AdMobManager._Instance.RequestBanner ( AdMobManager.BannerType.TOP_BANNER , Vector2.zero , null);

        // The ad requests pass null callbacks, and this load follows at once without waiting on
        // them here.
        SceneManager.LoadScene ( 1 );

    }
}
