using UnityEngine;
using UnityEngine.UI;
using UnityMyGoogleAds;
using Xunit;

public class MenuTests : PlayTest
{
    [Fact]
    public void BootInitialisesEverythingAndOpensTheMenu()
    {
        string output = Launch("game", "show");

        Assert.Equal(0, PlayerPrefs.GetInt("PlayCount"));
        Assert.True(PlayerPrefs.HasKey("PlayCount"));
        Assert.Contains("-> GA session started", output);
        Assert.Contains("-> Unity Ads was initialized", output);
        Assert.Contains("-> Init Ready !", output);
        Assert.True(AdMobManager._Instance.IsInterstitialAdLoaded());
        Assert.True(AdMobManager._Instance.IsBannerViewLoaded(AdMobManager.BannerType.POP_RECTANGLE));
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("_textPlay \"Play\"", output);
    }
}
