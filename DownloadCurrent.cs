using UnityEngine;

public class DownloadCurrent : MonoBehaviour
{
    // The pdf of the book in view.
    public string url;

    public void SetURL(string pdfUrl)
    {
        url = pdfUrl;
    }
}
