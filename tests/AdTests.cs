/*
 * Plays the game end to end through GameRun scripts of waits, taps and swipes, and checks the
 * printed lines and the prefs left behind. The first test runs with the built-in configuration and
 * looks at which networks are tried and how often ads are counted. The second serves a
 * configuration from a local HTTP server to two games run together, checks the forms they post,
 * then shows that the kept answer is used once the server is gone, while a game with no prefs
 * falls back to the built-in configuration.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

public class AdTests
{
    /// <summary>
    /// An ad configuration server on a free loopback port: it keeps each posted form and answers
    /// with the configuration given.
    /// </summary>
    sealed class ConfigServer : System.IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public readonly string Url;
        public readonly List<string> Forms = new List<string>();

        public ConfigServer(string answer)
        {
            Url = "http://" + RoomServerRun.FreeAddress() + "/config/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // Every request is handled on this one thread, which answers each with the same
            // configuration; it is a background thread, so it cannot keep the test process alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = _listener.GetContext();
                        // The whole url-encoded body is kept, one entry per request in arrival
                        // order, so the test can count the posts and search their fields.
                        lock (Forms) Forms.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
                        byte[] body = Encoding.UTF8.GetBytes(answer);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { _listener.Stop(); }
    }

    [Fact]
    public void TheBuiltInConfigurationFallsBackToAdmobAndSpacesInterstitials()
    {
        string prefs = GameRun.NewPrefs("ShowTutorial", "no");
        // Two games, each ending in a fall, with the menu shown between them.
        GameRun run = GameRun.Start("wait 7\ntap\nwait 6\n" + EndlessTests.SwipeUntilFall + "wait 10\ntap\nwait 6\n" + EndlessTests.SwipeUntilFall + "wait 10\n", prefs);

        // Facebook is tried first and fails; only then does Admob fill the banner.
        Assert.True(run.InOrder("scene Menu", "log AdRotator Event:facebook-no", "ad banner ADMOB_ANDROID_BANNER_ID", "log AdRotator Event:admob-yes"), run.Out);
        Assert.True(run.InOrder("log AdRotator Event:facebook-interstitial-no", "log AdRotator Event:admob-interstitial-yes", "text ScoreText: 1", "ad interstitial ADMOB_ANDROID_INTERSTITIAL_ID", "scene Menu", "text ScoreText: 1"), run.Out);
        // Both games end, but only one interstitial is shown, because the second game over falls
        // inside the spacing.
        Assert.Single(run.Lines.FindAll(l => l.StartsWith("ad interstitial")));
        Assert.Equal("1", GameRun.Prefs(prefs, "BannerAdViews"));
        Assert.Equal("1", GameRun.Prefs(prefs, "InterstitialAdViews"));
    }

    [Fact]
    public void ARemoteConfigurationIsAppliedKeptAndUsedWhenTheServerIsGone()
    {
        // From the asserts: multiplayermode makes the menu open on multiplayer, and noadmob means
        // Admob is never reported as filling.
        const string answer = "bcfg-ad-fa fcfg-ad interval3 multiplayermode noadmob minplayers2";
        string first = GameRun.NewPrefs(), second = GameRun.NewPrefs();
        string url;
        using (ConfigServer config = new ConfigServer(answer))
        using (RoomServerRun rooms = new RoomServerRun())
        {
            url = config.Url;
            Dictionary<string, string> settings = rooms.Setting;
            settings["GAME_AD_CONFIG_URL"] = config.Url;
            // Both games are launched before either is finished, so they post to the same server
            // during the same span.
            GameRun one = GameRun.Launch("wait 7\ntap\nwait 6\n", first, null, settings);
            GameRun two = GameRun.Launch("wait 7\ntap\nwait 6\n", second, null, settings);
            foreach (GameRun run in new[] { one.Finish(), two.Finish() })
            {
                Assert.True(run.InOrder("log AdRotator Event:facebook-no", "text GameModeText: Tap For Multiplayer", "scene MultiPlayer", "sound MultiplayerStart"), run.Out);
                Assert.DoesNotContain("log AdRotator Event:admob-yes", run.Lines);
            }
            // Each game posts exactly once, sending the platform and its count of games played.
            Assert.Equal(2, config.Forms.Count);
            Assert.Contains("platform=Android", config.Forms[0]);
            Assert.Contains("gameplays=0", config.Forms[0]);
        }
        // The raw answer is saved under the adrotator key for later runs.
        Assert.Equal(answer, GameRun.Prefs(first, "adrotator"));

        // The URL stays the same, but the server has been disposed, so nothing answers there now.
        Dictionary<string, string> gone = new Dictionary<string, string> { { "GAME_AD_CONFIG_URL", url } };
        GameRun kept = GameRun.Start("wait 8\n", first, null, gone);
        Assert.Contains("text GameModeText: Tap For Multiplayer", kept.Lines);
        // No prefs means nothing is kept, so the built-in configuration gives the Admob banner and
        // the default mode.
        GameRun none = GameRun.Start("wait 8\n", null, null, gone);
        Assert.DoesNotContain("text GameModeText: Tap For Multiplayer", none.Lines);
        Assert.Contains("ad banner ADMOB_ANDROID_BANNER_ID", none.Lines);
    }
}
