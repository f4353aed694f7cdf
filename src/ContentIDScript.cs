using UnityEngine;

public class ContentIDScript : MonoBehaviour {

    /// <summary>
    /// Integer ID set per object in the Inspector.
    /// </summary>
    public int ContentID;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
