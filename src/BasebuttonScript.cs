/*
 * Draws the on-screen AR menu for a tracked marker, plus a photo capture and preview screen, using
 * Unity's immediate-mode GUI. Start loads textures, builds GUIStyles and the fixed photo-screen
 * rectangles, and picks the main camera. Update recomputes the sliding menu rectangles every frame
 * from cnt and menu_open. OnGUI asks IsTracking which marker page is visible, which writes
 * scriptNum, then draws either the menu through makeButtons or the photo preview. The camera
 * button starts CapturePhoto, whose PNG bytes the save and share buttons write to disk and hand to
 * Android through MediaScanner and PhotoShare.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using Vuforia;


public class BasebuttonScript : MonoBehaviour {

	/// <summary>
	/// Set true by the Roar and Eat buttons and cleared whenever flags are reset; together with
	/// eat_1 and roar it records the last action chosen from the menu.
	/// </summary>
	public bool onclick;
	public bool onclick_02;
	public bool walk;
	public bool eat_1;
	public bool roar;
	
	/// <summary>
	/// Guards the automatic walk = true so it happens once per tracking session; makeButtons clears
	/// it when a marker is first seen.
	/// </summary>
	public bool walk_onClick;
	/// <summary>
	/// True while a marker is being tracked and its flags have already been reset; cleared when
	/// tracking is lost so the next detection resets them again.
	/// </summary>
	public bool bContent;
	
	/// <summary>
	/// Page ID of the currently tracked marker, overwritten by IsTracking and GetTrackerState;
	/// picks which buttons appear and the menubar width.
	/// </summary>
	public int scriptNum;
	/// <summary>
	/// Page ID for which the action flags were last reset, so re-detecting the same marker keeps
	/// walk while a different one clears it.
	/// </summary>
	int preNum;
	
	/// <summary>
	/// Whether the button menu is slid in (true) or slid out; toggled by the hidden-menu button and
	/// forced back to true when tracking is lost.
	/// </summary>
	bool menu_open = true;
	bool menu_start = true;
	
	/// <summary>
	/// Slide progress from 0 to FRAME_RATE, advanced by one each Update, so a slide lasts
	/// FRAME_RATE (10) frames rather than a fixed time.
	/// </summary>
	public float cnt = 0;
	float FRAME_RATE = 10;
	
	
	GameObject ScanObj;
	Texture2D MenuA;
	Texture2D MenuD;
	Texture2D Menubar;

	Texture2D EatA;
	Texture2D EatD;
	Texture2D RoarA;
	Texture2D RoarD;
	Texture2D EventA;
	Texture2D EventD;
	
	Texture2D OceanMapA;
	Texture2D OceanMapD;
	
	
	Rect MenuRect;
	Rect MenubarRect;
	Rect WalkRect;
	Rect EatRect;
	Rect RoarRect;
	Rect EventRect;
	
	
	GUIStyle MenuStyle;
	GUIStyle MenubarStyle;
	GUIStyle EatStyle;
	GUIStyle RoarStyle;
	GUIStyle EventStyle;
	GUIStyle OceanMapStyle;
	
	//CameraButton
	Texture2D CameraA;
	Texture2D CameraD;
	Rect CameraRect;
	GUIStyle CameraStyle;
	
	
	GameObject[] objs;
	
	//Photo
	GameObject[] Targets;
	GameObject Target;
	ContentIDScript script_ContentId;
	
	private static string PHOTO_PATH;
	private static string PHOTO_FILE_PATH;
	
	Texture2D PhotoBox;
	Texture2D PhotoSaveA;
	Texture2D PhotoSaveD;
	Texture2D PhotoShareA;
	Texture2D PhotoShareD;
	Texture2D PhotoCapture;
	Texture2D PhotoSaved;
	
	Texture2D PhotoBack;
	
	Texture2D CloseA;
	Texture2D CloseD;
	
	GUIStyle PhotoBoxStyle;
	GUIStyle PhotoSaveStyle;
	GUIStyle PhotoShareStyle;
	GUIStyle PhotoCaptureStyle;
	GUIStyle PhotoSavedStyle;
	GUIStyle PhotoBackStyle;
	GUIStyle CloseStyle;
	/// <summary>
	/// Built in MakeGUIStyle with the gray close texture in both states.
	/// </summary>
	GUIStyle CloseAni;//탭 대신할 애니메이션 ex) 클릭이벤트에서 잠시 변해주기(close_gray) 
	
	
	Rect PhotoBoxRect;
	Rect PhotoSaveRect;
	Rect PhotoShareRect;
	Rect PhotoCaptureRect;
	Rect PhotoSavedRect;
	
	Rect PhotoBackRect;
	
	Rect CloseRect;
	
	
	GameObject obj_Help; //Help 용
	Help_ExitScript script_Help;
	bool close_Onclick;
	
	/// <summary>
	/// Set with photo_Show when a photo is taken; photo_Show keeps the preview on screen and hides
	/// the menu buttons until the close button is pressed.
	/// </summary>
	public bool photo_Onclick;
	bool photosave_Onclick;
	public bool photo_Show;
	
	Camera[] cameras;
	Camera photoCam;
	
	string photoName;
	byte[] photoByte;
	/// <summary>
	/// 1 from the camera click until CapturePhoto finishes, while the "capturing" label is drawn; 0
	/// otherwise.
	/// </summary>
	int photoState;
	Texture2D photoTex;
	RenderTexture renderTex;
	
	AudioClip clickSound;
	AudioClip shutterSound;
	
	
	bool photoSaved;
	/// <summary>
	/// Seconds the "saved" label has been shown, reset to 0 whenever photosave_Onclick is false.
	/// </summary>
	float saveCnt;
	
	
	// Use this for initialization
	void Start () {
		
		// Both loads must run before their style builders, because the styles copy the texture
		// references as they are at that moment.
		Targets = GameObject.FindGameObjectsWithTag("Target1");
		GetButtonTextureFromResource();
		MakeBtnStyle();

		ScanObj = GameObject.FindGameObjectWithTag("Scan");
		// The scan animation loops until makeButtons stops it when a marker is found.
		ScanObj.transform.animation["ani01"].wrapMode = WrapMode.Loop; //스캔이미지 무한반복
		
		
		//Photo
		PHOTO_PATH   = "/mnt/sdcard/DCIM/ARCard/";
		PHOTO_FILE_PATH = "file:///sdcard/DCIM/ARCard/";
		
		// Cached for GetTrackerState; IsTracking searches the same tag again each call instead of
		// using this array.
		objs = GameObject.FindGameObjectsWithTag("Target");
		
		obj_Help = GameObject.FindGameObjectWithTag("GUI_event");
		script_Help = obj_Help.GetComponent<Help_ExitScript>();
		
		
		cameras = Camera.allCameras;
		
		// If several cameras carry the MainCamera tag, the last one in the list becomes photoCam.
		for(int i = 0; i < cameras.Length; i++){
			if(cameras[i].tag == "MainCamera"){
				photoCam = cameras[i];
			}
		}
		
		// Creates the photo folder up front so File.WriteAllBytes in the save and share handlers
		// has a directory to write into.
		DirectoryInfo dirfile = new DirectoryInfo(PHOTO_PATH);
		if(dirfile.Exists == false)	dirfile.Create();

		GetTextureFromResource();
		MakeGUIStyle();
		GetGUIRect();
		
		
		clickSound = Resources.Load("Sound/click") as AudioClip;
		shutterSound = Resources.Load("Sound/shutter") as AudioClip;
		
		// audio is this object's AudioSource; each button sets its clip before playing, or replays
		// the clip already set.
		audio.loop = false;
		audio.Stop();
		
	}
	
	public void GetButtonTextureFromResource(){
		
		MenuA = Resources.Load("Images/GUI/hidden_btn") as Texture2D;
		MenuD = Resources.Load("Images/GUI/show_btn") as Texture2D;
		Menubar = Resources.Load("Images/GUI/Bt_bg") as Texture2D;
		
		EatA = Resources.Load("Images/GUI/EatA") as Texture2D;
		EatD = Resources.Load("Images/GUI/EatD") as Texture2D;
		RoarA = Resources.Load("Images/GUI/RoarA") as Texture2D;
		RoarD = Resources.Load("Images/GUI/RoarD") as Texture2D;
		EventA = Resources.Load("Images/GUI/EventA") as Texture2D;
		EventD = Resources.Load("Images/GUI/EventD") as Texture2D;
		
		//카메라
		CameraA = Resources.Load("Images/GUI/CameraA") as Texture2D;
		CameraD = Resources.Load("Images/GUI/CameraD") as Texture2D;
		
		OceanMapA = Resources.Load("Images/GUI/OceanMapA") as Texture2D;
		OceanMapD = Resources.Load("Images/GUI/OceanMapD") as Texture2D;
	

	}
	
	/// <summary>
	/// Styles with an active background show the D texture while pressed; MenuStyle's background is
	/// swapped between MenuA and MenuD by makeButtons.
	/// </summary>
	public void MakeBtnStyle(){

		MenuStyle = new GUIStyle();
		MenuStyle.alignment = TextAnchor.MiddleCenter;
		MenuStyle.normal.background = MenuD;
		
		
		MenubarStyle = new GUIStyle();
		MenubarStyle.alignment = TextAnchor.MiddleCenter;
		MenubarStyle.normal.background = Menubar;
		
		
		EatStyle = new GUIStyle();
		EatStyle.alignment = TextAnchor.MiddleCenter;
		EatStyle.normal.background = EatA;
		EatStyle.active.background = EatD;
		
		RoarStyle = new GUIStyle();
		RoarStyle.alignment = TextAnchor.MiddleCenter;
		RoarStyle.normal.background = RoarA;
		RoarStyle.active.background = RoarD;
		
		
		OceanMapStyle = new GUIStyle();
		OceanMapStyle.alignment = TextAnchor.MiddleCenter;
		OceanMapStyle.normal.background = OceanMapA;
		OceanMapStyle.active.background = OceanMapD;
		
		
		
		EventStyle = new GUIStyle();
		EventStyle.alignment = TextAnchor.MiddleCenter;
		EventStyle.normal.background = EventA;
		EventStyle.active.background = EventD;
		
		CameraStyle = new GUIStyle();
		CameraStyle.alignment = TextAnchor.MiddleCenter;
		CameraStyle.normal.background = CameraA;
		CameraStyle.active.background = CameraD;
		
	}
	
	
	// Photo
	void GetTextureFromResource(){

		PhotoSaveA = Resources.Load("Images/GUI/captureSaveA") as Texture2D;
		PhotoSaveD = Resources.Load("Images/GUI/captureSaveD") as Texture2D;
		PhotoShareA = Resources.Load("Images/GUI/captureShareA") as Texture2D;
		PhotoShareD = Resources.Load("Images/GUI/captureShareD") as Texture2D;
		PhotoCapture = Resources.Load("Images/GUI/capture_ing") as Texture2D;

		PhotoSaved = Resources.Load("Images/GUI/captureSave_ok") as Texture2D;
		PhotoBack = Resources.Load("Images/GUI/captureBack") as Texture2D;
		
		CloseA = Resources.Load("Images/GUI/close") as Texture2D;
		CloseD = Resources.Load("Images/GUI/close_gray") as Texture2D;
	}
	
	void MakeGUIStyle(){

		PhotoBoxStyle = new GUIStyle();
		PhotoBoxStyle.alignment = TextAnchor.MiddleCenter;
		
		PhotoSaveStyle = new GUIStyle();
		PhotoSaveStyle.alignment = TextAnchor.MiddleCenter;
		PhotoSaveStyle.normal.background = PhotoSaveA;
		PhotoSaveStyle.active.background = PhotoSaveD;

		PhotoShareStyle = new GUIStyle();
		PhotoShareStyle.alignment = TextAnchor.MiddleCenter;
		PhotoShareStyle.normal.background = PhotoShareA;
		PhotoShareStyle.active.background = PhotoShareD;
		
		PhotoCaptureStyle = new GUIStyle();
		PhotoCaptureStyle.alignment = TextAnchor.MiddleCenter;
		PhotoCaptureStyle.normal.background = PhotoCapture;
		
		PhotoSavedStyle = new GUIStyle();
		PhotoSavedStyle.alignment = TextAnchor.MiddleCenter;
		PhotoSavedStyle.normal.background = PhotoSaved;
		
		PhotoBackStyle = new GUIStyle();
		PhotoBackStyle.alignment = TextAnchor.MiddleCenter;
		PhotoBackStyle.normal.background = PhotoBack;
		
		CloseStyle = new GUIStyle();
		CloseStyle.alignment = TextAnchor.MiddleCenter;
		CloseStyle.normal.background = CloseA;
		CloseStyle.active.background = CloseD;
		
		CloseAni = new GUIStyle();
		CloseAni.alignment = TextAnchor.MiddleCenter;
		CloseAni.normal.background = CloseD;
		CloseAni.active.background = CloseD;
		
		
	}
	
	/// <summary>
	/// Sizes are fractions of the screen, taken once at Start. For a 1000x600 screen: the margin
	/// block is 100x60, PhotoBoxRect sits at (175, 120) with size 650x390, Save at (330, 450),
	/// Share at (600, 450), and Close at (810, 95) with 60-pixel sides.
	/// </summary>
	void GetGUIRect(){
		
		float guiWidth = Screen.width * 0.8f;
		float guiHeight = Screen.height * 0.8f;
		
		float boxWidth = Screen.width * 0.65f;
		float boxHeight = Screen.height * 0.65f;
		
		float buttonWidth = Screen.width * 0.06f;
		float buttonHeight = buttonWidth;
				
		
		float textWidth = Screen.width * 0.2f;
		float textHeight = Screen.width * 0.05f;
		
		
		// Half the 20% of width or height left around the 80% panel, so the panel is centred.
		float blockWidth = (Screen.width - Screen.width * 0.8f) / 2;
		float blockHeight = (Screen.height - Screen.height * 0.8f) / 2;
		
		
		// Centres the photo box horizontally inside the panel, and places it two thirds of the
		// leftover height down.
		PhotoBoxRect = new Rect(blockWidth + (guiWidth - boxWidth) / 2, blockHeight + (guiHeight - boxHeight) / 3 * 2, boxWidth, boxHeight);
		
		PhotoSaveRect = new Rect(blockWidth * 3.3f, blockHeight * 7.5f, buttonWidth, buttonHeight);
		PhotoShareRect = new Rect(blockWidth * 6, blockHeight * 7.5f, buttonWidth, buttonHeight);
		
		// Height is 0.253 times the width, so the label keeps a fixed aspect ratio.
		PhotoCaptureRect = new Rect(Screen.width / 3, Screen.height / 2, Screen.width * 2 / 6, Screen.width * 2 / 6 * 0.253f);
		PhotoSavedRect = new Rect((Screen.width - textWidth)/2, Screen.height / 5  * 3, textWidth, textHeight);
		
		PhotoBackRect = new Rect(blockWidth, blockHeight, guiWidth, guiHeight);
		
		CloseRect = new Rect(
						blockWidth + guiWidth - (buttonWidth + 30), 
						blockHeight + 35, 
						buttonWidth, 
						buttonHeight);
		
		
	}	
	
	// Update is called once per frame
	void Update () {
		
			GetButtonRect();			
	}
	
	
	/// <summary>
	/// Both branches lay out the same rectangles from the right edge and move them by a fraction
	/// cnt / FRAME_RATE of the menubar width. Opening slides them in from off-screen and closing
	/// slides them out, leaving only MenuRect visible at the right edge.
	/// </summary>
	void GetButtonRect(){
		
		if(menu_open){
			// Clamps cnt at FRAME_RATE, so once the slide is complete the rectangles stay still.
			if(cnt < FRAME_RATE){
				cnt ++;
			}else{
				cnt = FRAME_RATE;
			}

			float margin = 10;
			float menuWidth = Screen.width/3f;
			float tempWidth;
			float tempHeight;
			// Width-to-height ratio of the toggle texture, used to size MenuRect without
			// distorting it.
			float t = (float)MenuA.width / (float)MenuA.height ;
			
			// Pages 31 to 50 get a menubar sized for three buttons, all others for four. At width
			// 1000 that gives 0.27 * 1000 + 40 = 310 versus 360 + 50 = 410 pixels.
			if((scriptNum == 31 || scriptNum == 32 || scriptNum == 33 || scriptNum == 34 || scriptNum == 35 || scriptNum == 36 || scriptNum == 37 || scriptNum == 38 || scriptNum == 39 || scriptNum == 40 || scriptNum == 41 || scriptNum == 42 || scriptNum == 43 || scriptNum == 44 || scriptNum == 45|| scriptNum == 46|| scriptNum == 47|| scriptNum == 48|| scriptNum == 49|| scriptNum == 50)){
				tempWidth = Screen.width * 0.09f * 3 + margin * 4 ;
			}else{
				tempWidth = Screen.width * 0.09f * 4 + margin * 5 ;
			}
				
			
			// Bar height is 27% of a third of the screen width: 90 pixels at width 1000.
			tempHeight = menuWidth * 0.27f;
			// At cnt 0 the bar starts at the right screen edge (off-screen); at cnt 10 it ends
			// tempWidth pixels in, e.g. x = 590 at width 1000.
			float px = Screen.width - (tempWidth * cnt / FRAME_RATE) ;
			float py = Screen.height - tempHeight - margin ; 
			
			MenubarRect = new Rect(px, py, tempWidth, tempHeight);
			tempWidth = MenubarRect.height * t ;
			// The toggle button is kept just left of the bar and moves with it.
			px = Screen.width - tempWidth - (MenubarRect.width * cnt / FRAME_RATE);
			MenuRect = new Rect(px, py, tempWidth , tempHeight); 
			
			
			tempWidth = Screen.width * 0.09f;
			tempHeight = tempWidth;
			// Buttons are 9% of the width and spaced one button plus margin apart, from the right.
			// The extra MenubarRect.width minus its scaled share is the offset still to slide: at
			// cnt 10 it is 0, so Camera sits at 1000 - 90 - 10 = 900.
			px = Screen.width - tempWidth - margin + MenubarRect.width - ( MenubarRect.width * cnt / FRAME_RATE) ;
			py = Screen.height - tempHeight - margin;
			CameraRect = new Rect(px, py, tempWidth, tempHeight);
			
			px = Screen.width - (tempWidth * 2 + margin * 2) + MenubarRect.width - ( MenubarRect.width * cnt / FRAME_RATE) ;
			EventRect = new Rect(px, py, tempWidth, tempHeight);
			
			px = Screen.width - (tempWidth * 3 + margin * 3) + MenubarRect.width - ( MenubarRect.width * cnt / FRAME_RATE) ;
			RoarRect = new Rect(px, py, tempWidth, tempHeight);
			
			px = Screen.width - (tempWidth * 4 + margin * 4) + MenubarRect.width - ( MenubarRect.width * cnt / FRAME_RATE) ;
			EatRect = new Rect(px, py, tempWidth, tempHeight);
			
			px = Screen.width - (tempWidth * 5 + margin * 5) + MenubarRect.width - ( MenubarRect.width * cnt / FRAME_RATE ) ;
			WalkRect = new Rect(px, py, tempWidth, tempHeight);
			
		

		}else{
			
			if(cnt < FRAME_RATE){
				cnt ++;
			}else{
				cnt = FRAME_RATE;
			}
			
			float margin = 10;
			float t = (float)MenuA.width / (float)MenuA.height ;
			

					// The closing layout always uses the four-button width, whatever scriptNum is.
					float tempWidth = Screen.width * 0.09f * 4 + margin * 5 ;
					float tempHeight = Screen.width * 0.09f;
					// Runs opposite to the open branch: at cnt 0 the bar is fully in view, and at
					// cnt 10 x reaches Screen.width, so the bar and buttons are off-screen.
					float px = Screen.width - tempWidth + (tempWidth * cnt / FRAME_RATE) ;
					float py = Screen.height - tempHeight - margin ; 
					
					//right menu 부분 
					MenubarRect = new Rect(px, py, tempWidth, tempHeight);
					//left menu 부분 
					tempHeight = Screen.width * 0.09f;
					tempWidth = tempHeight * MenuA.width / MenuA.height  ; 
					// The toggle ends MenubarRect.width to the right of its open position, staying
					// at the right edge while the bar is hidden.
					px = Screen.width - MenubarRect.width - tempWidth  + (MenubarRect.width * cnt / FRAME_RATE);
					py = Screen.height - tempHeight - margin  ; 
					//hidden portion 부분 
					MenuRect = new Rect(px, py, tempWidth, tempHeight); 
					
					//right menu1 부분 
					tempWidth = Screen.width * 0.09f;
					tempHeight = tempWidth;
					px = Screen.width - tempWidth - margin  + (MenubarRect.width * cnt / FRAME_RATE) ;
					py = Screen.height - tempHeight - margin;
					CameraRect = new Rect(px, py, tempWidth, tempHeight);
					
					
					px = Screen.width - (tempWidth * 2 + margin * 2)  + (MenubarRect.width * cnt / FRAME_RATE) ;
					EventRect = new Rect(px, py, tempWidth, tempHeight);
					
					px = Screen.width - (tempWidth * 3 + margin * 3)  + (MenubarRect.width * cnt / FRAME_RATE) ;
					RoarRect = new Rect(px, py, tempWidth, tempHeight);
					
					px = Screen.width - (tempWidth * 4 + margin * 4)  + (MenubarRect.width * cnt / FRAME_RATE) ;
					EatRect = new Rect(px, py, tempWidth, tempHeight);
					
					px = Screen.width - (tempWidth * 5 + margin * 5)   + (MenubarRect.width * cnt / FRAME_RATE) ;
					WalkRect = new Rect(px, py, tempWidth, tempHeight);
				
			
			}			
		}
	
	
	/// <summary>
	/// Runs on every GUI event. While the help screen's help_onclick is set, nothing here is drawn.
	/// </summary>
	public void OnGUI() { 
		
		// IsTracking also refreshes scriptNum; Target becomes the Target1 object whose
		// ContentIDScript matches that page.
		if(IsTracking()){
			for(int i = 0; i < Targets.Length; i++){
				script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
				if(scriptNum == script_ContentId.ContentID){
					Target = Targets[i];
				}
			}		

		}
		
		
		
		// Looked up afresh on each call; these locals shadow the fields cached in Start.
		GameObject obj_Help = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript script_Help = obj_Help.GetComponent<Help_ExitScript>();
		
		// The menu and the photo preview are never drawn together; the preview hides the buttons.
		if(!script_Help.help_onclick && !photo_Show)
			makeButtons();	
		
		if(!script_Help.help_onclick){
			if(photo_Show){
				
				GUI.Label (PhotoBackRect, string.Empty, PhotoBackStyle);
				GUI.Label (PhotoBoxRect, string.Empty, PhotoBoxStyle);
				
				
				//X
				if (GUI.Button (CloseRect, string.Empty, CloseStyle)){
					audio.clip = clickSound;
					audio.Play();
					// Frees the capture's render texture and preview texture. A new pair is made
					// by the next capture.
					Destroy(renderTex);
					Destroy(photoTex);

					photo_Onclick = false;
				
					photo_Show = false;
					// Closing the preview returns the flags to walking, with eat and roar cleared.
					walk = true;
					walk_onClick = true;
					eat_1 = false;
					roar = false;
					
				}	
				
				
				
				
				//STORE
				if (GUI.Button (PhotoSaveRect, string.Empty, PhotoSaveStyle)){
			    	audio.clip = clickSound;
					audio.Play();
					
					// photoName begins with "/" and is a timestamp to the second, so two saves
					// within one second write the same file.
					File.WriteAllBytes(PHOTO_PATH + photoName + ".png", photoByte);
					// Broadcasts the new file to Android's media scanner so it shows up in the
					// gallery.
					StartCoroutine(MediaScanner());
					photosave_Onclick = true;
				}
				
				//SHARE
				if (GUI.Button (PhotoShareRect, string.Empty, PhotoShareStyle)){
			    	audio.clip = clickSound;
					audio.Play();
					
					// Sharing writes and scans the file too, because the share intent points to
					// the file on disk rather than to the bytes in memory.
					File.WriteAllBytes(PHOTO_PATH + photoName + ".png", photoByte);
					StartCoroutine(MediaScanner());
					
					PhotoShare();
			    }
			


				if(photosave_Onclick){  
					// Shows the "saved" label until saveCnt passes 3, adding Time.deltaTime on
					// each OnGUI call.
					if(saveCnt <= 3){
						saveCnt += Time.deltaTime;
						
						GUI.Label(PhotoSavedRect, string.Empty, PhotoSavedStyle);
						
					}else{
						photosave_Onclick = false;
					}
				}else{
					saveCnt = 0;
				}
				
			}
			
			
			
			// Drawn outside the photo_Show check, so the label appears during capture even before
			// the preview is up.
			if(photoState == 1){ 
				GUI.Label (PhotoCaptureRect, string.Empty, PhotoCaptureStyle);
			}
		
			
			
			
		}
}
	
	/// <summary>
	/// Draws the menu for the tracked page, or restores the scan animation when no marker is
	/// tracked. It also resets the action flags on each new detection.
	/// </summary>
	public void makeButtons(){


		GameObject objJoyStick = GameObject.FindGameObjectWithTag("JoyStick");
		JoyStickScript scriptJoyStick = objJoyStick.GetComponent<JoyStickScript>();
		
		
		
		if(IsTracking()){
				
			// Runs once per detection: a different page also clears walk and records it in preNum,
			// while the same page keeps walk as it was.
			if(!bContent){
					//다른 마커를 다시 인식했을때      
				if(preNum != scriptNum){
					walk = false;
					eat_1 = false;
					roar = false;
					onclick = false;
					walk_onClick = false;
					preNum = scriptNum;
				}else{
					eat_1 = false;
					roar = false;
					onclick = false;
					walk_onClick = false;
				}
				
				bContent = true;
			}

			GUI.Label (MenubarRect, string.Empty, MenubarStyle);
			
			
			// Pages 1 to 10 use the Roar slot for an ocean-map button. Pages 11 to 15 get a real
			// Roar button. Any other page shows only Event, Camera and the menu toggle.
			if(scriptNum == 1 || scriptNum == 2 || scriptNum == 3 || scriptNum == 4 || scriptNum == 5 || scriptNum == 6 || scriptNum == 7 || scriptNum == 8 || scriptNum == 9 || scriptNum == 10)
			{
			
				
				
				
				// Walking starts by itself once per detection, with no button press.
				if(!walk_onClick){
					walk = true;
					walk_onClick = true;
				}
				
				if (GUI.Button (RoarRect, string.Empty, OceanMapStyle))
				{

					// The page number is passed to the newly loaded scene through PlayerPrefs
					// under "TargetNum".
					PlayerPrefs.SetInt("TargetNum", scriptNum);
					Application.LoadLevel("smartTOmap");
					audio.Play();

				}
				
				MakeEatButton();
				
				
			}else if(scriptNum == 11 || scriptNum == 12 || scriptNum == 13 || scriptNum == 14 || scriptNum == 15)
			{
				
				if(!walk_onClick){
					walk = true;
					walk_onClick = true;
				}
				
					
				//ROAR
				if (GUI.Button (RoarRect, string.Empty, RoarStyle))
				{
					eat_1 = false;
					roar = true;
					onclick = true;
					audio.Play();
				
				}
				
				MakeEatButton();
				
			}     
			
			//EVENT
			if (GUI.Button (EventRect, string.Empty, EventStyle))
			{
				PlayerPrefs.SetInt("TargetNum", scriptNum);
				Application.LoadLevel("smartTOevent");
				audio.Play();
				
				
				
			}	
			
			//CAMERA
			if(GUI.Button (CameraRect, string.Empty, CameraStyle)){
				audio.clip = shutterSound;
				audio.Play();
				
				
				
				
				// Sets the "capturing" label on before the coroutine runs; CapturePhoto sets it
				// back to 0.
				photoState = 1;
				
				
				StartCoroutine(CapturePhoto());
				
			
				photo_Onclick = true;
				photo_Show = true;
				
	
				

			}
			
			//HIDDEN
			if (GUI.Button (MenuRect, string.Empty, MenuStyle))
			{
				
				// Starting cnt at 0 restarts the slide in the new direction.
				if(!menu_open){
					cnt = 0;
					menu_open = true;
				}else{
					cnt = 0;
					menu_open = false;
				}
			
				audio.Play();
			}	
				
			
			// The toggle shows MenuA while the menu is closed and MenuD while it is open.
			if(!menu_open){
				MenuStyle.normal.background = MenuA;
			}else{
				MenuStyle.normal.background = MenuD;
			}
			
			//마커가 눈에 띄지않는다면 다시 애니메이션 플레이 이외 basebuttonscript중에서 한번만 실행
			if(ScanObj.transform.animation.IsPlaying("ani01")){
				ScanObj.transform.animation.Stop();
				SetRenderControl(false);
			}

		}else{
			
			//마커가 눈에 띄지않는다면 다시 애니메이션 플레이 이외 basebuttonscript중에서 한번만 실행
			if(!ScanObj.transform.animation.IsPlaying("ani01")){
				ScanObj.transform.animation.Play("ani01");
				SetRenderControl(true);
			}
			
			// Losing the marker reopens the menu for the next detection and clears bContent, so
			// the next one resets the flags.
			menu_open = true;
			bContent = false;
			eat_1 = false;
			roar = false;
		}	
		
	}
	
	
	
	/// <summary>
	/// Sends Android's MEDIA_SCANNER_SCAN_FILE broadcast for the file URI built from
	/// PHOTO_FILE_PATH and photoName. The half-second wait is the coroutine's last step.
	/// </summary>
	IEnumerator MediaScanner(){
		AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");

	    AndroidJavaClass classUri = new AndroidJavaClass("android.net.Uri");
	    AndroidJavaObject objIntent = new AndroidJavaObject(
	       "android.content.Intent",
	       "android.intent.action.MEDIA_SCANNER_SCAN_FILE",
	       classUri.CallStatic<AndroidJavaObject>("parse", PHOTO_FILE_PATH + photoName + ".png"));
	    objActivity.Call("sendBroadcast", objIntent);
	    yield return new WaitForSeconds(0.5f);
	}
	
	/// <summary>
	/// Opens Android's share chooser with an ACTION_SEND intent that carries the saved PNG's URI as
	/// EXTRA_STREAM and the type image/png.
	/// </summary>
	void PhotoShare(){
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", PHOTO_FILE_PATH + photoName + ".png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType" , "image/png");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}
	
	/// <summary>
	/// Waits for the end of the frame, then renders the main camera into an off-screen texture. It
	/// copies the pixels into photoTex for the preview and PNG-encodes them into photoByte for
	/// saving and sharing.
	/// </summary>
	IEnumerator CapturePhoto(){
 
    	yield return new WaitForEndOfFrame();

		photoName = "/" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
		
		renderTex = new RenderTexture(Screen.width, Screen.height, 24);
		// Clears layer 5, Unity's built-in UI layer, from the culling mask for this one render;
		// this change is undone below.
		photoCam.cullingMask = ~(1<<5);
		photoCam.targetTexture = renderTex;
		
		photoCam.Render();
			
		RenderTexture.active = renderTex;
		photoTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		// ReadPixels reads from RenderTexture.active, which is why renderTex is made active first.
		photoTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		
		RenderTexture.active = null;
		photoCam.targetTexture = null;
		// Restores rendering to the screen and sets layer 5 back on with a bitwise OR.
		photoCam.cullingMask = photoCam.cullingMask|(1<<5);
		
		// Apply uploads the read pixels so the texture can be drawn as the preview background.
		photoTex.Apply();
		
		PhotoBoxStyle.normal.background = photoTex;	
	
		photoState = 0;
		photoByte = photoTex.EncodeToPNG();
		
	}
	
	
	/// <summary>
	/// Returns true for the first Target object whose DefaultTrackableEventHandler reports
	/// markerfindFlag, copying its pageID into scriptNum. If none is found, scriptNum keeps its old
	/// value.
	/// </summary>
	bool IsTracking()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Target");
		foreach(GameObject obj in objs){
			var eventHandler = obj.GetComponentInChildren<DefaultTrackableEventHandler> ();
			if(eventHandler.markerfindFlag){
				scriptNum = eventHandler.pageID;
				return true;
			}
		}  
		
		return false;
	}
	
	
	void MakeEatButton()
	{
		 if (GUI.Button (EatRect, string.Empty, EatStyle))
			{

				eat_1 = true;
				roar = false;
				onclick = true;
				audio.Play();
			}
	}
	
	/// <summary>
	/// Shows or hides every renderer under the scan object, matching the scan animation being
	/// played or stopped.
	/// </summary>
	void 	SetRenderControl(bool flag)
	{
		Renderer[] comps = ScanObj.transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer comp in comps){
			comp.enabled = flag;
			
		}
	}
	
	/// <summary>
	/// Same search as IsTracking, including the write to scriptNum, but over the objs array cached
	/// in Start.
	/// </summary>
	public bool GetTrackerState(){
				
		foreach(GameObject obj in objs){
			var eventHandler = obj.GetComponentInChildren<DefaultTrackableEventHandler> ();
			if(eventHandler.markerfindFlag){
				scriptNum = eventHandler.pageID;
				return true;
				
				
			}
		}
		
		return false;
	}
}
