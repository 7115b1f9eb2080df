/*
 * Covers the Main menu: opening games through the Loading scene, buttons that appear one after
 * another, a single Music object that survives scene changes, push registration that sends the
 * device id to the house ads server, and which links a tapped notification opens. Tests that
 * change static fields on garteren put them back in a finally block, so later tests see the
 * original values.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void GameButtonOpensItsGameThroughTheLoadingScene()
    {
        Game.Start("Main");
        // The 3.1 s wait lets every Play button appear; the next test expects all six to be shown
        // by 3.1 s.
        Game.Run("wait 3.1", "click PlayVacuum", "wait 0.1");
        Assert.True(Game.Printed("analytics event sent: LoadLevel Vacuum"));
        Assert.True(Game.Printed("scene loaded: Loading"));
        Assert.Equal("Vacuum", Application.loadedLevelName);
    }

    [Fact]
    public void ButtonsAppearOneByOneAndClosingThePopupShowsTheHouseAd()
    {
        Game.Start("Main");
        // Counts the Play buttons that are active, one for each name in Scenes.Games.
        Func<int> shown = () => Scenes.Games.Count(g => Game.Active("Play" + g));
        Assert.Equal(0, shown());
        Game.Run("wait 0.5");
        // After 0.5 s some buttons are shown but not yet all of them.
        Assert.InRange(shown(), 1, 5);
        Game.Run("wait 2.6");
        Assert.Equal(6, shown());
        Game.Run("click Close");
        Assert.False(Game.Active("Popup"));
        Assert.True(Game.Active("HouseAd"));
    }

    [Fact]
    public void OneMusicPlaysAcrossScenesAndTheMuteChoiceIsReadAtStart()
    {
        Game.Start("Main");
        Music music = Music.Instance;
        Game.Run("wait 3.1", "click PlayKitchen", "wait 0.1");
        Assert.Equal("Kitchen", Application.loadedLevelName);
        // Assert.Single returns the only Music object in the Kitchen scene, and Assert.Same checks
        // it is the one from Main, so changing scenes did not create a second one.
        Assert.Same(music, Assert.Single(UnityEngine.Object.FindObjectsOfType<Music>()));
        Assert.True(music.audio.isPlaying);
        Assert.False(music.muted);

        PlayerPrefs.SetString("MusicMuted", "True");
        // keepPrefs skips deleting the preferences file, so the stored "True" survives into the
        // new start and Music begins muted.
        Game.Start("Main", keepPrefs: true);
        Assert.True(Music.Instance.muted);
    }

    [Fact]
    public async Task DeviceRegistersForPushAndItsIdGoesToTheHouseAdsServer()
    {
        // Binding to port 0 lets the operating system choose a free port, and stopping the probe
        // releases that port for HttpListener.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // GetContext blocks until one request arrives, so it runs on its own task started before
        // the scene loads. The task answers "saved" and returns the requested path.
        Task<string> request = Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            context.Response.Close(Encoding.UTF8.GetBytes("saved"), false);
            return context.Request.RawUrl;
        });
        string link = garteren.houseadslink;
        // The link is restored as soon as Start returns, before the await, so the request has to
        // be sent during Start.
        garteren.houseadslink = "http://127.0.0.1:" + port;
        try { Game.Start("Main"); }
        finally { garteren.houseadslink = link; }
        string id = SystemInfo.deviceUniqueIdentifier;
        // With project P, device D and bundle B, the expected path is
        // /androidpush.php?savedevicecode=P-D&bid=B&deviceid=D.
        Assert.Equal("/androidpush.php?savedevicecode=" + garteren.GAndroidPushNotId + "-" + id + "&bid=" + garteren.GBundleId + "&deviceid=" + id, await request);
        Assert.True(Game.Printed("HTTP answer: saved"));
    }

    [Fact]
    public void EmptyPushProjectIdFailsToRegisterAndSendsNothing()
    {
        string project = garteren.GAndroidPushNotId;
        garteren.GAndroidPushNotId = "";
        try { Game.Start("Main"); }
        finally { garteren.GAndroidPushNotId = project; }
        Assert.True(Game.Printed("OnFailedToRegisterDevice fired"));
        Assert.False(Game.Printed("HTTP request sent"));
    }

    [Fact]
    public void TappedNotificationOpensTheStorePageOrAWebLinkInAnyScene()
    {
        Game.Start("Main");
        Game.Run("wait 3.1", "click PlayVacuum", "wait 0.1");
        // Sent after moving to Vacuum to show that notifications work outside Main. opengame turns
        // actioninfo into a market details link, and openurl opens the link as given.
        Game.Run("notify action=opengame actioninfo=com.example.pie", "notify action=openurl actioninfo=https://example.com/news");
        Assert.True(Game.Printed("URL opened: market://details?id=com.example.pie"));
        Assert.True(Game.Printed("URL opened: https://example.com/news"));
    }

    [Fact]
    public void NotificationWithANonWebLinkOrAnotherActionOpensNothing()
    {
        Game.Start("Main");
        // The ftp link is rejected with a message, and the rate action opens nothing at all.
        Game.Run("notify action=openurl actioninfo=ftp://example.com/file", "notify action=rate actioninfo=https://example.com");
        Assert.True(Game.Printed("ignored link that is not http or https"));
        Assert.False(Game.Printed("URL opened"));
    }
}
