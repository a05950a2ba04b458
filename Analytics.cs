/*
 * Keeps per-device usage counts in localAnalytics and posts them as JSON to serverURL whenever the
 * app pauses or quits. Start restores any copy left on disk, stamps the device id and platform,
 * and begins an IP lookup that fills ip later. Tracking scripts feed SetNewData and SetNewPdfData
 * through the static instance. SendToServerOrStore then either clears the counts and the file, or
 * writes the snapshot back for the next launch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the usage data of the app (marker activations and opened pdfs).
/// When the app starts, the data is loaded from analitycs.json if that file exists,
/// otherwise a new empty data object is created.
/// </summary>
public class Analytics : MonoBehaviour
{
    protected const string fileName = "analitycs.json";
    /// <summary>
    /// Set only in Start, so callers must check it for null before then.
    /// </summary>
    public static Analytics instance;
    public AnalyticData localAnalytics;
    protected string fileData = string.Empty;
    protected float sendRate = 30;

    // The analytics server and the IP-lookup address, set in the scene.
    public string serverURL = string.Empty;
    public string ipLookupURL = string.Empty;

    [System.Serializable]
    public class MarkerData
    {
        public int activation_count;
        public double activation_time;
    }

    [System.Serializable]
    public class AnalyticData
    {
        public string ip;
        public string UUID;
        public string platform = "unknown";
        public Dictionary<string, MarkerData> markerData; //name marker
        public Dictionary<string, int> pdfData; //name pdf
    }

    void Start()
    {
        instance = this;

        if (System.IO.File.Exists(MainPaths.persistenteFileFolder + fileName))
        {
            fileData = System.IO.File.ReadAllText(MainPaths.persistenteFileFolder + fileName);
            // A loaded file keeps its counts and ip; the device id and platform are overwritten
            // right after.
            localAnalytics = LitJson.JsonMapper.ToObject<AnalyticData>(fileData);
        }
        else
        {
            localAnalytics = new AnalyticData();
            localAnalytics.markerData = new Dictionary<string, MarkerData>();
            localAnalytics.pdfData = new Dictionary<string, int>();
        }
        localAnalytics.UUID = SystemInfo.deviceUniqueIdentifier;
        localAnalytics.platform = "android";

        // Runs asynchronously, so a send made before the lookup finishes carries the ip from the
        // file, or none.
        StartCoroutine(WatsMyIP());
    }

    void OnApplicationPause()
    {
        SendData();
    }

    void OnApplicationQuit()
    {
        SendData();
    }

    public void SendData()
    {
        // The JSON is taken now, so the copy written to disk on failure is the data as it stood at
        // this call.
        string jsonDATA = LitJson.JsonMapper.ToJson(localAnalytics);
        // Giving WWW a body makes the request a POST of the UTF-8 JSON.
        WWW sendAPI = new WWW(serverURL, System.Text.Encoding.UTF8.GetBytes(jsonDATA));
        StartCoroutine(SendToServerOrStore(sendAPI, jsonDATA));
    }

    IEnumerator WatsMyIP()
    {
        yield return new WaitForEndOfFrame();
        WWW myIP = new WWW(ipLookupURL);
        yield return myIP;
        if (string.IsNullOrEmpty(myIP.error))
        {
            localAnalytics.ip = myIP.text.Trim();
        }
    }

    IEnumerator SendToServerOrStore(WWW sendAPI, string jsonDATA)
    {
        yield return new WaitForEndOfFrame();
        yield return sendAPI;
        if (string.IsNullOrEmpty(sendAPI.error))
        {
            // Sent: counting starts afresh and the stored data goes.
            localAnalytics.markerData = new Dictionary<string, MarkerData>();
            localAnalytics.pdfData = new Dictionary<string, int>();
            System.IO.File.Delete(MainPaths.persistenteFileFolder + fileName);
        }
        else
        {
            // Kept for the next start to load.
            System.IO.File.WriteAllText(MainPaths.persistenteFileFolder + fileName, jsonDATA);
        }
    }

    public void SetNewPdfData(string pdfName)
    {
        int count;
        // A missing name leaves count at 0, so the first open stores 1 and the next stores 2.
        localAnalytics.pdfData.TryGetValue(pdfName, out count);
        localAnalytics.pdfData[pdfName] = count + 1;
    }

    public void SetNewData(string markerID, float activationTime)
    {
        MarkerData marker;
        // MarkerData is a class, so changing marker below updates the entry held in the
        // dictionary; for example, activations of 2.5 s and 1.5 s give activation_count 2 and
        // activation_time 4.0.
        if (!localAnalytics.markerData.TryGetValue(markerID, out marker))
        {
            marker = new MarkerData();
            localAnalytics.markerData[markerID] = marker;
        }
        marker.activation_count++;
        marker.activation_time += activationTime;
    }
}
