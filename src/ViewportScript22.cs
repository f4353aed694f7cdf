using UnityEngine;

public class ViewportScript22 : MonoBehaviour {
	
	GameObject obj;
	EventbuttonScript script;
	
	// Use this for initialization
	void Start () {
		// Needs an object tagged GUI_base with EventbuttonScript, looked up once at start.
		obj = GameObject.FindGameObjectWithTag("GUI_base");
		script = obj.GetComponent<EventbuttonScript>();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
