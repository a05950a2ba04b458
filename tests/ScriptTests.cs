using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Vuforia;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Session
{
    // The example's scene on a 1920x1080 device with 4 GB, after its first frame.
    public static Scene Load(string analyticsServer = "")
    {
        Player.Clear();
        Screen.width = 1920;
        Screen.height = 1080;
        SystemInfo.systemMemorySize = 4096;
        // A new temporary folder per load keeps files that one test stores, such as the analytics
        // file, from reaching the next.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Scene scene = new Scene(analyticsServer);
        // This first frame lets start-up code run, so every returned scene has already had 0.1 s.
        Player.Frame(0.1f);
        return scene;
    }

    public static void Run(float seconds)
    {
        // Rounding makes 4.9 give exactly 49 frames, whatever float error the product carries.
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Player.Frame(0.1f);
        }
    }

    // Frames until done, for what waits on the network.
    public static void RunUntil(Func<bool> done)
    {
        // At most 300 frames with a 10 ms pause each; if the condition never holds, the loop just
        // ends and the asserts after it fail.
        for (int i = 0; i < 300 && !done(); i++)
        {
            Player.Frame(0.1f);
            Thread.Sleep(10);
        }
    }

    public static void Drag(Action<Gesture> phase, GameObject picked, float x, float y, int finger = 0)
    {
        phase(new Gesture { pickedObject = picked, fingerIndex = finger, position = new Vector2(x, y) });
    }
}

public class ScriptTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts from a freshly loaded scene.
    /// </summary>
    readonly Scene scene = Session.Load();

    [Fact]
    public void TimedObjectGoesFiveSecondsAfterStart()
    {
        // Load's frame plus 4.9 s makes 5.0 s, when the object still exists; 0.2 s later it must
        // be gone.
        Session.Run(4.9f);
        Assert.True(scene.sparkle);
        Session.Run(0.2f);
        Assert.True(scene.sparkle == null);
    }

    [Fact]
    public void TextureOffsetIsTimeTimesSpeed()
    {
        // With Load's 0.1 s this is 4.0 s, so offsets of 2 mean 0.5 per second on each axis.
        Session.Run(3.9f);
        Assert.Equal(2f, scene.quad.material.mainTextureOffset.x, 3);
        Assert.Equal(2f, scene.quad.material.mainTextureOffset.y, 3);
    }

    [Fact]
    public void SantaKeyCrossFadesToItsClip()
    {
        Player.PressKey(KeyCode.Keypad1);
        Player.Frame(0.1f);
        Assert.True(scene.santa.IsPlaying("Santa_walk"));
    }

    [Fact]
    public void SantaKeyDuringTheFadeIsIgnored()
    {
        // Keypad5 starts the fade to Santa_run; Keypad6 pressed during it is dropped, but pressed
        // again 0.5 s after Keypad5 it switches to Santa_jump.
        Player.PressKey(KeyCode.Keypad5);
        Player.Frame(0.1f);
        Player.PressKey(KeyCode.Keypad6);
        Session.Run(0.4f);
        Assert.True(scene.santa.IsPlaying("Santa_run"));
        Player.PressKey(KeyCode.Keypad6);
        Session.Run(0.1f);
        Assert.True(scene.santa.IsPlaying("Santa_jump"));
    }

    [Fact]
    public void BallPlaysItsDefaultAnimation()
    {
        scene.ball.GetComponent<BallManager>().DoAnimation();
        Assert.True(scene.ball.IsPlaying("Ball_bounce"));
    }

    [Fact]
    public void ButtonScalesInOnStartAndEachEnableThenUpDownAndBack()
    {
        // Scale starts at 0 and reaches 2 within 0.8 s. Each re-enable restarts from 0, and one
        // made mid-tween replaces the running tween, so it still ends on 2.
        Transform button = scene.scaleButton.transform;
        Assert.Equal(0f, button.localScale.x);
        Session.Run(0.8f);
        Assert.Equal(2f, button.localScale.x);
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        Assert.Equal(0f, button.localScale.x);
        Session.Run(0.4f);
        Assert.InRange(button.localScale.x, 0.5f, 1.5f);
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        Session.Run(0.8f);
        Assert.Equal(2f, button.localScale.x);
        scene.scaleButton.ScaleUp();
        Session.Run(0.3f);
        Assert.Equal(1.2f, button.localScale.x);
        scene.scaleButton.ScaleDown();
        Session.Run(0.3f);
        Assert.Equal(1f, button.localScale.x);
        scene.scaleButton.ResetScale();
        Assert.Equal(2f, button.localScale.x);
    }

    [Fact]
    public void ButtonFadesItsImagesInThenOutAndHides()
    {
        Assert.Equal(0f, scene.image.color.a);
        Assert.Equal(0f, scene.photo.color.a);
        Session.Run(0.4f);
        Assert.Equal(0.8f, scene.image.color.a, 3);
        Assert.Equal(1f, scene.photo.color.a, 3);
        // Fading out takes more than 0.3 s and at most 0.5 s, and only then is the panel hidden.
        scene.fadePanel.FadeOUT();
        Session.Run(0.3f);
        Assert.InRange(scene.photo.color.a, 0.01f, 0.99f);
        Assert.True(scene.fadePanel.gameObject.activeSelf);
        Session.Run(0.2f);
        Assert.Equal(0f, scene.photo.color.a);
        Assert.False(scene.fadePanel.gameObject.activeSelf);
    }

    [Fact]
    public void ScaleInWithoutRectTransformRemovesItself()
    {
        // Without a RectTransform the component removes itself and leaves the scale at 1 rather
        // than scaling in from 0.
        GameObject plain = new GameObject("Plain");
        plain.AddComponent<ButtonAnimation>();
        Session.Run(1);
        Assert.Null(plain.GetComponent<ButtonAnimation>());
        Assert.Equal(1f, plain.transform.localScale.x);
    }

    [Fact]
    public void WideScreenShowsWideUIAndOthersSquareUI()
    {
        // 1920x1080, 1440x960 and 1024x768 have aspects of about 1.78, 1.5 and 1.33; only the
        // first is wide.
        CameraAspect aspect = scene.wideUI.transform.parent.GetComponent<CameraAspect>();
        Assert.True(scene.wideUI.activeSelf && !scene.squareUI.activeSelf);
        Screen.width = 1440;
        Screen.height = 960;
        aspect.GetCameraAspect();
        Assert.True(scene.squareUI.activeSelf && !scene.wideUI.activeSelf);
        Screen.width = 1024;
        Screen.height = 768;
        aspect.GetCameraAspect();
        Assert.True(scene.squareUI.activeSelf && !scene.wideUI.activeSelf);
    }

    [Fact]
    public void MarkerShowsItsMenuAndHidesItWhenLost()
    {
        CustomTrackableEvent marker = scene.santaPage.GetComponent<CustomTrackableEvent>();
        Assert.False(scene.menu.activeSelf);
        scene.santaPage.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
        Assert.True(scene.menu.activeSelf);
        scene.santaPage.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.False(scene.menu.activeSelf);
        // TrackViaButton shows the menu with no tracker update; with hideGUIOnLost false, a lost
        // marker leaves it shown.
        marker.TrackViaButton();
        Assert.True(scene.menu.activeSelf);
        marker.hideGUIOnLost = false;
        scene.santaPage.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.True(scene.menu.activeSelf);
    }

    [Fact]
    public void DragMovesTheBoardWithTheGrabPointKept()
    {
        GameObject piece = scene.piece.gameObject;
        // The piece is 1 right of the board at the origin. Grabbed at x 0.5 and dragged to (2.5,
        // 1), the board moves by the same (2, 1), keeping the grab point, while DisableMe leaves
        // it still.
        scene.piece.transform.position = new Vector3(1, 0, 0);
        scene.piece.DisableMe();
        Session.Drag(EasyTouch.On_DragStart, piece, 0.5f, 0);
        Session.Drag(EasyTouch.On_Drag, piece, 2.5f, 1);
        Assert.Equal(0f, scene.piece.transform.parent.position.x);
        scene.piece.EnableMe();
        Session.Drag(EasyTouch.On_DragStart, piece, 0.5f, 0);
        Session.Drag(EasyTouch.On_Drag, piece, 2.5f, 1);
        Assert.Equal("(2.00, 1.00, 0.00)", scene.piece.transform.parent.position.ToString());
        // While dragged, the piece is tinted off full red and the board collider stays off until
        // the drag ends.
        Assert.NotEqual(1f, piece.GetComponent<Renderer>().material.color.r);
        Assert.False(scene.boardCollider.enabled);
        Session.Drag(EasyTouch.On_DragEnd, piece, 2.5f, 1);
        Assert.True(scene.boardCollider.enabled);
    }

    [Fact]
    public void DragIgnoresOtherFingersAndObjectsAndStaysInside()
    {
        GameObject piece = scene.piece.gameObject;
        Session.Drag(EasyTouch.On_DragStart, piece, 0, 0);
        // Finger 1 and drags on another object are ignored; a drag to (9, -7) is held at (4, -4).
        Session.Drag(EasyTouch.On_Drag, piece, 3, 3, 1);
        Session.Drag(EasyTouch.On_Drag, scene.santa.gameObject, 3, 3);
        Assert.Equal("(0.00, 0.00, 0.00)", scene.piece.transform.parent.position.ToString());
        Session.Drag(EasyTouch.On_Drag, piece, 9, -7);
        Assert.Equal("(4.00, -4.00, 0.00)", scene.piece.transform.parent.position.ToString());
    }

    [Fact]
    public void QualityDropsOnALowMemoryPhoneAndSetupIsStored()
    {
        // checkQualityDone is static and survives across tests, so it is reset; the scene is built
        // by hand because Load would set memory back to 4096.
        StaticData.checkQualityDone = false;
        int level = QualitySettings.GetQualityLevel();
        Player.Clear();
        SystemInfo.systemMemorySize = 1024;
        Scene phone = new Scene("");
        Player.Frame(0.1f);
        Assert.Equal(level - 1, QualitySettings.GetQualityLevel());
        Assert.Equal(300, Application.targetFrameRate);
        // ShowSetup stores show under ALERTPF until SetShowAgain(true), then hide.
        phone.quality.ShowSetup();
        Assert.Equal("show", PlayerPrefs.GetString("ALERTPF"));
        phone.quality.SetShowAgain(true);
        phone.quality.ShowSetup();
        Assert.Equal("hide", PlayerPrefs.GetString("ALERTPF"));
    }

    [Fact]
    public void QualityDropsOncePerRunOnANarrowScreen()
    {
        StaticData.checkQualityDone = false;
        int level = QualitySettings.GetQualityLevel();
        // Width 1280 keeps the 1080 height from Load; the second scene finds the static flag set,
        // so quality drops only once.
        Screen.width = 1280;
        Player.Clear();
        new Scene("");
        Player.Frame(0.1f);
        Assert.Equal(level - 1, QualitySettings.GetQualityLevel());
        Player.Clear();
        new Scene("");
        Player.Frame(0.1f);
        Assert.Equal(level - 1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void GravityFollowsTheCameraTiltFromItsStart()
    {
        // The first frame after SetCameraStart gives -19.60, twice the usual pull; 0.2 s later it
        // is -9.80 straight down, and a 90° roll about z moves part of it onto +x.
        scene.gravity.SetCameraStart();
        Player.Frame(0.1f);
        Assert.Equal("(0.00, -19.60, 0.00)", Physics.gravity.ToString());
        Session.Run(0.2f);
        Assert.Equal("(0.00, -9.80, 0.00)", Physics.gravity.ToString());
        scene.gravity.transform.rotation = Quaternion.Euler(0, 0, 90);
        Player.Frame(0.1f);
        Assert.Equal("(6.93, -2.87, 0.00)", Physics.gravity.ToString());
    }

    [Fact]
    public void AnimationMarkerPlaysAndShowsThenStopsAndHides()
    {
        // Found plays Santa_idle and shows Santa; lost leaves no clip playing and hides him.
        scene.santaPage.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
        Assert.True(scene.santa.IsPlaying("Santa_idle") && scene.santa.gameObject.activeSelf);
        scene.santaPage.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.Null(scene.santa.playing);
        Assert.False(scene.santa.gameObject.activeSelf);
    }

    [Fact]
    public void AnimationMarkerFoundAgainDoesNotReplay()
    {
        scene.santaPage.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
        Player.PressKey(KeyCode.Keypad1);
        Player.Frame(0.1f);
        // Going from DETECTED to TRACKED is a second found status and must not restart Santa_idle
        // over the walk.
        scene.santaPage.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        Assert.True(scene.santa.IsPlaying("Santa_walk"));
    }

    [Fact]
    public void SnowMarkerSnowsAndHidesTheHomeButtonThenClears()
    {
        // The snow, the globe with its collider, and the home button switch with the marker, the
        // button the opposite way; particles go from 500 to 0.
        scene.snowPage.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        Assert.Equal(500, scene.snow.particleCount);
        Assert.True(scene.snow.gameObject.activeSelf && scene.globe.enabled && scene.globe.GetComponent<Collider>().enabled);
        Assert.False(scene.homeButton.activeSelf);
        scene.snowPage.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.Equal(0, scene.snow.particleCount);
        Assert.False(scene.snow.gameObject.activeSelf || scene.globe.enabled || scene.globe.GetComponent<Collider>().enabled);
        Assert.True(scene.homeButton.activeSelf);
    }

    [Fact]
    public void BookMarkerOpensTheBookAndHandsOnItsPdf()
    {
        scene.bookPage.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        Assert.True(scene.bookAnimation.IsPlaying("open") && scene.download.activeSelf);
        // The download object gets the book's PDF address while the page is found, and is hidden
        // along with the close animation when the page is lost.
        Assert.Equal("http://127.0.0.1/book.pdf", scene.download.GetComponent<DownloadCurrent>().url);
        scene.bookPage.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.True(scene.bookAnimation.IsPlaying("close"));
        Assert.False(scene.download.activeSelf);
    }

    [Fact]
    public void VideoMarkerShowsThenPausesAndHides()
    {
        scene.videoPage.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        // Losing the video page hides the video and pauses its player.
        Assert.True(scene.video.gameObject.activeSelf && scene.video.VideoPlayer.playing);
        scene.videoPage.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.False(scene.video.gameObject.activeSelf || scene.video.VideoPlayer.playing);
    }
}
