/*
 * Boots the game build into its menu and checks start-up, language choice, the purchase buttons,
 * stored records and the link button, driving them through IndexController and GoToApp commands.
 * Purchases fail until UnityPurchasing.storePays is set, and PlayerPrefs values stored before
 * Launch choose the ad and record state.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityMyGoogleAds;
using Xunit;

public class MenuTests : PlayTest
{
    [Fact]
    public void BootInitialisesEverythingAndOpensTheMenu()
    {
        // show adds the named texts with their contents to the output, as the _textPlay assert
        // below reads.
        string output = Launch("game", "show");

        Assert.True(PlayerPrefs.HasKey("PlayCount"));
        Assert.Contains("-> GA session started", output);
        Assert.Contains("-> Unity Ads was initialized", output);
        Assert.Contains("-> Init Ready !", output);
        // Boot preloads the interstitial and the pop rectangle before the menu opens.
        Assert.True(AdMobManager._Instance.IsInterstitialAdLoaded());
        Assert.True(AdMobManager._Instance.IsBannerViewLoaded(AdMobManager.BannerType.POP_RECTANGLE));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The menu shows the bottom banner; the top one belongs to the game scene.
        Assert.Contains("Banner ad shown: 320x50 at Bottom", output);
        Assert.DoesNotContain("Banner ad shown: 320x50 at Top", output);
        Assert.Contains("_textPlay \"Play\"", output);
        Assert.DoesNotContain("_textRestore", output);
        // The private _scaler field, read by reflection, must hold the CanvasScaler that AddScaler
        // put on the manager's object.
        Assert.Same(Find<CanvasScaler>(), typeof(CanvasScalerManager).GetField("_scaler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find<CanvasScalerManager>()));
    }

    [Theory]
    [InlineData("en_US.UTF-8", "Play", "English")]
    [InlineData("zh_TW.UTF-8", "開始玩", "ChineseTraditional")]
    [InlineData("fr_FR.UTF-8", "Play", "English")]
    public void MenuLabelsFollowTheSystemLanguage(string lang, string play, string language)
    {
        // The system language follows LANG here; French has no language of its own and falls back
        // to English.
        System.Environment.SetEnvironmentVariable("LANG", lang);

        string output = Launch("game", "show");

        Assert.Contains("_textPlay \"" + play + "\"", output);
        Assert.Equal(language, UnityMyMultiLanguage.MLManager._Instance.Language);
    }

    [Fact]
    public void ReturningFromAGameShowsAnInterstitialAfterTwoGames()
    {
        PlayerPrefs.SetInt("PlayCount", 3);
        Launch("game", "IndexController OnButtonPlayClick");

        // With 3 games stored, returning to the menu shows a full-screen interstitial.
        string output = Type("GameController GoToIndex");

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("-> Interstitial ad shown full screen", output);
    }

    [Fact]
    public void HowToPlayShowsAndHidesTheTutorial()
    {
        Launch("game");

        // After hiding, show no longer lists the tutorial title, which Builds parents under the
        // tutorial panel.
        Assert.Contains("_textTutorialTitleHowToPlay \"How to Play\"", Type("IndexController OnShowHowToPlayPanel", "show"));
        Assert.DoesNotContain("_textTutorialTitleHowToPlay", Type("IndexController OnHideHowToPlayPanel", "show"));
    }

    [Fact]
    public void RemoveAdsIsDeclinedUnlessTheStorePays()
    {
        Launch("game");
        IndexController index = Find<IndexController>();

        // Both fail while the store does not pay: the purchase logs FAIL and restore finds
        // nothing, so no RemoveAd key is stored and ads stay on.
        string declined = Type("IndexController OnButtonNoAdsClick", "IndexController OnButtonRestoreClick");

        Assert.Contains("-> GA event: select_content / gamecount_0 / purchase_home", declined);
        Assert.Contains("-> Purchase FAIL", declined);
        Assert.Contains("nothing to restore", declined);
        Assert.False(PlayerPrefs.HasKey("RemoveAd"));
        Assert.True(index._buttonRemoveAd.activeSelf);
        Assert.False(AdMobManager._Instance.CheckIsDisabledAds());

        UnityPurchasing.storePays = true;
        // Once the store pays, the same button stores RemoveAd, disables ads, hides itself and
        // logs the completed purchase event.
        string paid = Type("IndexController OnButtonNoAdsClick");

        Assert.True(PlayerPrefs.HasKey("RemoveAd"));
        Assert.True(AdMobManager._Instance.CheckIsDisabledAds());
        Assert.False(index._buttonRemoveAd.activeSelf);
        Assert.Contains("purchase_home_complete", paid);
    }

    [Fact]
    public void RestoreOfAPaidPurchaseRemovesAdsAgainAtTheNextLaunch()
    {
        UnityPurchasing.storePays = true;
        Launch("game", "IndexController OnButtonRestoreClick");
        Assert.True(PlayerPrefs.HasKey("RemoveAd"));

        // The relaunch makes no purchase, so ads being disabled here comes from what the restore
        // stored.
        Launch("game");

        Assert.True(AdMobManager._Instance.CheckIsDisabledAds());
        Assert.False(Find<IndexController>()._buttonRemoveAd.activeSelf);
    }

    [Fact]
    public void ClearRecordAndResetTipCount()
    {
        PlayerPrefs.SetInt("IsCommented", 2);
        PlayerPrefs.SetInt("RemoveAd", 1);
        PlayerPrefs.SetInt("PlayCount", 5);
        PlayerPrefs.SetInt("CanShowADCounter", 3);
        // Clearing deletes the review, purchase and play-count keys and leaves the ad counter
        // reading 0.
        Launch("game", "IndexController OnButtonClearRecordClick");

        Assert.False(PlayerPrefs.HasKey("IsCommented") || PlayerPrefs.HasKey("RemoveAd") || PlayerPrefs.HasKey("PlayCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("CanShowADCounter"));

        // OnResetTipCount zeroes the counter on its own, without clearing the rest.
        PlayerPrefs.SetInt("CanShowADCounter", 3);
        Type("IndexController OnResetTipCount");
        Assert.Equal(0, PlayerPrefs.GetInt("CanShowADCounter"));
    }

    [Fact]
    public void OtherAppOpensItsStorePage()
    {
        Launch("game");

        // The button logs an OpenURL line for the other app's store page.
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.otherapp", Type("GoToApp OnGoToAppClick"));
    }
}
