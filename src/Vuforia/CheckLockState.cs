/*
 * Each frame, reads the found flags of the handlers under the objects tagged FrameMarker00 and
 * FrameMarker01 and stores a lock state in PlayerPrefs. Both tagged objects must exist when Start
 * runs, because Start calls methods on the lookup results.
 */
using UnityEngine;

namespace Vuforia
{
public class CheckLockState : MonoBehaviour {

    GameObject obj_FrameMarker00;
    GameObject obj_FrameMarker01;
    Alredex_Marker_DefaultTrackableEventHandler markerScript00;
    Alredex_Marker_DefaultTrackableEventHandler markerScript01;

    /// <summary>
    /// True while either marker is found; it drops to false on the first frame that neither is
    /// found.
    /// </summary>
    public bool isUnlock = false;
    // Use this for initialization
    void Start () {

        obj_FrameMarker00 = GameObject.FindGameObjectWithTag("FrameMarker00");
        obj_FrameMarker01 = GameObject.FindGameObjectWithTag("FrameMarker01");
        markerScript00 = obj_FrameMarker00.GetComponentInChildren<Alredex_Marker_DefaultTrackableEventHandler>();
        markerScript01 = obj_FrameMarker01.GetComponentInChildren<Alredex_Marker_DefaultTrackableEventHandler>();
    }
	
	// Update is called once per frame
	void Update () {
        // Marker 00 wins when both markers are found: "Test" is written and "Unlock" is skipped
        // that frame.
        if (markerScript00.markerfindFlag)
        {
            PlayerPrefs.SetString("LockState", "Test");

            isUnlock = true;

        }
        else if (markerScript01.markerfindFlag)
        {
            PlayerPrefs.SetString("LockState", "Unlock");
            isUnlock = true;
        }
        else
            isUnlock = false;
    }
}
}
