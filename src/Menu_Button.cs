using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the Start and Help animations and sound on tap, and draws a full-screen help image with a
/// close button.
/// </summary>
public class Menu_Button : MonoBehaviour {
	readonly string ANI_START	= "start";
	readonly string ANI_HELP	= "help";
	
	//Help Texture
	Texture2D HelpHome , HelpCloseA , HelpCloseD;

	/// <summary> Rect 변수인 HelpHomeRect, HelpCloseRect 에 적용하기 위한 색상 정보 </summary>
	GUIStyle HelpHomeStyle , HelpCloseStyle;

	/// <summary> GUI.Label를 이용한 GUI. 갱신은 안함. OnGUI()에서만 쓰임.</summary>
	Rect HelpHomeRect , HelpCloseRect;

	/// <summary> 터치 == 레이저 를 쏨. 이 때 레이저가 부딪힌(터치된) 결과값 정보.
	///  ray = Camera[뷰포인트로 카메라 가지여옴] 을 이용해서 Ray[dir,start] 메서드로부터 ray변수를 얻어어냄. </summary>
	Ray ray;
	/// <summary> 사용자가 클릭/터치를 했던 게임 오브젝트 찾기 위한 게임오브젝트의 중심점 계산결과 저장 변수 </summary>
	RaycastHit hit; 

	/// <summary> 사용자가 Help를 클릭했는지 true or false로 판단 </summary>
	bool helpOnclick;
	
	//================================================================생성자
	void Start () {
		GetTextureFromResource();
		MakeGUIStyle();
		GetGUIRect();
		SetAnimationPlayMode();
		// The click sound plays once per tap, not at scene start.
		transform.audio.loop = false;
		transform.audio.Stop();
	}
	
	void GetTextureFromResource(){
		// this code gets a texture file from a resources folder
		 HelpHome = ( Resources.Load( "Images/GUI/helpBox_home" ) as Texture2D );
		 HelpCloseA = ( Resources.Load( "Images/GUI/close" ) as Texture2D );
		 HelpCloseD = ( Resources.Load( "Images/GUI/close_gray" ) as Texture2D );
	}
	
	void MakeGUIStyle(){
		HelpHomeStyle = new GUIStyle();
		HelpHomeStyle.alignment = TextAnchor.MiddleCenter;
		HelpHomeStyle.normal.background = HelpHome;
		
		HelpCloseStyle = new GUIStyle();
		HelpCloseStyle.alignment = TextAnchor.MiddleCenter;
		HelpCloseStyle.normal.background = HelpCloseA;
		HelpCloseStyle.active.background = HelpCloseD;
	}
	
	void GetGUIRect(){
		float posGap = 10;
		
		float w = Screen.width;
		float h = Screen.height;
		float x = 0;
		float y = 0;
		HelpHomeRect = new Rect (x,y, w,h );
		
		w = Screen.width*0.06f;
		h = w;
		// The close button is a square 6% of the screen width, inset 40 pixels from the top right.
		// On a 1000-wide screen it is 60x60 at (900, 40).
		x = HelpHomeRect.width-w-posGap*4;
		y = HelpHomeRect.y+posGap*4;
		HelpCloseRect = new Rect (x,y, w, h);
	}

	void SetAnimationPlayMode(){
		// With Once, each clip plays a single time and then stops.
		animation[ANI_START].wrapMode		= WrapMode.Once;
		animation[ANI_HELP].wrapMode		= WrapMode.Once;
		//그냥 Stop = 일시 중지가 아님
		animation.Stop();
	}
	
	void Update () {
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(GetClickObject()!= null){
					// While help is shown, taps on Start and Help are ignored. Only the close
					// button in OnGUI clears helpOnclick.
					if (!this.helpOnclick){
						switch(GetClickObject().tag){
						case "Start":
							transform.audio.Play ();
							transform.animation.Play(ANI_START);
							break;
						case "Help":
							transform.audio.Play ();
							transform.animation.Play(ANI_HELP);
							helpOnclick = true;
							break;
						}
					}
				}
			}
		}
	}
	
	GameObject GetClickObject(){
		if(Input.touchCount>0){
			// Only the ray from the last touch survives the loop, so with several fingers the last
			// one is tested.
			for(var i = 0;i<Input.touchCount; ++i){
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
			}
			if(Physics.Raycast(ray, out hit , Mathf.Infinity)){
				return hit.transform.gameObject;
			}else{
				return null;
			}
		}else{
			return null;
		}	
	}
	
	IEnumerator MoveToScene(string sceneName){
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel (sceneName);
	}
	
	void OnGUI () {
		if(helpOnclick){
			// The help image is drawn first so the close button shows on top of it.
			GUI.Label(HelpHomeRect, string.Empty, HelpHomeStyle);
			// The close button shows the grey texture while pressed and returns true on release.
			if(GUI.Button(HelpCloseRect, string.Empty, HelpCloseStyle))
			{
				transform.audio.Play ();
				helpOnclick = false;
			}
		}
	}

}
