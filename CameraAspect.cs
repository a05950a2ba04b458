/*
 * Shows one of two UI roots depending on the main camera's aspect ratio: wide_UI for wide screens,
 * square_UI for the rest.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour
{
    public GameObject wide_UI;
    public GameObject square_UI;

    public bool activeOnStart = true;

    void Start ()
    {
        if (activeOnStart)
        {
            GetCameraAspect();
        }
    }

    public void GetCameraAspect()
    {
        // Both are hidden first so only the chosen one ends up active.
        wide_UI.SetActive(false);
        square_UI.SetActive(false);

        if (cameraAspect == 0)
        {
            Debug.Log("16:9");
            wide_UI.SetActive(true);
        }
        else if (cameraAspect == 1)
        {
            Debug.Log("3:2");
            square_UI.SetActive(true);
        }
        else
        {
            Debug.Log("4:3");
            square_UI.SetActive(true);
        }
    }

    // 0 16:9 | 1 3:2 | 2 4:3
    public static int cameraAspect
    {
        get
        {
            int cameraAspect = -1;

            // For example, 1920x1080 gives about 1.78 and so 0, 3:2 gives 1.5 and so 1, and
            // 1024x768 gives about 1.33 and so 2.
            if (Camera.main.aspect >= 1.7f)
            {
                cameraAspect = 0;
            }
            else if (Camera.main.aspect >= 1.5f)
            {
                cameraAspect = 1;
            }
            else
            {
                cameraAspect = 2;
            }

            return cameraAspect;
        }
    }
}
