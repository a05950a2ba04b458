using UnityEngine;

public class MainPaths
{
    // The app's own data folder, ending in "/" so a file name can follow.
    public static string persistenteFileFolder
    {
        get { return Application.persistentDataPath + "/"; }
    }
}
