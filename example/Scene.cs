/*
 * Builds every script's object the way scene loading would: Root makes each top-level object
 * inactive, Child hangs objects under it, and all components and cross-references are set while
 * nothing is active. Only the closing loop activates the roots, running Awake and OnEnable with
 * every field already in place. Target makes the four image-target roots alike, and the public
 * fields are Program's handles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// One scene of every script, built as Unity's scene loading would: each object's components and
/// fields are set while it is inactive, then the objects are activated.
/// </summary>
public class Scene
{
    public Animation santa, bookAnimation, ball;
    public Renderer quad, globe;
    public SM_destroyThisTimed sparkle;
    public GameObject wideUI, squareUI, menu, homeButton, download;
    public ButtonAnimation scaleButton, fadePanel;
    public Image image;
    public RawImage photo;
    public DragMe piece;
    public PolygonCollider2D boardCollider;
    public RealWorldGravity gravity;
    public QualitySwitch quality;
    public ParticleSystem snow;
    public VideoPlaybackBehaviour video;
    public TrackableBehaviour santaPage, snowPage, bookPage, videoPage;
    public Analytics analytics;
    /// <summary>
    /// Only roots are kept; a child is activated through its root because Child leaves it active
    /// itself.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    public Scene(string analyticsServer)
    {
        // The camera is the first root, so it is already active, and Camera.main finds it, when
        // the later roots wake.
        Root("Main Camera").AddComponent<Camera>();

        santa = Root("Santa").AddComponent<Animation>();
        santa.clip = "Santa_idle";
        santa.gameObject.AddComponent<animation_blend>();
        quad = Root("Snow quad").AddComponent<Renderer>();
        quad.gameObject.AddComponent<ScrollUV>();
        sparkle = Root("Sparkle").AddComponent<SM_destroyThisTimed>();

        GameObject canvas = Root("Canvas");
        CameraAspect aspect = canvas.AddComponent<CameraAspect>();
        aspect.wide_UI = wideUI = Child("wide_UI", canvas);
        aspect.square_UI = squareUI = Child("square_UI", canvas);
        menu = Child("Menu", canvas);
        // UILogic.ShowMenu indexes menus by the GameType value, and GameType has only NONE (0), so
        // this one menu is the whole array.
        canvas.AddComponent<UILogic>().menus = new GameObject[] { menu };
        // Made with a RectTransform and parented by hand, since Child gives a plain Transform; it
        // starts at scale 2 rather than 1.
        GameObject button = new GameObject("Start button", typeof(RectTransform));
        button.transform.parent = canvas.transform;
        button.transform.localScale = new Vector3(2, 2, 2);
        scaleButton = button.AddComponent<ButtonAnimation>();
        GameObject panel = Child("Panel", canvas);
        image = panel.AddComponent<Image>();
        image.color = new Color(1, 1, 1, 0.8f);
        photo = Child("Photo", panel).AddComponent<RawImage>();
        fadePanel = panel.AddComponent<ButtonAnimation>();
        fadePanel.animationType = ButtonAnimation.AnimationType.FADE_IN;

        GameObject board = Root("Board");
        boardCollider = board.AddComponent<PolygonCollider2D>();
        piece = Child("Piece", board).AddComponent<DragMe>();
        piece.gameObject.AddComponent<Renderer>();
        // The piece has its own collider besides the board's, so GetComponent on either object
        // finds its own.
        piece.gameObject.AddComponent<PolygonCollider2D>();

        gravity = Root("AR Camera").AddComponent<RealWorldGravity>();
        // The camera transform is the component's own, so Program's rotation of gravity.transform
        // is the camera's tilt.
        gravity.cameraTransform = gravity.transform;
        gravity.startGravity = new Vector3(0, -1, 0);
        quality = Root("Setup").AddComponent<QualitySwitch>();
        GameObject home = Root("Switch");
        home.AddComponent<SwitchObject>().homeButton = homeButton = Child("Home button", home);
        ball = Root("Ball").AddComponent<Animation>();
        ball.clip = "Ball_bounce";
        ball.gameObject.AddComponent<BallManager>();
        analytics = Root("Analytics").AddComponent<Analytics>();
        // Both the posting URL and the ip lookup point at the local analytics server, whose GET
        // answers the caller's address.
        analytics.serverURL = analytics.ipLookupURL = analyticsServer;

        santaPage = Target("santa_page");
        PlayAnimationOnEnable playAnimation = santaPage.gameObject.AddComponent<PlayAnimationOnEnable>();
        playAnimation.animationToPlay = santa;
        playAnimation.mainObjects = new GameObject[] { santa.gameObject };

        snowPage = Target("snow_page");
        PlayBallOnEnable playBall = snowPage.gameObject.AddComponent<PlayBallOnEnable>();
        playBall.snowObject = snow = Child("Snow", snowPage.gameObject).AddComponent<ParticleSystem>();
        playBall.mainObjects = new GameObject[] { snow.gameObject };
        playBall.sharedObject = Root("Globe");
        globe = playBall.sharedObject.AddComponent<Renderer>();
        playBall.sharedObject.AddComponent<Collider>();

        bookPage = Target("book_page");
        PlayOnEnable playBook = bookPage.gameObject.AddComponent<PlayOnEnable>();
        playBook.bookObject = Root("Book").AddComponent<book>();
        playBook.bookObject.pdfUrl = "http://127.0.0.1/book.pdf";
        // The Animation that book's Open and Close play is added to the book's own object.
        bookAnimation = playBook.bookObject.gameObject.AddComponent<Animation>();
        download = Root("Download button");
        download.AddComponent<DownloadCurrent>();
        playBook.mainObjects = new GameObject[] { download };

        videoPage = Target("video_page");
        PlayVideoOnEnable playVideo = videoPage.gameObject.AddComponent<PlayVideoOnEnable>();
        playVideo.videoPlayer = video = Child("Video", videoPage.gameObject).AddComponent<VideoPlaybackBehaviour>();
        playVideo.mainObjects = new GameObject[] { video.gameObject };

        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// Created inactive so that AddComponent calls no Awake yet; the object is queued for the final
    /// activation.
    /// </summary>
    GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// The child stays active itself, so it wakes with its parent; it is not listed in roots.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Each target also gets a CustomTrackableEvent with hideGUIOnLost set and an
    /// AnalyticsTracking; TrackableName repeats the object's name.
    /// </summary>
    TrackableBehaviour Target(string name)
    {
        TrackableBehaviour target = Root(name).AddComponent<TrackableBehaviour>();
        target.TrackableName = name;
        target.gameObject.AddComponent<CustomTrackableEvent>().hideGUIOnLost = true;
        target.gameObject.AddComponent<AnalyticsTracking>();
        return target;
    }
}
