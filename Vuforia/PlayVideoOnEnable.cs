/*
 * Shows mainObjects while a Vuforia target is found and hides them when lost, pausing the assigned
 * video when tracking is lost; playback is not started here.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
public class PlayVideoOnEnable : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;
    
    public VideoPlaybackBehaviour videoPlayer;
    public GameObject[] mainObjects;
    public bool tracked = false;
    

    void Start()
    {
        // Registration needs a TrackableBehaviour on this same GameObject; otherwise
        // OnTrackableStateChanged is never called.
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
        // DETECTED, TRACKED and EXTENDED_TRACKED count as found; any other status is handled as
        // lost.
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
        if (!tracked)
        {
            tracked = true;
        }

        Debug.Log("MY Trackable " + mTrackableBehaviour.TrackableName + " found");
        foreach (GameObject obj in mainObjects)
        {
            obj.SetActive(true);
        }
    }


    private void OnTrackingLost()
    {
        // Pause runs once per found-to-lost change, so the video holds its position and a second
        // lost callback does not call it again.
        if (tracked)
        {
            videoPlayer.VideoPlayer.Pause();
            tracked = false;
        }

        Debug.Log("MY Trackable " + mTrackableBehaviour.TrackableName + " lost");
        foreach (GameObject obj in mainObjects)
        {
            obj.SetActive(false);
        }
    }
}
}
