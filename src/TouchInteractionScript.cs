/*
 * Rotates the attached object with a one-finger drag and scales it with a two-finger pinch, and
 * sets TouchRejectScript.mTouchInterection to true on touch down or up and false while a finger
 * moves. Start caches the starting rotation and scale, which SetDefaultRotate and SetDefaultScale
 * restore, and builds two GUI boxes whose second texture depends on the system language. OnGUI
 * draws both boxes only while gameObj's animation is playing "event_wait" and bViewBox is false.
 */
using UnityEngine;

public class TouchInteractionScript : MonoBehaviour {
	Quaternion mDefaultRotation;
	Vector3 mDefaultScale;
	Quaternion mBackRotation;
	private float fAlpha;
	/// <summary>
	/// Finger distance seen on the previous pinch frame, so each Moved frame compares against the
	/// last frame rather than the pinch start.
	/// </summary>
	private float mInitTouchDist = 0.0f;
	/// <summary>
	/// Bounds are checked on the x scale only and before stepping, so scale can pass a bound by
	/// less than one deltaScale step.
	/// </summary>
	private float maxScale = 1.5f;
	private float minScale = 0.5f;
	private float deltaScale = 0.05f;
	private bool mStopFlag;
	public bool aaaTest;
	
	public GameObject gameObj;
	
	public int targetNum;
	
	private int mRotationValue;
	
	Texture2D Menu;
	Rect MenuRect;
	GUIStyle MenuStyle;
	
	Texture2D MenuView;
	Rect MenuViewRect;
	GUIStyle MenuViewStyle;
	
	public bool bViewBox = false;
	

	void Start () {
		
		targetNum = PlayerPrefs.GetInt("TargetNum");
		
		mDefaultRotation = transform.rotation;
		
		mDefaultScale = this.transform.localScale;

		Menu = Resources.Load("Images/GUI/Touchbox") as Texture2D;
		MenuStyle = new GUIStyle();
		MenuStyle.alignment = TextAnchor.MiddleCenter;
		MenuStyle.normal.background = Menu;
		
		if(Application.systemLanguage == SystemLanguage.Korean){
			MenuView = Resources.Load("Images/GUI/A_corea/ko_Touchbox1") as Texture2D;
		}
		else{
			MenuView = Resources.Load("Images/GUI/Touchbox1") as Texture2D;
		}
		
		
		MenuViewStyle = new GUIStyle();
		MenuViewStyle.alignment = TextAnchor.MiddleCenter;
		MenuViewStyle.normal.background = MenuView;
		
		float width;float height;
		float startX,startY;
		
		
		// Top box is 20% of screen width, half as tall and centred horizontally: on a 1000 px
		// screen it is 200x100 at x=400.
		width = Screen.width*0.2f;
		height = width*0.5f;
		startX = (Screen.width-width)*0.5f;
		startY = 0;
		MenuRect = new Rect(startX,startY,width,height);
		
		
		
		
		// Second box sits at (10,10) and is 35% as tall as it is wide: 200x70 on a 1000 px screen.
		width = Screen.width*0.2f;
		height = width*0.35f;
		startX = 10;
		startY = 10;
		MenuViewRect = new Rect(startX,startY,width,height);
		
		
	}

	void Update () {
		
		GameObject gui_obj = GameObject.FindGameObjectWithTag("GUI_base");
		EventbuttonScript ebs = gui_obj.GetComponent<EventbuttonScript>();
		
		if( Input.touchCount == 1 ){
			if ( Input.GetTouch(0).phase == TouchPhase.Began ){
				// 마우스 다운 처리
				TouchRejectScript.mTouchInterection = true;
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Moved ){
				
				if( mRotationValue != 0 ){
					SetDefaultRotate();
				}
					

				// Horizontal drag spins around world Y and vertical drag tilts around the object's
				// own X, at 0.8 degrees per pixel of movement.
				transform.Rotate(new Vector3(0f,-Input.GetTouch(0).deltaPosition.x,0f)*0.8f,Space.World);
				transform.Rotate(new Vector3(Input.GetTouch(0).deltaPosition.y,0f,0f)*0.8f,Space.Self);
				
				// 마우스 드래그 처리
				TouchRejectScript.mTouchInterection = false;
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Ended ){
				// 마우스 업 처리
				TouchRejectScript.mTouchInterection = true;
			}
		}
		else if( Input.touchCount > 1 ){
			// A new finger resets the baseline distance so the first Moved frame compares against
			// it.
			if ( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began ){
				// 마우스 다운 처리
				TouchRejectScript.mTouchInterection = true;
				mInitTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved ){
				float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				// Any growth since the last frame steps scale up, and equal or smaller distance
				// steps it down: 300 to 310 px grows by 0.05.
				if( distance > mInitTouchDist ) {
					// 터치로 확대
					if (transform.localScale.x < maxScale) {
						transform.localScale += new Vector3(deltaScale, deltaScale, deltaScale);
					}
				} else {
					// 터치로 축소
					if (transform.localScale.x > minScale) {
						transform.localScale -= new Vector3(deltaScale, deltaScale, deltaScale);
					}
				}
				// 마우스 드래그 처리	
				TouchRejectScript.mTouchInterection = false;
				mInitTouchDist = distance;
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended ){
				// 마우스 업 처리
				TouchRejectScript.mTouchInterection = true;
				// Cleared on release so the next pinch starts from a fresh baseline.
				mInitTouchDist = 0;
			} 
			
			
		}
	}
	
	void OnGUI(){
		if(gameObj.transform.animation.IsPlaying("event_wait") &&  !bViewBox){
			GUI.Label(MenuRect, string.Empty, MenuStyle);
			GUI.Label(MenuViewRect, string.Empty, MenuViewStyle);
		}
		
	}

	public void SetDefaultScale(){
		this.transform.localScale = mDefaultScale;
	}
	
	public void SetDefaultRotate(){
		transform.rotation = mDefaultRotation;
	}
}
