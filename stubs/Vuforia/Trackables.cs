// Stand-in for the Vuforia SDK library (namespace Vuforia): trackables and their event handlers.
// There is no camera and no image recognition here: a card's status changes only when the host
// (the console player or a test) says the card is seen or lost.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { UNKNOWN = -1, UNDEFINED = -2, NOT_FOUND = -3, DETECTED = 2, TRACKED = 3, EXTENDED_TRACKED = 4 }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public string TrackableName { get; set; } = "";
        public Status CurrentStatus { get; private set; } = Status.UNKNOWN;

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
        }

        /// <summary>The tracker's first update: a card not seen yet is reported not found.</summary>
        void Update()
        {
            if (CurrentStatus == Status.UNKNOWN) OnTrackerUpdate(Status.NOT_FOUND);
        }

        /// <summary>The tracker's report: the new status goes to every registered handler.</summary>
        public void OnTrackerUpdate(Status newStatus)
        {
            var previous = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (var h in handlers.ToList()) h.OnTrackableStateChanged(previous, newStatus);
        }

        /// <summary>Host: every trackable of this name in the scene gets the new status.</summary>
        public static int Report(string trackableName, Status newStatus)
        {
            var hits = Object.FindObjectsOfType<TrackableBehaviour>().Where(t => t.TrackableName == trackableName).ToList();
            foreach (var t in hits) t.OnTrackerUpdate(newStatus);
            return hits.Count;
        }
    }

    public abstract class DataSetTrackableBehaviour : TrackableBehaviour { }
    public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
    public abstract class MultiTargetAbstractBehaviour : DataSetTrackableBehaviour { }
    public abstract class ObjectTargetAbstractBehaviour : DataSetTrackableBehaviour { }
    public abstract class WordAbstractBehaviour : TrackableBehaviour { }
    public abstract class PropAbstractBehaviour : TrackableBehaviour { }
    public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }
    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
}
