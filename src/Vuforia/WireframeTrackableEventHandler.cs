/*
 * Switches the renderers, colliders and WireframeBehaviour components under this object on or off
 * as its Vuforia trackable is found or lost. Start registers with the TrackableBehaviour on the
 * same object when one is present. The tracker then calls OnTrackableStateChanged, which treats
 * only DETECTED and TRACKED as found. Any other status, EXTENDED_TRACKED included, takes the lost
 * path and hides everything.
 */
using UnityEngine;

namespace Vuforia
{
    public class WireframeTrackableEventHandler : MonoBehaviour,
                                                  ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES
 
        /// <summary>
        /// Stays null when the object has no TrackableBehaviour; in that case no registration
        /// happens and no callbacks arrive.
        /// </summary>
        private TrackableBehaviour mTrackableBehaviour;
 
        #endregion // PRIVATE_MEMBER_VARIABLES



        #region UNITY_MONOBEHAVIOUR_METHODS
    
        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Unity's object-to-bool conversion skips registration when the component is missing
            // or destroyed.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }
 
        #endregion // UNITY_MONOBEHAVIOUR_METHODS

 
 
        #region PUBLIC_METHODS
 
        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // EXTENDED_TRACKED goes to the lost branch here, unlike in
            // Alredex_Marker_DefaultTrackableEventHandler.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED)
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
            // Enable rendering:
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            // Gathered with includeInactive true, like the renderers and colliders, so
            // WireframeBehaviour components on inactive children are switched together with them.
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);
 
            foreach (Renderer component in rendererComponents)
                component.enabled = true;
            foreach (Collider component in colliderComponents)
                component.enabled = true;
            foreach (WireframeBehaviour component in wireframeComponents)
                component.enabled = true;
 
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }
 
 
        private void OnTrackingLost()
        {                 
            // Disable rendering:
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            // Each of the three component kinds is turned off here, mirroring exactly what
            // OnTrackingFound turns on.
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);
            
            foreach (Renderer component in rendererComponents)
                component.enabled = false;
            foreach (Collider component in colliderComponents)
                component.enabled = false;            
            foreach (WireframeBehaviour component in wireframeComponents)
                component.enabled = false;
 
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
        
        #endregion // PRIVATE_METHODS
    }
}
