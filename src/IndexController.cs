/*
 * Runs the menu scene using PlayerPrefs keys shared with InitManager. On Start it hides the
 * restore and app buttons. If a "RemoveAd" key exists, it also hides the remove-ad button and
 * disables ads. It then hides the top banner, shows the footer banner, and may show one
 * interstitial. Button handlers clear saved keys, start a restore or remove-ads purchase through
 * MyIAPManager, log analytics events, load scene index 2 and toggle the tutorial panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityMyGoogleAds;

using UnityMyMultiLanguage;

using UnityIAPManager;

public class IndexController : MonoBehaviour {

	public GameObject _buttonToApp1;

	public GameObject _buttonRemoveAd;

	public GameObject _buttonRestore;

	public GameObject _tutorialPanel;

	private void Start ()
    {

		// 一開始 UI 是關的
		_buttonRestore.SetActive ( false );
        _buttonToApp1.SetActive ( false );

        // 檢查是否有移除廣告

        if ( PlayerPrefs.HasKey ( "RemoveAd" ) )
        {
            _buttonRemoveAd.SetActive ( false );
            _buttonRestore.SetActive ( false );

            // Only the key's presence is checked, so any stored value counts as ads removed.
            AdMobManager._Instance.DisableAds ();
        }
        // 無效的原因, 會造成 header banner 撐開
        AdMobManager._Instance.ShowHideBannerView ( AdMobManager.BannerType.TOP_BANNER , false );
        AdMobManager._Instance.ShowHideBannerView ( AdMobManager.BannerType.FOOTER_BANNER , true );

        //檢查是否要進入廣告
        if ( AdMobManager._Instance._canShowInterstitialAd && PlayerPrefs.GetInt ( "PlayCount" ) > 2 )
        {

            // Reached only when PlayCount is 3 or more, for example 3 shows and 2 does not; GetInt
            // gives 0 for a missing key.
            AdMobManager._Instance.ShowInterstitialAd ();

        }

        // Cleared after the check, so entering this scene again shows no interstitial until the
        // flag is set true again.
        AdMobManager._Instance._canShowInterstitialAd = false;
    }

	/// <summary>
	/// Deleting RemoveAd here does not undo a DisableAds call that Start already made in this
	/// session.
	/// </summary>
	public void OnButtonClearRecordClick ()
    {

		//# 0 . 紀錄過評論
		PlayerPrefs.DeleteKey ( "IsCommented" );
		//# 1 . 紀錄是否移除廣告
		PlayerPrefs.DeleteKey ( "RemoveAd" );
		//# 2 . 紀錄在進入選單後做過幾期遊戲
		PlayerPrefs.DeleteKey ( "PlayCount" );
        //# 2.5 票卷計時器歸0
        PlayerPrefs.SetInt ( "CanShowADCounter" , 0 );

		print ( "Clear Success !" );
	}

	public void OnButtonRestoreClick () 
	{
		MyIAPManager._Instance.RestorePurchases ();
	}

	public void OnButtonNoAdsClick () 
	{
		//# 遊戲次數(0或1); 類型  ; purchase_home
		GoogleAnalyticsManager.LogStringEvent ( 
			"select_content" , 
			"gamecount_" + PlayerPrefs.GetInt ( "PlayCount" ).ToString (), 
            "purchase_home");

		MyIAPManager._Instance.BuyRemoveAds ();
	}

	/// <summary>
	/// Only updates the buttons and logs the event; it writes no "RemoveAd" key and disables no ads
	/// itself.
	/// </summary>
	public void OnRemoveAdsSuccess ()
	{
		_buttonRemoveAd.SetActive ( false );
		_buttonRestore.SetActive ( false );

		// 遊戲次數(0或1); purchase_home ; complete
		GoogleAnalyticsManager.LogStringEvent ( 
				"select_content" , 
				"gamecount_" + PlayerPrefs.GetInt ( "PlayCount" ).ToString () , 
                "purchase_home_complete");

		print ( "Remove AD !!" );
	}

	public void OnButtonPlayClick () 
	{	
		print ( "Play !!" );
		SceneManager.LoadScene ( 2 );
	}

    public void OnResetTipCount ()
    {
        // Same reset as step 2.5 of OnButtonClearRecordClick, leaving every other key untouched.
        PlayerPrefs.SetInt ( "CanShowADCounter" , 0 );
    }

	#region -> Tutorial 教學頁面

	public void OnShowHowToPlayPanel ()
    {

		_tutorialPanel.SetActive ( true );
	}

	public void OnHideHowToPlayPanel ()
    {

		_tutorialPanel.SetActive ( false );
	}

	#endregion -> Tutorial 教學頁面

}
