/*
 * Runs the ad rotator's rules inside the shared in-process world: a configuration string loaded
 * through PlayerPrefs sets the network lists, numbers and flags, and the next interstitial network
 * follows its list. Interstitials show again only after their spacing has passed, and only when
 * some network fills. Load drives every configuration change and waits for the rotator to report
 * ready. Each test puts back the fields and network states it changes, because the later tests in
 * the same collection see the same rotator.
 */
using Elreno.Adrotator;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the classes of one collection one after another, so the tests sharing World never
/// change it at the same time.
/// </summary>
[Collection("World")]
public class AdRulesTests
{
    public AdRulesTests()
    {
        World.Menu();
        // The rotator's own first load, a tenth of a second in, must not overwrite what a test sets.
        World.Frames(10);
    }

    /// <summary>
    /// Loads a configuration the way a game does when its server cannot be reached: from the
    /// answer kept in PlayerPrefs, or the built-in one when none is kept.
    /// </summary>
    static void Load(string kept)
    {
        PlayerPrefs.SetString("adrotator", kept);
        // An empty URL leaves the built-in configuration; otherwise the request goes to a free
        // address, fails, and the kept string is used.
        AdRotatorConfig.current.ConfigURL = kept == null ? string.Empty : "http://" + RoomServerRun.FreeAddress() + "/";
        // Cleared first, so the wait below only ends on a ready flag raised by this load and not
        // by an earlier one.
        MyAdRotator.current.IsReady = false;
        AdRotatorConfig.current.LoadConfiguration();
        Assert.True(World.FramesUntil(() => MyAdRotator.current.IsReady, 3000));
    }

    [Fact]
    public void AConfigurationSetsTheListsAndFlagsAndTheNetworksAreTriedInListOrder()
    {
        try
        {
            // Per the asserts, the codes are not copied one to one: refresh3 gives a
            // RefreshInterval of 50, interval5 a spacing of 120, minplayers4 a minimum of 3, and
            // puzzlemode a DefaultMode of 2; the banner list keeps unity and admob once each,
            // without the fa entry.
            Load("bcfg-un-ad-fa-ad fcfg-fa-ch-am vcfg-un refresh3 interval5 minplayers4 noexit aggrmode newupdate puzzlemode logerrors nofacebook");
            AdRotatorConfig config = AdRotatorConfig.current;
            MyAdRotator rotator = MyAdRotator.current;
            Assert.Equal(new[] { "unity", "admob" }, config.bannerNetworks);
            Assert.Equal(new[] { "chartboost", "amazon" }, config.interstitialNetworks);
            Assert.Equal(new[] { "unity" }, config.videoNetworks);
            Assert.Equal(50, rotator.RefreshInterval);
            Assert.Equal(120, rotator.interstitialsInterval);
            Assert.Equal(3, rotator.MultiplayerMinPlayers);
            Assert.False(rotator.AllowExitAds);
            Assert.True(rotator.AggresiveMode && rotator.IsUpdateAvailable && config.ErrorReporting);
            Assert.Equal(2, rotator.DefaultMode);
            // The Chartboost object is active because chartboost is in the interstitial list.
            Assert.True(config.ChartboostObj.activeSelf);

            Assert.Equal("chartboost", config.getNextInterstitialNetwork(""));
            Assert.Equal("amazon", config.getNextInterstitialNetwork("chartboost"));
            // Both the last network and one that is not listed give the empty string, which stands
            // for no further network to try.
            Assert.Equal("", config.getNextInterstitialNetwork("amazon"));
            Assert.Equal("", config.getNextInterstitialNetwork("facebook"));
            AmazonAds.current.SetEnabled(false);
            // A disabled network is skipped, so with amazon off nothing follows chartboost.
            Assert.Equal("", config.getNextInterstitialNetwork("chartboost"));
            AmazonAds.current.SetEnabled(true);
        }
        finally
        {
            // Loading with nothing kept brings back the built-in lists, but the two fields below
            // are not reset by it and are set back by hand.
            Load(null);
            MyAdRotator.current.MultiplayerMinPlayers = 2;
            MyAdRotator.current.DefaultMode = 0;
        }
    }

    [Fact]
    public void InterstitialsShowAgainAfterTheirSpacingAndNotWhenNoNetworkFills()
    {
        Load(null);
        MyAdRotator rotator = MyAdRotator.current;
        rotator.RequestInterstitials();
        World.Frames(2);
        int views = SessionManager.current.InterstitialAdViews;
        // The first call is counted at once, adding exactly one view.
        rotator.ShowInterstitials(true, true);
        Assert.Equal(views + 1, SessionManager.current.InterstitialAdViews);

        // Cutting the spacing to 1 lets the 70 frames waited be enough for the next interstitial
        // to show.
        rotator.interstitialsInterval = 1;
        rotator.RequestInterstitials();
        World.Frames(70);
        rotator.ShowInterstitials(false, true);
        Assert.Equal(views + 2, SessionManager.current.InterstitialAdViews);

        // With Admob off, no network in the built-in configuration fills, so the view count stays
        // at two.
        Admob.current.SetEnabled(false);
        rotator.RequestInterstitials();
        World.Frames(70);
        rotator.ShowInterstitials(false, true);
        Assert.Equal(views + 2, SessionManager.current.InterstitialAdViews);
        Admob.current.SetEnabled(true);
        rotator.interstitialsInterval = 40;
    }
}
