using UnityEngine;

/// <summary>
/// Answers, for the content scripts, which card the tracker sees now. It reads the
/// DefaultTrackableEventHandler of each object tagged Target, as Help_ExitScript.GetTrackerState does.
/// </summary>
public class CheckMarkerScript : MonoBehaviour {

	/// <summary>
	/// One flag per ContentID 1..15, set by the content scripts once their entry has started.
	/// </summary>
	public bool[] bStart = new bool[15];

	/// <summary>
	/// The ContentID shown last, kept by the content scripts.
	/// </summary>
	public int preScriptNum;

	/// <summary>
	/// True while some card is tracked.
	/// </summary>
	public bool markerfindFlag {
		get {
			foreach (Vuforia.DefaultTrackableEventHandler handler in GetHandlers())
				if (handler.markerfindFlag) return true;
			return false;
		}
	}

	/// <summary>
	/// True while the card whose pageID is id is tracked.
	/// </summary>
	public bool GetFoundContentID(int id) {
		foreach (Vuforia.DefaultTrackableEventHandler handler in GetHandlers())
			if (handler.markerfindFlag && handler.pageID == id) return true;
		return false;
	}

	Vuforia.DefaultTrackableEventHandler[] GetHandlers() {
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Target");
		Vuforia.DefaultTrackableEventHandler[] handlers = new Vuforia.DefaultTrackableEventHandler[targets.Length];
		for (int i = 0; i < targets.Length; i++)
			handlers[i] = targets[i].GetComponentInChildren<Vuforia.DefaultTrackableEventHandler>();
		return handlers;
	}
}
