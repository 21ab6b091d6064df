/*
 * Drives the app through the console stubs: the static constructor serves the feed over loopback
 * and launches the app once, and each test plays input lines through Application.Run and compares
 * the captured standard output.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using rallavik;
using rallavik.Views;
using Windows.Devices.Geolocation.Geofencing;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

// The host is static: one launch; each test starts on a new News page, away from Yas Marina.
public class AppTests
{
    static readonly StringWriter Screen = new();
    static readonly string Launch;

    static AppTests()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // Answers every connection, after one read of the request, with a bare HTTP/1.0 200 header
        // and the feed file, whose path is relative to the working directory; it runs as a
        // background thread so it never holds the process open.
        new Thread(() => { while (true) using (var c = server.AcceptSocket()) { c.Receive(new byte[4096]); c.Send("HTTP/1.0 200 OK\r\n\r\n"u8); c.SendFile("../../../../stubs/feed.xml"); } }) { IsBackground = true }.Start();
        // Port 0 let the system choose a free port, which LocalEndpoint now reports.
        Environment.SetEnvironmentVariable("RALLAVIK_FEED", $"http://{server.LocalEndpoint}/");
        Console.SetOut(Screen);
        // With empty input, the Run inside Application.Start ends at once, so the launch returns.
        Console.SetIn(new StringReader(""));
        Launch = Run(() => Application.Start(p => new App()));
    }

    public AppTests() => Run(() => { Run("at 0 0"); ((Frame)Window.Current.Content).Navigate(typeof(News)); });

    static string Run(string input) => Run(() => Application.Run(new StringReader(input)));

    // Where the step opens a News page, waits until its feed has loaded and its geofence is set.
    static string Run(Action step)
    {
        var geofences = GeofenceMonitor.Current.Geofences;
        var before = geofences.Count > 0 ? geofences[0] : null;
        Screen.GetStringBuilder().Clear();
        step();
        // Waits at most 9000 ms for a first geofence that differs from the one seen before the
        // step; on timeout the output is returned anyway.
        if (Screen.ToString().Contains("[page] News\n")) SpinWait.SpinUntil(() => geofences.Count > 0 && geofences[0] != before, 9000);
        return Screen.ToString();
    }

    [Fact]
    public void OpensOnTheNewsPage() => Assert.StartsWith("[page] News\n", Launch);

    [Fact]
    public void ListsTheFeedAndOpensTheTappedArticle()
    {
        Assert.EndsWith("[item 0] Stage 1\n[item 1] Stage 2\n[item 2] Stage 3\n", Launch);
        Assert.Equal("[page] NewsDetail\n[web] http://rallavik.example/2\n", Run("tap grvNews 1"));
        var feed = Environment.GetEnvironmentVariable("RALLAVIK_FEED");
        Environment.SetEnvironmentVariable("RALLAVIK_FEED", "http://127.0.0.1:1/");
        Assert.Equal("[page] News\n", Run("tap btnBack"));
        Environment.SetEnvironmentVariable("RALLAVIK_FEED", feed);
    }

    [Fact]
    public void ArrivingAtYasMarinaOpensTheMap()
    {
        // The first point raises no geofence change, so nothing prints; the second point, near the
        // centre that the map then shows, brings up the dialog and the Map page.
        Assert.Equal("", Run("at 25.2 55.3"));
        Assert.Equal("[dialog] You are in Yas Marina\n[page] Map\n[map] 24.4672409, 54.6079116\n", Run("at 24.47 54.60"));
    }

    [Fact]
    public void BackGoesOnePageBack()
    {
        Assert.Contains("[page] News\n", Run("tap grvNews 0\ntap btnBack"));
        Assert.Contains("[page] News\n", Run("tap grvNews 0\nback"));
        Assert.EndsWith("[map] 24.4672409, 54.6079116\n", Run("tap grvNews 1\nat 24.47 54.60\nback"));
    }
}
