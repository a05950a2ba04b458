/*
 * Times each continuous tracking of its marker and reports it to Analytics when tracking ends. A
 * found state starts the clock only when not already tracking, so a switch such as DETECTED to
 * TRACKED keeps the first start time; any other state closes the session and passes its length to
 * SetNewData.
 */
using UnityEngine;

namespace Vuforia
{
	public class AnalyticsTracking : MonoBehaviour, ITrackableEventHandler
	{
		#region PRIVATE_MEMBER_VARIABLES
		
		private TrackableBehaviour mTrackableBehaviour;

        public bool tracked = false;
        /// <summary>
        /// Zero means no session has a start time.
        /// </summary>
        public float trackedTime = 0;

    #endregion 

		void Start() {
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			if (mTrackableBehaviour) {
				mTrackableBehaviour.RegisterTrackableEventHandler(this);
			}
		}

        #region PUBLIC_METHODS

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

        #region PRIVATE_METHODS

		private void OnTrackingFound()
        {
            // Nothing is recorded while Analytics has not started yet.
            if (tracked == false && Analytics.instance != null)
            {
                tracked = true;
                trackedTime = Time.time;
                Debug.Log("Analytics " + mTrackableBehaviour.TrackableName + " Set Time");
            }
		}

		private void OnTrackingLost() {
            if (tracked && Analytics.instance != null)
            {
                if (trackedTime != 0)
                {
                    // Found at 12.0 s and lost at 15.5 s adds one activation and 3.5 s under this
                    // marker's name.
                    Analytics.instance.SetNewData(mTrackableBehaviour.TrackableName, Time.time - trackedTime);
                    Debug.Log("Analytics " + mTrackableBehaviour.TrackableName + " Set Analytics data");
                    trackedTime = 0;
                }
                tracked = false;
            }
        }

		#endregion // PRIVATE_METHODS
	}
}
