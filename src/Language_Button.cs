using UnityEngine;

public class Language_Button : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Keeps the click sound from playing when the scene starts, so it plays only from
		// Language_Onclick.
		audio.Stop ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void Language_Onclick()
	{
		// Plays the click once per press.
		audio.loop = false;
		audio.Play();
	}
}
