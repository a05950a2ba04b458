/*
 * Plays an entry animation on a UI element with iTween, chosen by animationType. For SCALE_IN,
 * Awake shrinks the RectTransform to zero, and Start, then every later OnEnable, tweens it back to
 * the scale it had when loaded. For FADE_IN, Start records the alpha of each Image or RawImage in
 * the hierarchy, sets it to zero and fades it back; FadeOUT reverses that and then deactivates the
 * object. The started flag hands the first activation to Start and every later one to OnEnable,
 * and random time and delay are drawn again each time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonAnimation : MonoBehaviour
{
    [System.Serializable]
    public enum AnimationType
    {
        /// <summary>
        /// Values start at 1; only SCALE_IN and FADE_IN are acted on when the animation starts
        /// itself.
        /// </summary>
        NONE = 1,
        SCALE_IN,
        SCALE_OUT,
        FADE_IN,
        FADE_OUT,
    }

    public AnimationType animationType = AnimationType.SCALE_IN;

    public bool autoStart = true;
    public float time = 0.7f;

    public iTween.EaseType easeType;

    public bool randomTime;
    public float randomTimeMin = 0.2f;
    public float randomTimeMax = 1.2f;

    public float delay = 0;

    public bool randomDelay = false;
    public float randomDelayMin = 0.05f;
    public float randomDelayMax = 0.3f;

    RectTransform btnRectTransform;

    private Vector3 startScale = Vector3.one;

    bool inFade = false;

    [System.Serializable]
    public class ColorObject
    {
        public Image img_picture;
        public RawImage raw_picture;
        /// <summary>
        /// Stays -1 until SetForFADE records the image's own alpha, which then is the target of
        /// FadeIN and the start of FadeOUT.
        /// </summary>
        public float lastColorAplha = -1;
    }

    /// <summary>
    /// Filled only by SetForFADE, so for any other type it stays empty: FadeIN then returns at once
    /// and FadeOUT just deactivates the object.
    /// </summary>
    internal List<ColorObject> subImage = new List<ColorObject>();

    bool started = false;

    Vector3 mystartScale = Vector3.one;
    private void Awake()
    {
        // Read before anything is zeroed, so it holds the scene-set scale used by OnEnable and
        // ResetScale.
        mystartScale = transform.localScale;
        if (animationType == AnimationType.SCALE_IN)
        {
            btnRectTransform = GetComponent<RectTransform>();
            if (btnRectTransform == null)
            {
                // Removes only this component, leaving the object unanimated.
                Destroy(this);
                return;
            }
            startScale = btnRectTransform.localScale;
            btnRectTransform.localScale = Vector3.zero;
        }
    }

    void Start()
    {        
        if (randomTime)
        {
            time = Random.Range(randomTimeMin, randomTimeMax);
        }
        if (randomDelay)
        {
            delay = Random.Range(randomDelayMin, randomDelayMax);
        }

        if (autoStart)
        {
            if (animationType == AnimationType.SCALE_IN)
            {
                iTween.ScaleTo(gameObject, iTween.Hash("scale", startScale, "time", time, "easetype", easeType, "delay", delay));
            }
            else if (animationType == AnimationType.FADE_IN)
            {
                // Called only here, so a re-enable fades the same recorded images again; images
                // added later are not included.
                SetForFADE();
                FadeIN();
            }
        }
        started = true;
    }

    void OnEnable()
    {
        // On first activation OnEnable runs before Start, so returning here leaves that run to
        // Start and avoids a second tween.
        if (!started)
        {
            return;
        }

        if (animationType == AnimationType.SCALE_IN)
        {
            btnRectTransform = GetComponent<RectTransform>();
            if (btnRectTransform == null)
            {
                Destroy(this);
                return;
            }
            // The authored scale from Awake, so a disable during the tween leaves no zero or
            // partial target.
            startScale = mystartScale;
            btnRectTransform.localScale = Vector3.zero;
        }

        if (randomTime)
        {
            time = Random.Range(randomTimeMin, randomTimeMax);
        }
        if (randomDelay)
        {
            delay = Random.Range(randomDelayMin, randomDelayMax);
        }

        if (autoStart)
        {
            if (animationType == AnimationType.SCALE_IN)
            {
                Debug.Log("OnEnable: " + started + " name: " + transform.name);
                iTween.ScaleTo(gameObject, iTween.Hash("scale", startScale, "time", time, "easetype", easeType, "delay", delay));
            }
            else if (animationType == AnimationType.FADE_IN)
            {
                FadeIN();
            }
        }
    }

    private void SetForFADE()
    {
        // Includes this object itself and, by default, only active children.
        Transform[] children = GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            Image img = child.GetComponent<Image>();
            RawImage rawImg = child.GetComponent<RawImage>();
            if (img != null || rawImg != null)
            {
                ColorObject co = new ColorObject();
                co.img_picture = img;
                co.raw_picture = rawImg;
                // When both an Image and a RawImage are present, only the Image's alpha is stored
                // and zeroed, and the fades use the Image.
                if (img != null)
                {
                    co.lastColorAplha = co.img_picture.color.a;
                    co.img_picture.color = new Color(co.img_picture.color.r, co.img_picture.color.g, co.img_picture.color.b, 0);
                }
                else
                {
                    co.lastColorAplha = co.raw_picture.color.a;
                    co.raw_picture.color = new Color(co.raw_picture.color.r, co.raw_picture.color.g, co.raw_picture.color.b, 0);
                }

                subImage.Add(co);
            }
        }
    }

    public void FadeIN() // fade from 0 to current Alpha
    {
        if (inFade || subImage.Count == 0)
        {
            return;
        }
        inFade = true;
        foreach (ColorObject co in subImage)
        {
            if (co.img_picture != null)
            {
                UI_Updates ui_updates = co.img_picture.gameObject.GetComponent<UI_Updates>();
                if (ui_updates == null)
                {
                    // iTween sends the UpdateAlpha callback to the tweened object, so each one
                    // needs a UI_Updates component to receive it.
                    co.img_picture.gameObject.AddComponent<UI_Updates>();
                }
                // Tweens from 0 up to the recorded alpha, for example 0 to 0.8 over 0.33 s.
                iTween.ValueTo(co.img_picture.gameObject, iTween.Hash("from", 0f, "to", co.lastColorAplha, "time", 0.33f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
            }
            else
            {
                UI_Updates ui_updates = co.raw_picture.gameObject.GetComponent<UI_Updates>();
                if (ui_updates == null)
                {
                    co.raw_picture.gameObject.AddComponent<UI_Updates>();
                }
                iTween.ValueTo(co.raw_picture.gameObject, iTween.Hash("from", 0f, "to", co.lastColorAplha, "time", 0.33f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
            }
        }
        inFade = false;
    }

    public void FadeOUT() // fade from current Alpha to 0
    {

        foreach (ColorObject co in subImage)
        {
            if (co.img_picture != null)
            {
                UI_Updates ui_updates = co.img_picture.gameObject.GetComponent<UI_Updates>();
                if (ui_updates == null)
                {
                    co.img_picture.gameObject.AddComponent<UI_Updates>();
                }
                iTween.ValueTo(co.img_picture.gameObject, iTween.Hash("from", co.lastColorAplha, "to", 0f, "time", 0.33f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
            }
            else
            {
                UI_Updates ui_updates = co.raw_picture.gameObject.GetComponent<UI_Updates>();
                if (ui_updates == null)
                {
                    co.raw_picture.gameObject.AddComponent<UI_Updates>();
                }
                iTween.ValueTo(co.raw_picture.gameObject, iTween.Hash("from", co.lastColorAplha, "to", 0f, "time", 0.33f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
            }
        }

        // 0.4 s outlasts the 0.33 s fades, so the images reach zero before the object is
        // deactivated.
        Invoke("DisableGameObject", 0.4f);
    }

    void DisableGameObject()
    {
        gameObject.SetActive(false);
    }

    public void ScaleUp()
    {
        // An absolute scale of 1.2, not relative to mystartScale; ScaleDown returns to exactly
        // one.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.2f, "time", 0.2f, "easetype", iTween.EaseType.easeOutBounce, "delay", 0f));
    }

    public void ScaleDown()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "easetype", iTween.EaseType.easeOutBounce, "delay", 0f));
    }

    public void ResetScale()
    {
        // Snaps back without a tween.
        transform.localScale = mystartScale;
    }
}
