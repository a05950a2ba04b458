using UnityEngine;
using Vuforia;

public class CustomTrackableEvent : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;
    public bool hideGUIOnLost;
    public UILogic.GameType thisGameType = UILogic.GameType.NONE;
    public bool showGUIOnFound = true;

    #endregion

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        OnTrackingLost();
    }

    public void TrackViaButton()
    {
        OnTrackingFound();
    }

    #region PUBLIC_METHODS

    private void OnTrackingFound()
    {
        if (showGUIOnFound)
        {
            UILogic.Instance.ShowMenu(thisGameType, true);
        }
#if UNITY_IOS
        ShowVideoOnIOS.ID = mTrackableBehaviour.TrackableName;
#endif
    }

    private void OnTrackingLost()
    {
        if (hideGUIOnLost)
        {
            UILogic.Instance.ShowMenu(thisGameType, false);
        }
    }

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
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
    #endregion // PUBLIC_METHODS 
}
