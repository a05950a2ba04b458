/*
 * Once per session, lowers the quality level one step on low-memory or narrow-screen devices and
 * caps the frame rate at 300; ShowSetup saves the flag last set by SetShowAgain to PlayerPrefs.
 */
using UnityEngine;

public class QualitySwitch : MonoBehaviour {

    private bool dontShowMessageAgain = false;
    // Use this for initialization
    void Start () {
        // The flag is static, so reloading the scene or adding another instance skips the check
        // and never lowers the level twice.
        if (StaticData.checkQualityDone == true)
        {

            return;
        }

        StaticData.checkQualityDone = true;

        Debug.Log("CHECK MEMORY "+SystemInfo.systemMemorySize.ToString()+"\nSystemInfo.operatingSystem: "+SystemInfo.operatingSystem);

        int sdkVersion = 19;
        if (SystemInfo.operatingSystem.Contains("API-"))
        {
            int sdkStartIndex = SystemInfo.operatingSystem.IndexOf("API-") + "API-".Length;
            Debug.Log("Substring: "+SystemInfo.operatingSystem.Substring(sdkStartIndex, 2));
            bool doParse = int.TryParse(SystemInfo.operatingSystem.Substring(sdkStartIndex, 2),out sdkVersion);
        }

        // Memory is in megabytes: 1024 MB, or 2048 MB with a 1080-pixel-wide screen, both drop one
        // level.
        if ((SystemInfo.systemMemorySize <= 1100 ) || (Screen.width < 1400))
        {
            Debug.Log("LOW MEMORY WARNING :"+SystemInfo.systemMemorySize.ToString()+" DECREASE LEVEL");
            QualitySettings.DecreaseLevel();
        }

        Application.targetFrameRate = 300;
    }

    public void SetShowAgain(bool status)
    {
        dontShowMessageAgain = status;
    }

    public void ShowSetup()
    {
        if (dontShowMessageAgain == true)
        {
            PlayerPrefs.SetString("ALERTPF", "hide");
        }
        else
        {
            PlayerPrefs.SetString("ALERTPF", "show");
        }
    }
}
