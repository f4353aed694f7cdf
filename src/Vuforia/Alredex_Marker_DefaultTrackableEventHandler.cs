/*
 * Shows or hides everything under this object as a Vuforia trackable is found or lost, and reports
 * the state in a public flag that other scripts read. Start registers the component with the
 * TrackableBehaviour on the same object. After that, the tracker calls OnTrackableStateChanged,
 * which sends DETECTED, TRACKED and EXTENDED_TRACKED to the found path and every other status to
 * the lost path.
 */
using UnityEngine;

namespace Vuforia
{
    public class Alredex_Marker_DefaultTrackableEventHandler : MonoBehaviour,
    										ITrackableEventHandler
	{
		
		private TrackableBehaviour mTrackableBehaviour;

        /// <summary>
        /// CheckLockState polls this every frame; it is true only between a found callback and the
        /// next lost callback.
        /// </summary>
        public bool markerfindFlag = false;
        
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
            // EXTENDED_TRACKED counts as found here, unlike in WireframeTrackableEventHandler.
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
		
            // Passing true includes inactive children, so components under disabled objects are
            // switched as well.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            
            foreach (Renderer component in rendererComponents)
                component.enabled = true;
            foreach (Collider component in colliderComponents)
                component.enabled = true;

            markerfindFlag = true;
            
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }
        

        private void OnTrackingLost()
        {

            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            
            foreach (Renderer component in rendererComponents)
                component.enabled = false;
            foreach (Collider component in colliderComponents)
                component.enabled = false;
            
            markerfindFlag = false;

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
        
    }
}
