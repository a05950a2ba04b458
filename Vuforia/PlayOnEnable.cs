/*
 * Opens a book object when its Vuforia target is found and closes it when lost, showing
 * mainObjects while tracked and handing the book's pdfUrl to any DownloadCurrent component beneath
 * them.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
public class PlayOnEnable : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;
    
    public book bookObject;
    public GameObject[] mainObjects;

    public bool tracked = false;
    

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }


    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)

        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }


    private void OnTrackingFound()
    {
        
        // Open and Close run only on a change of the tracked flag, so repeated found or lost
        // callbacks do not reopen or reclose the book.
        if (!tracked)
        {
            bookObject.Open();
            tracked = true;
        }

        Debug.Log("MY Trackable " + mTrackableBehaviour.TrackableName + " found");

        foreach (GameObject obj in mainObjects)
        {
            obj.SetActive(true);
            // The object is activated first because GetComponentInChildren skips inactive objects
            // by default; the URL is set again on every found callback.
            if(obj.GetComponentInChildren<DownloadCurrent>() != null)
            {
                obj.GetComponentInChildren<DownloadCurrent>().SetURL(bookObject.pdfUrl);
            }
        }
    }


    private void OnTrackingLost()
    {
        if (tracked)
        {
            bookObject.Close();
            tracked = false;
        }

        Debug.Log("MY Trackable " + mTrackableBehaviour.TrackableName + " lost");
        // Objects are hidden on every lost callback, whether or not the book was open.
        foreach (GameObject obj in mainObjects)
        {
            obj.SetActive(false);
        }
    }
}
}
