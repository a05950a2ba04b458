/*
 * Plays the "open" or "close" clip on this object's Animation component.
 */
using UnityEngine;

public class book : MonoBehaviour
{
    public string pdfUrl;

    public void Open()
    {
        GetComponent<Animation>().Play("open");
    }

    public void Close()
    {
        GetComponent<Animation>().Play("close");
    }
}
