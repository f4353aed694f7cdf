/*
 * Draws the AR screen's Replay, Help and Home buttons and a help overlay using Unity's
 * immediate-mode GUI. Start caches the "Target1"-tagged objects, then loads textures, builds
 * styles from them and lays out rectangles, in that order, so OnGUI depends on all three. Each GUI
 * pass, GetTrackerState scans "Target"-tagged objects for a Vuforia handler reporting a found
 * marker and copies its page ID into ContentID. OnGUI then picks the cached target whose
 * ContentIDScript has that ID and enables Replay only while that target's "enter" animation is not
 * playing. help_onclick switches between the three buttons and the help overlay with its close
 * button.
 */
using UnityEngine;

public class Help_ExitScript : MonoBehaviour {

	private Texture2D  ReplayA;
	private Texture2D  ReplayD;

	private Texture2D  HelpA;
	private Texture2D  HelpD;
	
	private Texture2D  HomeA;
	private Texture2D  HomeD;

	private Texture2D  HelpHome;
	private Texture2D  HelpMain;

	// PageCnt
	private int PageCnt = 1;

	private Texture2D  HelpRightA;
	private Texture2D  HelpRightD;
	private Texture2D  HelpLeftA;
	private Texture2D  HelpLeftD;

	private Texture2D  CloseA;
	private Texture2D  CloseD;

	private GUIStyle ReplayStyle;
	private GUIStyle bReplayStyle;
	private GUIStyle HelpStyle;
	private GUIStyle HomeStyle;

	private GUIStyle HelpHomeStyle;
	private GUIStyle HelpMainStyle;
	private GUIStyle HelpRightStyle;
	private GUIStyle HelpLeftStyle;
	private GUIStyle CloseStyle;

	private Rect ReplayRect;
	private Rect HelpRect;
	private Rect HomeRect;
	
	private Rect HelpHomeRect;
	private Rect HelpMainRect;
	private Rect HelpRightRect;
	private Rect HelpLeftRect;
	private Rect CloseRect;

	// Target Object Array
	private GameObject[] Targets;
	/// <summary>
	/// Keeps the last matched target across frames, since OnGUI only reassigns it when a tracked ID
	/// matches.
	/// </summary>
	private GameObject Target;

	/// <summary>
	/// While true, the Replay, Help and Home buttons are not drawn and the help overlay with its
	/// close button is shown instead.
	/// </summary>
	public bool help_onclick    = false;
	public bool replay_onclick  = false;
	public bool replay_onclick1  = false;
	public bool replay_ing 		= false;
	/// <summary>
	/// Overwritten by GetTrackerState with the tracked marker's pageID.
	/// </summary>
	public int  ContentID;

	private ContentIDScript script_ContentId;

	void Start() {
		Targets = GameObject.FindGameObjectsWithTag("Target1");

		// Textures must load before MakeBtnStyle, because the styles copy the texture references
		// at creation time.
		GetButtonTextureFromResource();
		MakeBtnStyle();
		GetButtonRect();
	}

	public void GetButtonTextureFromResource(){

		// Paths are relative to a Resources folder, and a missing asset gives null, leaving that
		// style without a background.
		ReplayA = Resources.Load ("Images/GUI/ReplayA") as Texture2D;
		ReplayD = Resources.Load ("Images/GUI/ReplayD") as Texture2D;
		
		HelpA = Resources.Load ("Images/GUI/HelpA") as Texture2D;
		HelpD = Resources.Load ("Images/GUI/HelpD") as Texture2D;
		
		HomeA = Resources.Load ("Images/GUI/HomeA") as Texture2D;
		HomeD = Resources.Load ("Images/GUI/HomeD") as Texture2D;
		
		if( Application.systemLanguage == SystemLanguage.Korean ){
			HelpHome = Resources.Load ("Images/GUI/helpBox_home") as Texture2D;
			HelpMain = Resources.Load ("Images/GUI/helpBox_main") as Texture2D;
		}else{
			HelpHome = Resources.Load ("Images/GUI/helpBox_home") as Texture2D;
			HelpMain = Resources.Load ("Images/GUI/helpBox_main") as Texture2D;
		}
		
		HelpRightA  = Resources.Load("Images/GUI/helpRight") as Texture2D;
		HelpRightD  = Resources.Load("Images/GUI/helpRight_gray") as Texture2D;
		
		HelpLeftA   = Resources.Load("Images/GUI/helpLeft") as Texture2D;
		HelpLeftD   = Resources.Load("Images/GUI/helpLeft_gray") as Texture2D;
		
		CloseA = Resources.Load ("Images/GUI/close") as Texture2D;
		CloseD = Resources.Load ("Images/GUI/close_gray") as Texture2D;
	}

	public void MakeBtnStyle(){
		
		// Each button shows its A texture normally and its D texture while pressed.
		ReplayStyle 				 = new GUIStyle();
		
		ReplayStyle.alignment  		 = TextAnchor.MiddleCenter;
		ReplayStyle.normal.background= ReplayA;
		ReplayStyle.active.background= ReplayD;

		bReplayStyle 				 = new GUIStyle();
		
		bReplayStyle.alignment  	 = TextAnchor.MiddleCenter;
		// Has only the pressed-look texture, so it marks Replay as unavailable.
		bReplayStyle.normal.background = ReplayD;


		HelpStyle 					= new GUIStyle();
		HelpStyle.alignment 		= TextAnchor.MiddleCenter;
		HelpStyle.normal.background	= HelpA;
		HelpStyle.active.background	= HelpD;
		
		HomeStyle 					= new GUIStyle();
		
		HomeStyle.alignment 		= TextAnchor.MiddleCenter;
		HomeStyle.normal.background = HomeA;
		HomeStyle.active.background = HomeD;
		
	
		HelpHomeStyle 						= new GUIStyle();
		HelpHomeStyle.alignment 			= TextAnchor.MiddleCenter;
		HelpHomeStyle.normal.background 	= HelpHome;
		
		HelpMainStyle 						= new GUIStyle();
		HelpMainStyle.alignment 			= TextAnchor.MiddleCenter;
		HelpMainStyle.normal.background		= HelpMain;

		// Help_Right,Left
		HelpRightStyle 						= new GUIStyle();
		
		HelpRightStyle.alignment 			= TextAnchor.MiddleCenter;
		HelpRightStyle.normal.background	= HelpRightA;
		HelpRightStyle.active.background	= HelpRightD;
		
		HelpLeftStyle 						= new GUIStyle();
		
		HelpLeftStyle.alignment 			= TextAnchor.MiddleCenter;
		HelpLeftStyle.normal.background		= HelpLeftA;
		HelpLeftStyle.active.background		= HelpLeftD;
		
		// Help_Close Style
		CloseStyle 							= new GUIStyle();
		
		CloseStyle.alignment 				= TextAnchor.MiddleCenter;
		CloseStyle.normal.background		= CloseA;
		CloseStyle.active.background		= CloseD;
	}

	public void GetButtonRect(){
		
		// Normal Rect 10픽셀 기준으로 모든 Rect 정렬.!!!
		float posGap 		  = 10f;
		
		// Both help pages cover the full screen.
		float btnWidth 		  = Screen.width;
		float btnHeight 	  = Screen.height;
		
		float btnPosX 		  = 0f;
		float btnPosY 		  = 0f;
		
		// Help Rect
		HelpHomeRect 		  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
		HelpMainRect 		  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
		
		// Right Rect
		btnWidth 			  = Screen.width*0.06f;
		btnHeight 			  = btnWidth;
		
		// The three top buttons are squares 6% of the screen width, right-aligned with 10 px gaps.
		// With Screen.width 1000 the width is 60, Replay x=780, Help x=850 and Home x=920, all at
		// y=20, which leaves 20 px at the right edge.
		btnPosX  			  = Screen.width-btnWidth*3f-posGap*4f;
		btnPosY				  = posGap*2f;
		
		ReplayRect				  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
		
		// Main Rect
		btnWidth 			  = Screen.width*0.06f;
		btnHeight 			  = btnWidth;
		
		btnPosX  			  = Screen.width-btnWidth*2f-posGap*3f;
		btnPosY				  = posGap*2f;
		
		HelpRect				  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
		
		
		// Home Rect
		btnWidth 			  = Screen.width*0.06f;
		btnHeight 			  = btnWidth;
		
		btnPosX  			  = Screen.width-btnWidth-posGap*2f;
		btnPosY				  = posGap*2f;
		
		HomeRect				  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
		
		// Help_Right
		btnWidth 			  = Screen.width*0.07f;
		// Arrow buttons are twice as tall as wide, centred vertically and 100 px in from either
		// side.
		btnHeight 			  = Screen.width*0.14f;
		
		btnPosX  			  = HelpHomeRect.width-btnWidth-posGap*10f;
		btnPosY				  = (HelpHomeRect.height-btnHeight)*0.5f;
		
		HelpRightRect			  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
		
		// Help_Left
		btnPosX  			  = posGap*10f;
		
		HelpLeftRect			  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
		
		// Close Rect
		btnWidth 			  = Screen.width*0.07f;
		btnHeight 			  = btnWidth;
		
		// Close sits 40 px in from the help rectangle's right and top edges.
		btnPosX  			  = HelpHomeRect.width-btnWidth-posGap*4f;
		btnPosY				  = HelpHomeRect.y+posGap*4f;
		
		CloseRect				  = new Rect(btnPosX,btnPosY,btnWidth,btnHeight);
	}

	void Update() {
	
	}
	
	public void OnGUI(){
		
		/////////////////////////////////// Button Click (Replay, Help, Home) ///////////////////////////////////
		
		if( GetTrackerState() ){
			
			// If several targets share the ID, the last one in the array wins.
			for(int i=0;i<Targets.Length;i++){
				
				script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
				
				if(ContentID == script_ContentId.ContentID){
					Target = Targets[i];
				}
			}
		
		}
		
		// ANIMATION PLAY
		if( GetTrackerState() && !Target.transform.animation.IsPlaying("enter") ){
			// Replay
			if(!help_onclick && GUI.Button(ReplayRect,string.Empty,ReplayStyle)){
				// Both replay flags are raised here, but this class never clears them.
				audio.Play();	
				replay_onclick  = true;
				replay_onclick1 = true;
			}
		}
		// ANIMATION PAUSE
		else{
			// Replay
			if(!help_onclick && GUI.Button(ReplayRect,string.Empty,bReplayStyle)){
			}
		}
		
		// Help
		if(!help_onclick && GUI.Button(HelpRect,string.Empty,HelpStyle)){
			// The three buttons disappear and the overlay appears from the next GUI pass.
			help_onclick = true;
			audio.Play();	
		}
		
		// Home
		if(!help_onclick && GUI.Button(HomeRect,string.Empty,HomeStyle)){
			audio.Play();	
			Application.LoadLevel("Menu");
		}		
		
		if(help_onclick){
		
			// Page 1 is the only page that draws a label, and PageCnt starts at 1.
			if(PageCnt == 1){
				GUI.Label(HelpHomeRect,string.Empty,HelpHomeStyle);
			}
			
		
			// Drawn after the label so it appears on top, because IMGUI draws in call order.
			if(GUI.Button(CloseRect,string.Empty,CloseStyle)){
				audio.Play();	
				help_onclick = false;
			}
		}		
	}

	public bool GetTrackerState(){
		
		// Searches the scene on every call, and OnGUI calls this twice per GUI pass.
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Target");
		
		foreach(GameObject curTarget in targets){
			
			Vuforia.DefaultTrackableEventHandler VuforiaEvent = curTarget.GetComponentInChildren<Vuforia.DefaultTrackableEventHandler>();
			
			// The first found marker wins, its pageID becomes ContentID, and false means none was
			// found, leaving ContentID unchanged.
			if( VuforiaEvent.markerfindFlag ){
				ContentID = VuforiaEvent.pageID;
				return true;
			}
		}
		return false;
	}
}
