/*
 * When its Vuforia target is found, emits a burst of snow, activates mainObjects, turns on
 * renderers and colliders under sharedObject and hides the home button of the scene's
 * SwitchObject; losing the target reverses each step.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
public class PlayBallOnEnable : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;
    
    public ParticleSystem snowObject;
    public GameObject[] mainObjects;
    public GameObject sharedObject;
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

    void ObjectVisibility(bool status)
    {
        // Passing true includes inactive children, so every part of sharedObject is toggled; the
        // objects themselves stay active, only drawing and collision change.
        Renderer[] rendererComponents = sharedObject.GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = sharedObject.GetComponentsInChildren<Collider>(true);

        // Enable or disable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = status;
        }

        // Enable or disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = status;
        }
    }
    private void OnTrackingFound()
    {
        
        // The burst of 500 particles is emitted once per lost-to-found change, not on every found
        // callback.
        if (!tracked)
        {
            if (snowObject != null)
			{
				snowObject.Emit (500);
			}
            
            tracked = true;
        }

        Debug.Log("MY Trackable " + mTrackableBehaviour.TrackableName + " found");

        foreach (GameObject obj in mainObjects)
        {
            obj.SetActive(true);
        }
		ObjectVisibility (true);

		// FindObjectOfType returns the first loaded SwitchObject, so the home button is hidden
		// while the target is in view.
		SwitchObject scriptObject = FindObjectOfType(typeof(SwitchObject)) as SwitchObject;

		scriptObject.homeButton.SetActive (false);
    }


    private void OnTrackingLost()
    {
        if (tracked)
        {
			if (snowObject != null) {
				// Stop halts emission and Clear removes the particles already alive, so no snow
				// lingers after the target is lost.
				snowObject.Stop ();
				snowObject.Clear ();
			}
				
            tracked = false;
        }

        Debug.Log("MY Trackable " + mTrackableBehaviour.TrackableName + " lost");
        foreach (GameObject obj in mainObjects)
        {
            obj.SetActive(false);
        }
		ObjectVisibility (false);

		SwitchObject scriptObject = (FindObjectOfType (typeof(SwitchObject)) as SwitchObject);
		
		scriptObject.homeButton.SetActive (true);
    }
}
}
