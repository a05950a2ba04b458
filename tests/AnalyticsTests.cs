using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Vuforia;
using Xunit;

public class AnalyticsTests
{
    /// <summary>
    /// One sighting: the marker is found, kept in view for the given seconds of frames, then lost,
    /// which should add those seconds to that marker's time.
    /// </summary>
    static void Seen(TrackableBehaviour page, float seconds)
    {
        page.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
        Session.Run(seconds);
        page.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
    }

    [Fact]
    public void MarkerTimeAddsUpUnderEachMarkersName()
    {
        Scene scene = Session.Load();
        Seen(scene.santaPage, 3);
        Seen(scene.bookPage, 1);
        Seen(scene.santaPage, 2);
        Analytics.MarkerData santa = scene.analytics.localAnalytics.markerData["santa_page"];
        Assert.Equal(2, santa.activation_count);
        // The 3 s and 2 s sightings add up to 5; three decimals allow for float error over many
        // frames.
        Assert.Equal(5, santa.activation_time, 3);
        Assert.Equal(1, scene.analytics.localAnalytics.markerData["book_page"].activation_count);
        Assert.Equal(1, scene.analytics.localAnalytics.markerData["book_page"].activation_time, 3);
    }

    [Fact]
    public void LostWithoutFoundAddsNothing()
    {
        Scene scene = Session.Load();
        scene.videoPage.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.Empty(scene.analytics.localAnalytics.markerData);
    }

    [Fact]
    public void EachOpenOfAPdfCounts()
    {
        Scene scene = Session.Load();
        scene.analytics.SetNewPdfData("book.pdf");
        scene.analytics.SetNewPdfData("book.pdf");
        Assert.Equal(2, scene.analytics.localAnalytics.pdfData["book.pdf"]);
    }

    [Fact]
    public void PauseSendsTheCountsAndStartsAfresh()
    {
        // Port 0 makes the system pick a free port; the listener stops at once so the server can
        // take that address.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        AnalyticsServer server = new AnalyticsServer(address);
        Scene scene = Session.Load(address);
        Session.RunUntil(() => scene.analytics.localAnalytics.ip != null);
        Seen(scene.santaPage, 2);
        Player.SendToAll("OnApplicationPause", true);
        // Waiting for the counts to empty marks the send as done; the server stops before the
        // asserts so its received list no longer changes.
        Session.RunUntil(() => scene.analytics.localAnalytics.markerData.Count == 0);
        server.Stop();
        Assert.Equal("127.0.0.1", scene.analytics.localAnalytics.ip);
        Assert.Contains("\"santa_page\":{\"activation_count\":1,", Assert.Single(server.received));
        Assert.Contains("\"ip\":\"127.0.0.1\"", server.received[0]);
        Assert.False(File.Exists(MainPaths.persistenteFileFolder + "analitycs.json"));
    }

    [Fact]
    public void UnsentCountsAreStoredAndLoadedAtTheNextStart()
    {
        Scene scene = Session.Load();
        Seen(scene.santaPage, 2);
        scene.analytics.SetNewPdfData("book.pdf");
        Player.SendToAll("OnApplicationQuit");
        Session.RunUntil(() => File.Exists(MainPaths.persistenteFileFolder + "analitycs.json"));
        Player.Clear();
        Scene next = new Scene("");
        Player.Frame(0.1f);
        Assert.Equal(1, next.analytics.localAnalytics.markerData["santa_page"].activation_count);
        Assert.Equal(1, next.analytics.localAnalytics.pdfData["book.pdf"]);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, next.analytics.localAnalytics.UUID);
        Assert.Equal("android", next.analytics.localAnalytics.platform);
    }
}
