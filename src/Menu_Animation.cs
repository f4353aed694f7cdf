/*
 * Keeps the looping "ani01" clip playing on this object's Animation and, when a mouse release or a
 * new first touch hits a collider tagged "Start", loads the "Loading" scene after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class Menu_Animation : MonoBehaviour {

	//---------------
	string LockState;
	
	int aniIndex;
	
	//-------------------------------------
	enum AniIndexPart{
		ANI_INDEX_WAIT	= 0,
	};
	
	//-------------------------------------
	readonly string ANI_WAIT	 = "ani01";
	
	//-------------------------------------
	void Start () {
		SetAnimationPlayMode();
		aniIndex			= (int)AniIndexPart.ANI_INDEX_WAIT;
	}
	
	//-------------------------------------
	void SetAnimationPlayMode(){
		
		animation[ANI_WAIT].wrapMode	= WrapMode.Loop;
	}
	
	//-------------------------------------
	void Update () {
		if( Input.GetMouseButtonUp(0) || (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began)){
			// GetClickObject aims a main-camera ray at the mouse on a button release, else at the
			// first touch, and returns the object of the first collider hit or null.
			if(GetClickObject()!= null && GetClickObject().tag == "Start"){
				StartCoroutine(MoveToScene());
			}
		}
			
		switch(aniIndex){
			case (int)AniIndexPart.ANI_INDEX_WAIT	:
						
						if(!transform.animation.IsPlaying(ANI_WAIT))
							transform.animation.Play(ANI_WAIT);
						
			break;
		}
	}
	
	GameObject GetClickObject(){
		Ray ray;
		if(Input.GetMouseButtonUp(0)){
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		}else{
			ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		}
		
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,Mathf.Infinity)){
			return hit.transform.gameObject;
		}else{
			return null;
		}	
	}
	
	/// <summary>
	/// Each qualifying click starts its own coroutine, and each one calls LoadLevel 0.2 seconds
	/// later.
	/// </summary>
	IEnumerator MoveToScene(){
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel("Loading");
	}

}
