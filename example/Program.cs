/*
 * Drives one scripted session through the Scene and prints what each step leaves. Device settings
 * come first because the Scene constructor activates every root and so runs each Awake and
 * OnEnable at once. Run then advances time in 0.1-second frames while tracking events, key
 * presses, drags and direct calls act on the scripts, and the run ends by waiting for the
 * analytics posts.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Vuforia;

// Does the Unity player's part: one scene, one fixed session of device input, and a line for each result.
Application.persistentDataPath = Directory.CreateTempSubdirectory("ar-run-").FullName;
// A phone with 1 GB, on a free port of this machine for the analytics server.
SystemInfo.systemMemorySize = 1024;
// Port 0 makes the OS choose a free port; the probe is stopped right after reading it so the
// server's HttpListener can bind the same one.
TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
probe.Start();
string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
probe.Stop();
AnalyticsServer server = new AnalyticsServer(address);
Scene scene = new Scene(address);

// Runs 0.1-second frames until the given time is covered, e.g. three for 0.3 and ten for 1; the
// 0.001 margin keeps float error in t from adding a last frame.
void Run(float seconds)
{
    for (float t = 0; t < seconds - 0.001f; t += 0.1f)
    {
        Player.Frame(0.1f);
        // A short real pause lets the server loop and HTTP requests, which run on other threads,
        // progress between frames.
        Thread.Sleep(5);
    }
}

void Print(string what, object value)
{
    Console.WriteLine("==> " + what + ": " + value);
}

// whileSeen runs after the tracked frames but before NOT_FOUND, so its checks see the page tracked
// and the lines after Seen see it lost.
void Seen(TrackableBehaviour page, float seconds, Action whileSeen)
{
    page.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
    page.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
    Run(seconds);
    whileSeen();
    page.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
}

// x and y are world units, since Gesture here maps a touch straight to a world point.
void Drag(Action<Gesture> phase, float x, float y, int finger = 0)
{
    phase(new Gesture { pickedObject = scene.piece.gameObject, fingerIndex = finger, position = new Vector2(x, y) });
}

Run(1);
Print("quality level", QualitySettings.GetQualityLevel() + ", " + Application.targetFrameRate + " fps");
Print("wide UI shown, square UI shown", scene.wideUI.activeSelf + ", " + scene.squareUI.activeSelf);
Print("start button scale", scene.scaleButton.transform.localScale);
Print("panel alphas", scene.image.color.a + ", " + scene.photo.color.a);

Seen(scene.santaPage, 3, () =>
{
    Print("santa shown, clip", scene.santa.gameObject.activeSelf + ", " + scene.santa.playing);
    // A key counts only in the frame after PressKey, so every press is followed by Run.
    Player.PressKey(KeyCode.Keypad1);
    Run(0.1f);
    Player.PressKey(KeyCode.Keypad6);
    Run(0.6f);
    Print("clip after Keypad1, then Keypad6 during the fade", scene.santa.playing);
    Player.PressKey(KeyCode.T);
    Run(0.1f);
    Print("clip after T", scene.santa.playing);
});
Print("santa shown, clip after lost", scene.santa.gameObject.activeSelf + ", " + (scene.santa.playing ?? "none"));
Print("texture offset", scene.quad.material.mainTextureOffset);
Seen(scene.snowPage, 2, () => Print("snow particles, globe shown, home button shown", scene.snow.particleCount + ", " + scene.globe.enabled + ", " + scene.homeButton.activeSelf));
// Object's == treats a destroyed object as null, so this reads true once sparkle has been
// destroyed.
Print("timed sparkle gone", scene.sparkle == null);
Print("snow particles, globe shown, home button shown after lost", scene.snow.particleCount + ", " + scene.globe.enabled + ", " + scene.homeButton.activeSelf);
Seen(scene.bookPage, 4, () =>
{
    Print("book clip, pdf url", scene.bookAnimation.playing + ", " + scene.download.GetComponent<DownloadCurrent>().url);
    Analytics.instance.SetNewPdfData("book.pdf");
});
Print("book clip after lost", scene.bookAnimation.playing);
Seen(scene.videoPage, 2, () => Print("video shown", scene.video.gameObject.activeSelf));
Print("video playing after lost", scene.video.VideoPlayer.playing);

Drag(EasyTouch.On_DragStart, 0, 0);
Drag(EasyTouch.On_Drag, 2, 1);
Drag(EasyTouch.On_Drag, 7, 1, 1);
Print("piece after a drag to (2, 1) and another finger's to (7, 1), colliders on", scene.piece.transform.parent.position + ", " + scene.boardCollider.enabled);
Drag(EasyTouch.On_Drag, 9, -6);
Drag(EasyTouch.On_DragEnd, 9, -6);
Print("piece after a drag past the edge, colliders on", scene.piece.transform.parent.position + ", " + scene.boardCollider.enabled);

scene.gravity.SetCameraStart();
Run(0.3f);
// Euler(0, 0, 30) gives about (0, 0, 0.26, 0.97), with which TransformDirection turns (0, -1, 0)
// into about (0.50, -0.87, 0).
scene.gravity.transform.rotation = Quaternion.Euler(0, 0, 30);
Run(0.1f);
Print("gravity with the camera tilted by 30 degrees", Physics.gravity);

scene.fadePanel.FadeOUT();
scene.scaleButton.ScaleUp();
Run(0.3f);
Print("panel alpha, start button scale after FadeOUT and ScaleUp", scene.image.color.a + ", " + scene.scaleButton.transform.localScale);
Run(0.2f);
scene.scaleButton.ScaleDown();
Run(0.3f);
Print("panel shown, start button scale after ScaleDown", scene.fadePanel.gameObject.activeSelf + ", " + scene.scaleButton.transform.localScale);
scene.scaleButton.ResetScale();
Print("start button scale after ResetScale", scene.scaleButton.transform.localScale);
scene.santaPage.GetComponent<CustomTrackableEvent>().TrackViaButton();
Print("menu shown after TrackViaButton", scene.menu.activeSelf);
scene.ball.GetComponent<BallManager>().DoAnimation();
Print("ball clip", scene.ball.playing);
scene.quality.SetShowAgain(true);
scene.quality.ShowSetup();
Print("ALERTPF", PlayerPrefs.GetString("ALERTPF"));

Print("ip", scene.analytics.localAnalytics.ip);
// Runs frames until the server holds at least count posts and markerData is empty, giving up after
// 300 frames, 30 simulated seconds.
void Send(string message, int count)
{
    Player.SendToAll(message, true);
    for (int i = 0; i < 300 && (server.received.Count < count || scene.analytics.localAnalytics.markerData.Count > 0); i++)
    {
        Run(0.1f);
    }
}

Send("OnApplicationPause", 1);
Send("OnApplicationQuit", 2);
server.Stop();
Print("JSON that the server received", string.Join(Environment.NewLine, server.received));
