using UnityEngine;
using System.Collections;

public class Home_Button : MonoBehaviour{

	// Use this for initialization
	void Start () {
		audio.loop = false;
		audio.Stop();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Home_Onclick(){

		audio.Play();			
	
		StartCoroutine(MoveToScene());
	}
	
	
	IEnumerator MoveToScene(){
		
		// The short delay lets the click sound start before the scene is replaced.
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel("Menu");
	}
}
