// Stand-in for the Vuforia AR tracker, a device SDK: the host part reports a marker's new status
// through OnTrackerUpdate, which hands it on to each registered handler with the previous one.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        public string TrackableName;
        Status status = Status.NOT_FOUND;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
        }

        public void OnTrackerUpdate(Status newStatus)
        {
            Status previousStatus = status;
            status = newStatus;
            foreach (ITrackableEventHandler handler in handlers.ToArray())
            {
                handler.OnTrackableStateChanged(previousStatus, newStatus);
            }
        }
    }

    public class VideoPlaybackBehaviour : MonoBehaviour
    {
        public VideoPlayer VideoPlayer = new VideoPlayer();
    }

    // No video is decoded here: the player only knows whether it plays.
    public class VideoPlayer
    {
        public bool playing = true;

        public void Pause()
        {
            playing = false;
        }
    }
}
