/*
 * Ties an animation and a set of objects to a Vuforia target: the TrackableBehaviour on the same
 * GameObject reports status changes, found statuses show the objects and start the animation, and
 * any other status hides them and stops it.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
public class PlayAnimationOnEnable : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;
    
    public Animation animationToPlay;
    
    public GameObject[] mainObjects;
    public bool tracked = false;
    

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour nothing registers, so no callbacks arrive and the objects
        // keep their scene state.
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
        // tracked makes Play run only on the change from lost to found, so repeated found
        // callbacks, such as TRACKED after DETECTED, do not restart the animation.
        if (!tracked)
        {
            animationToPlay.Play();
            tracked = true;
        }

        Debug.Log("MY Trackable " + mTrackableBehaviour.TrackableName + " found");
        foreach(GameObject obj in mainObjects)
        {
            obj.SetActive(true);
        }
    }


    private void OnTrackingLost()
    {
        if (tracked)
        {
            animationToPlay.Stop();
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
