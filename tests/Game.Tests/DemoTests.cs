/*
 * Drives the three demo builds through PlayTest's Launch and Type, which take console commands and
 * return the logged output that the assertions search, and reads components back with Find or
 * Engine.Objects. The Unity Ads tests steer the outcome through static switches on Advertisement
 * set before launching, and the AdMob tests turn test mode off to force load failures.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityMyGoogleAds;
using UnityMyMultiLanguage;
using Xunit;

public class DemoTests : PlayTest
{
    [Fact]
    public void MLDemoListsLanguagesAndLoadsThePickedOne()
    {
        string output = Launch("mldemo", "show");

        Assert.Contains("My Multi-Language Auto loaded !!", output);
        // Builds removes the prefab toggle from Engine.Objects, so only the instantiated copies
        // are found here, one per language in list order.
        var toggles = Engine.Objects.Select(o => o.GetComponent<CustomToggle>()).Where(t => t != null).ToList();
        Assert.Equal(new[] { "English", "繁體中文" }, toggles.Select(t => t._label.text));
        Assert.Equal(new[] { true, false }, toggles.Select(t => t.isOn));
        Assert.Contains("_label \"繁體中文\"", output);
        // ShowHideScrollView toggles the list: the first call hides it, so show lists no label,
        // and the second brings it back.
        Assert.DoesNotContain("_label", Type("MLScrollView ShowHideScrollView", "show"));
        Assert.Contains("_label \"English\"", Type("MLScrollView ShowHideScrollView", "show"));

        // Select 1 picks the second toggle, 繁體中文, and OnSetLanguageButtonClick then applies it,
        // which the asserts below see in the manager and in the main scene's text.
        Type("CustomToggleGroup Select 1", "MLScrollView OnSetLanguageButtonClick");

        Assert.Equal("ChineseTraditional", MLManager._Instance.Language);
        Assert.Equal("開始玩", MLManager._Instance.Texts.PLAY);
        Assert.Equal("開始玩", Find<MLDemoMain>()._test4.text);
    }

    /// <summary>
    /// Reads the Finish, Skip and Fail flags in that order, so index 1 is Skip and 2 is Fail,
    /// matching the marker numbers in the theory below.
    /// </summary>
    static bool[] Markers()
    {
        UnityAdsDemo demo = Find<UnityAdsDemo>();
        return new[] { demo.Finish.activeSelf, demo.Skip.activeSelf, demo.Fail.activeSelf };
    }

    [Fact]
    public void UnityAdsDemoShowsVideoOnStartAndRewardedVideoOnRequest()
    {
        string output = Launch("unityadsdemo");

        Assert.Contains("-> Unity Ads was initialized", output);
        Assert.Contains("placement video closed: Finished", output);
        // The start-up video ends Finished, lighting only Finish, and Reset then clears all three.
        Assert.Equal(new[] { true, false, false }, Markers());
        Type("UnityAdsDemo Reset");
        Assert.Equal(new[] { false, false, false }, Markers());
        Assert.Contains("placement rewardedVideo closed", Type("UnityAdsDemo OnNoSkipAdClick"));
        Assert.Equal(new[] { true, false, false }, Markers());
    }

    [Theory]
    [InlineData(ShowResult.Skipped, 1)]
    [InlineData(ShowResult.Failed, 2)]
    public void UnityAdsResultShowsOnlyItsMarker(ShowResult result, int marker)
    {
        Advertisement.testShowResult = result;
        Launch("unityadsdemo");

        // The expected flags come from the marker index: marker 1 gives false, true, false.
        Assert.Equal(Enumerable.Range(0, 3).Select(i => i == marker), Markers());
        Type("UnityAdsDemo Reset");
        Assert.DoesNotContain(true, Markers());
    }

    [Fact]
    public void UnityAdsThatNeverBecomeReadyReportFailed()
    {
        // On an unsupported platform the ad never becomes ready, so the demo reports a failed show
        // and lights only Fail.
        Advertisement.testIsSupported = false;
        string output = Launch("unityadsdemo");

        Assert.Contains("-> Unity Ads is not supported on the current runtime platform.", output);
        Assert.Contains("-> The Ad failed to be shown.", output);
        Assert.Equal(new[] { false, false, true }, Markers());
    }

    [Fact]
    public void AdMobDemoShowsEachAdAndReloadReleasesThem()
    {
        string output = Launch("admobdemo", "UnityMyAdDemoMain ShowInterstitialAd", "UnityMyAdDemoMain ShowRewardedVideoAd",
            "UnityMyAdDemoMain ShowFooterBanner", "UnityMyAdDemoMain ShowFooterRectangle", "UnityMyAdDemoMain ShowTapRectangle");

        Assert.Contains("-> AppLovin mediation initialized", output);
        Assert.Contains("-> Interstitial ad shown full screen", output);
        Assert.Contains("-> Get Reward !!", output);
        // Each banner type has its own size and position: footer banner 320x50 at Bottom, footer
        // rectangle 300x250 at Bottom, tap rectangle 500x416 at Center.
        Assert.Contains("-> Banner ad shown: 320x50 at Bottom", output);
        Assert.Contains("-> Banner ad shown: 300x250 at Bottom", output);
        Assert.Contains("-> Banner ad shown: 500x416 at Center", output);

        output = Type("UnityMyAdDemoMain ReloadScene");

        // Reloading removes the three banners shown above, one removal line each, and also
        // releases the interstitial and stops the rewarded video.
        Assert.Equal(3, Regex.Matches(output, "-> Banner ad removed").Count);
        Assert.Contains("-> Release Banner Views !", output);
        Assert.Contains("-> Release Interstitial Ad !", output);
        Assert.Contains("-> Stop Rewarded Video !", output);
    }

    [Fact]
    public void AdThatCannotLoadRetries25TimesThenCallsItsFailCallback()
    {
        // With test mode off the request carries an invalid unit id, so every load fails.
        string output = Launch("admobdemo", "set AdMobManager._isTestMode false", "UnityMyAdDemoMain ShowFooterBanner");

        Assert.Contains("-> Fail Load Footer Banner !!", output);
        Assert.DoesNotContain(" shown", output);
        Assert.False(AdMobManager._Instance.IsBannerViewLoaded(AdMobManager.BannerType.FOOTER_BANNER));
        // The 26 failures are the first attempt plus 25 retries; after them the fail callback logs
        // its message and the banner stays unloaded.
        Assert.Equal(26, Regex.Matches(output, "-> Ad failed to load: Invalid request: 'ADMOB_BANNER_UNIT_ID'").Count);
    }
}
