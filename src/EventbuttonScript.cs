/*
 * Draws an immediate-mode menu in the bottom-right corner and exposes the chosen mode through
 * public flags for other components to read. Start reads "TargetNum" from PlayerPrefs, loads the
 * textures and builds the styles from them. Update recomputes every rectangle once per frame,
 * moving the menu bar one step along its slide. OnGUI draws a home button, the menu bar and
 * toggle, and a set of event and mode buttons chosen by targetNum; clicks rewrite the mode flags
 * and play the attached AudioSource.
 */
using UnityEngine;

public class EventbuttonScript : MonoBehaviour {
	
	/// <summary>
	/// Once true, hides the menu bar and the menu toggle, and for the first target group also hides
	/// the event and mode buttons. Only the puzzle button sets it, and this class never clears it.
	/// </summary>
	public bool menu_show;
	/// <summary>
	/// Chooses the slide direction in GetButtonRect: true slides the bar in, false slides it out.
	/// It starts true, and every mode button forces it back to true.
	/// </summary>
	public bool menu_open = true;
	
	/// <summary>
	/// This class only ever sets onclick to true and never clears it.
	/// </summary>
	public bool onclick;
	public bool threat;
	public bool play;
	public bool wait;
	public bool even;
	public bool habitat;
	public bool even_text;
	
	/// <summary>
	/// Groups: 1, 2, 4, 5, 6 and 11 get the puzzle button; 3, 7, 10 and 12 get the fossil button; 8
	/// and 9 get the identification button. Any other value draws no event or mode buttons.
	/// </summary>
	public int targetNum;
	
	/// <summary>
	/// Frame counter for the slide, running from 0 up to FRAME_RATE. With FRAME_RATE 10, a slide
	/// takes ten Update calls and each call moves the bar a tenth of its width.
	/// </summary>
	public float cnt = 0;
	float FRAME_RATE = 10;
	/// <summary>
	/// These two counters hold seconds of Time.deltaTime while a hint label is visible. Each hint
	/// shows while its count is at most 2. Because the count grows in OnGUI, it advances once per
	/// GUI event, which can happen more than once in a frame.
	/// </summary>
	float play_cnt=  0;
	float even_cnt = 0;
	bool eventTime;
	
	/// <summary>
	/// In each A/D pair, A is the normal background and D the pressed background. The menu toggle
	/// is the exception: it swaps MenuA and MenuD as its normal background.
	/// </summary>
	private Texture2D MenuA;
	private Texture2D MenuD;
	private Texture2D FinishA;
	private Texture2D FinishD;
	private Texture2D Menubar;
	private Texture2D ThreatA;
	private Texture2D ThreatD;
	private Texture2D PlayA;
	private Texture2D PlayD;
	private Texture2D WaitA;
	private Texture2D WaitD;
	
	private Texture2D FossilA;
	private Texture2D FossilD;
	private Texture2D IdenA;
	private Texture2D IdenD;
	private Texture2D PuzzleA;
	private Texture2D PuzzleD;
	private Texture2D StudyA;
	private Texture2D StudyD;
	private Texture2D HabitatA;
	private Texture2D HabitatD;
	
	private Texture2D text_fossil;
	private Texture2D text_play;
	
	private Texture2D text_identy1;
	private Texture2D text_identy2;
	
	private Rect MenuRect;
	private Rect FinishRect;
	private Rect MenubarRect;
	private Rect ThreatRect;
	private Rect PlayRect;
	private Rect WaitRect;
	private Rect EventRect;
	private Rect HabitatRect;
	
	private Rect text_fossilRect;
	private Rect text_playRect;
	
	private Rect text_identy1Rect;
	private Rect text_identy2Rect;
	
	private GUIStyle MenuStyle;
	private GUIStyle FinishStyle;
	private GUIStyle MenubarStyle;
	private GUIStyle ThreatStyle;
	private GUIStyle PlayStyle;
	private GUIStyle WaitStyle;
	private GUIStyle IdenStyle;
	private GUIStyle PuzzleStyle;
	private GUIStyle StudyStyle;
	private GUIStyle FossilStyle;
	private GUIStyle HabitatStyle;
	
	private GUIStyle text_fossilStyle;
	private GUIStyle text_playStyle;
	
	private GUIStyle text_identy1Style;
	private GUIStyle text_identy2Style;
	
	void Start () {
		
		targetNum = PlayerPrefs.GetInt("TargetNum");
		
		// Textures must be loaded before MakeBtnStyle runs, because each style stores the texture
		// reference it is given when it is built.
		GetButtonTextureFromResource();
		MakeBtnStyle();
		
		// With looping off, each click plays the clip once from its start.
		transform.audio.loop = false;
		transform.audio.Stop();
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Recomputing every frame keeps the layout matched to the current screen size and advances
		// cnt one step per frame.
		GetButtonRect();
	}
	
	public void OnGUI(){
		makeButtons();
	}
	
	/// <summary>
	/// Immediate-mode controls draw in call order. The menu bar label is therefore drawn before the
	/// buttons, so they appear on top of it.
	/// </summary>
	public void makeButtons() {
		
		//Exit
		if(GUI.Button (FinishRect,string.Empty,FinishStyle)){
			transform.audio.Play();
			Application.LoadLevel ("eventTOsmart");
		}
		
		
		if(menu_show == false)
			GUI.Label(MenubarRect,string.Empty, MenubarStyle);

		// The play hint appears for about two seconds after play mode is chosen. Leaving play mode
		// resets the timer, so choosing play again shows the hint again.
		if(play == true){
			
			if(play_cnt <= 2){
				GUI.Label(text_playRect, string.Empty, text_playStyle);
				play_cnt += Time.deltaTime;
			}
		}else{
			play_cnt = 0;
		}
		
		//어류
		if(targetNum == 1 || targetNum == 2 || targetNum == 4 || targetNum == 5 || targetNum == 6 || targetNum == 11)
		{
			// Clicking the puzzle button sets menu_show, which hides this whole group, the bar and
			// the toggle. After that only the home button is drawn.
			if(menu_show == false)
			{
				if(GUI.Button (EventRect,string.Empty,PuzzleStyle)){
					wait = false;
					threat = false;
					play = false;
					even = true;
					habitat = false;
					
					onclick = true;
					
					menu_show = true;
					transform.audio.Play();
					
				}
				MakeModeButtons();
			}
		}
		//화석
		else if(targetNum == 3 || targetNum == 7 || targetNum == 10  ||targetNum == 12)
		{
			//text
			if(even){
				if(even_cnt <= 2){
					even_cnt += Time.deltaTime;
					GUI.Label(text_fossilRect, string.Empty, text_fossilStyle);
				}
			}else{
				even_cnt = 0;
			}
		
			if(GUI.Button (EventRect,string.Empty,FossilStyle)){
				wait = false;
				threat = false;
				play = false;
				even = true;
				habitat = false;
				
				onclick = true;
				transform.audio.Play();
			}
			
			MakeModeButtons();
			
		}
		//동물판별
		else if(targetNum == 8 || targetNum == 9)
		{
			if(GUI.Button (EventRect,string.Empty,IdenStyle)){
				wait = false;
				threat = false;
				play = false;
				even = true;
				habitat = false;
				
				onclick = true;
				// Every button in this class clears even_text and none sets it. The labels below
				// therefore draw only when this public field is set to true from outside.
				even_text = false;
				
				transform.audio.Play();
			}
			
			MakeModeButtons();
			
			// targetNum decides which of the two identification hints is shown.
			if(even_text == true && targetNum == 8){
				GUI.Label(text_identy1Rect, string.Empty, text_identy1Style);
				
			}else if(even_text == true && targetNum == 9){
				GUI.Label(text_identy2Rect, string.Empty, text_identy2Style);
			}
		}
		

		
			if(menu_show == false)
			{
			if(GUI.Button (MenuRect,string.Empty,MenuStyle))
			{
				if(menu_open == false)
				{
					// Resetting cnt restarts the slide from its starting position in the new
					// direction.
					cnt = 0;
					menu_open = true;
				}else
				{
					cnt = 0;
					menu_open = false;
				}
				transform.audio.Play();
			}
		}
		
		// The background is reassigned on every GUI call, so the toggle image also follows changes
		// to menu_open made by the mode buttons.
		if(menu_open == false)
		{
			MenuStyle.normal.background = MenuA;
		}else{
			MenuStyle.normal.background = MenuD;	
		}
		
	}
	
	/// <summary>
	/// Resources.Load returns null for a missing path, and "as" yields null when the asset is not a
	/// Texture2D. Either case leaves that style without a background.
	/// </summary>
	public void GetButtonTextureFromResource()
	{
		//버튼 텍스쳐 로드
		MenuA 		= Resources.Load ("Images/GUI/hidden_btn")as Texture2D;
		MenuD 		= Resources.Load ("Images/GUI/show_btn")as Texture2D;
		Menubar 	= Resources.Load ("Images/GUI/Bt_bg")as Texture2D;
		FinishA 	= Resources.Load ("Images/GUI/HomeA")as Texture2D;
		FinishD 	= Resources.Load ("Images/GUI/HomeD")as Texture2D;
		ThreatA 	= Resources.Load ("Images/GUI/ThreatA")as Texture2D;
		ThreatD 	= Resources.Load ("Images/GUI/ThreatD")as Texture2D;
		PlayA 		= Resources.Load ("Images/GUI/PlayA")as Texture2D;
		PlayD 		= Resources.Load ("Images/GUI/PlayD")as Texture2D;
		FossilA 	= Resources.Load ("Images/GUI/FossilA")as Texture2D;
		FossilD 	= Resources.Load ("Images/GUI/FossilD")as Texture2D;
		IdenA 		= Resources.Load ("Images/GUI/IdenA")as Texture2D;
		IdenD 		= Resources.Load ("Images/GUI/IdenD")as Texture2D;
		PuzzleA 	= Resources.Load ("Images/GUI/PuzzleA")as Texture2D;
		PuzzleD 	= Resources.Load ("Images/GUI/PuzzleD")as Texture2D;
		StudyA 		= Resources.Load ("Images/GUI/StudyA")as Texture2D;
		StudyD 		= Resources.Load ("Images/GUI/StudyD")as Texture2D;
		WaitA 		= Resources.Load ("Images/GUI/WaitA")as Texture2D;
		WaitD 		= Resources.Load ("Images/GUI/WaitD")as Texture2D;
		HabitatA 	= Resources.Load ("Images/GUI/HabitatA")as Texture2D;
		HabitatD 	= Resources.Load ("Images/GUI/HabitatD")as Texture2D;
		
		// Only the four hint images have language variants; Korean picks a separate folder.
		if(Application.systemLanguage == SystemLanguage.Korean){
			text_fossil		= Resources.Load("Images/GUI/A_corea/ko_text_fossil") as Texture2D;
			text_play		= Resources.Load("Images/GUI/A_corea/ko_text_play")as Texture2D;
			text_identy1	= Resources.Load("Images/GUI/A_corea/ko_text_identy1")as Texture2D;
			text_identy2	= Resources.Load("Images/GUI/A_corea/ko_text_identy2")as Texture2D;
			
		}else{
			text_fossil		= Resources.Load("Images/GUI/text_fossil")as Texture2D;
			text_play		= Resources.Load("Images/GUI/text_play")as Texture2D;
			text_identy1	= Resources.Load("Images/GUI/text_identy1")as Texture2D;
			text_identy2	= Resources.Load("Images/GUI/text_identy2")as Texture2D;
			
		}
	}
	
	/// <summary>
	/// Buttons are drawn with empty content, so each one is just its background image. Styles given
	/// an active texture switch to it while the button is held down.
	/// </summary>
	public void MakeBtnStyle()
	{
	    MenuStyle = new GUIStyle();    
		MenuStyle.alignment = TextAnchor.MiddleCenter;    
		MenuStyle.normal.background = MenuD;
		
		MenubarStyle = new GUIStyle();    
		MenubarStyle.alignment = TextAnchor.MiddleCenter;    
		MenubarStyle.normal.background = Menubar;
		
		FinishStyle = new GUIStyle();    
		FinishStyle.alignment = TextAnchor.MiddleCenter;    
		FinishStyle.normal.background = FinishA;
		FinishStyle.active.background = FinishD;
		
		ThreatStyle = new GUIStyle();    
		ThreatStyle.alignment = TextAnchor.MiddleCenter;    
		ThreatStyle.normal.background = ThreatA;
		ThreatStyle.active.background = ThreatD;
		
		WaitStyle = new GUIStyle();    
		WaitStyle.alignment = TextAnchor.MiddleCenter;    
		WaitStyle.normal.background = WaitA;
		WaitStyle.active.background = WaitD;
		
		PlayStyle = new GUIStyle();    
		PlayStyle.alignment = TextAnchor.MiddleCenter;    
		PlayStyle.normal.background = PlayA;
		PlayStyle.active.background = PlayD;
		
		IdenStyle = new GUIStyle();    
		IdenStyle.alignment = TextAnchor.MiddleCenter;    
		IdenStyle.normal.background = IdenA;
		IdenStyle.active.background = IdenD;
		
		PuzzleStyle = new GUIStyle();    
		PuzzleStyle.alignment = TextAnchor.MiddleCenter;    
		PuzzleStyle.normal.background = PuzzleA;
		PuzzleStyle.active.background = PuzzleD;
		
		StudyStyle = new GUIStyle();    
		StudyStyle.alignment = TextAnchor.MiddleCenter;    
		StudyStyle.normal.background = StudyA;
		StudyStyle.active.background = StudyD;
		
		FossilStyle = new GUIStyle();    
		FossilStyle.alignment = TextAnchor.MiddleCenter;    
		FossilStyle.normal.background = FossilA;
		FossilStyle.active.background = FossilD;
		
		HabitatStyle = new GUIStyle();    
		HabitatStyle.alignment = TextAnchor.MiddleCenter;    
		HabitatStyle.normal.background = HabitatA;
		HabitatStyle.active.background = HabitatD;
		
		text_fossilStyle = new GUIStyle();
		text_fossilStyle.alignment = TextAnchor.MiddleCenter;    
		text_fossilStyle.normal.background = text_fossil;
		
		text_playStyle = new GUIStyle();
		text_playStyle.alignment = TextAnchor.MiddleCenter;    
		text_playStyle.normal.background = text_play;
		
		text_identy1Style = new GUIStyle();
		text_identy1Style.alignment = TextAnchor.MiddleCenter;    
		text_identy1Style.normal.background = text_identy1;
		
		text_identy2Style = new GUIStyle();
		text_identy2Style.alignment = TextAnchor.MiddleCenter;    
		text_identy2Style.normal.background = text_identy2;
	}
	
	/// <summary>
	/// Buttons are squares 9% of the screen width, laid right to left with 10 px gaps. Button k (1
	/// threat, 2 event, 3 habitat, 4 play, 5 wait) rests at Screen.width - k*(size+Padding). For
	/// example, a 1000 px screen gives a size of 90 and a threat button at 900.
	/// </summary>
	public void GetButtonRect()
	{
		float Padding = 10f;
		
		// Square home button, 6% of the width, in the top-right corner with a 10 px margin. A 1000
		// px screen gives 60 px at x 930, y 10.
		float FinishWidth = Screen.width  * 0.06f;
		float FinishHeight = FinishWidth;
		float FinishRect_x = Screen.width - FinishWidth - Padding;
		float FinishRect_y = Padding;
		FinishRect = new Rect(FinishRect_x,FinishRect_y,FinishWidth,FinishHeight);
		
		// Both centre hints are 60% by 15% of the screen and centred on both axes.
		float text_fossilWidth = Screen.width  * 0.6f;
		float text_fossilHeight = Screen.height * 0.15f;
		float text_fossilRect_x = (Screen.width - text_fossilWidth)  * 0.5f;
		float text_fossilRect_y = (Screen.height - text_fossilHeight) * 0.5f;
		text_fossilRect = new Rect(text_fossilRect_x, text_fossilRect_y, text_fossilWidth, text_fossilHeight);
		
		float text_playWidth = Screen.width  * 0.6f;
		float text_playHeight = Screen.height * 0.15f;
		float text_playRect_x = (Screen.width - text_playWidth)  * 0.5f;
		float text_playRect_y = (Screen.height - text_playHeight) * 0.5f;
		text_playRect = new Rect(text_playRect_x, text_playRect_y, text_playWidth, text_playHeight);
		
		float text_identy1Width = Screen.width  * 0.7f;
		float text_identy1Height = Screen.height * 0.2f;
		float text_identy1Rect_x = (Screen.width - text_identy1Width)  * 0.5f;
		// The identification hints sit 20 px from the top and are centred horizontally.
		float text_identy1Rect_y = Padding * 2;
		text_identy1Rect = new Rect(text_identy1Rect_x, text_identy1Rect_y, text_identy1Width, text_identy1Height);
		
		float text_identy2Width = Screen.width  * 0.7f;
		float text_identy2Height = Screen.height * 0.2f;
		float text_identy2Rect_x = (Screen.width - text_identy2Width)  * 0.5f;
		float text_identy2Rect_y = Padding * 2;
		text_identy2Rect = new Rect(text_identy2Rect_x, text_identy2Rect_y, text_identy2Width, text_identy2Height);
		
		// 27% of a third of the width equals 9% of the width, so the bar height in the open branch
		// matches the button size.
		float bottomSize = Screen.width / 3f;
		
		// Taken from MenuA's pixel size, this keeps the toggle image undistorted. MenuA must be
		// loaded, because its size is read on every frame.
		float aspectratio = (float)MenuA.width/ (float)MenuA.height;
		
		// Opening: the bar's x goes from Screen.width down to Screen.width - barWidth, and each
		// button's offset barWidth*(1 - cnt/10) shrinks to 0. On a 1000 px screen the bar width is
		// 90*5+60 = 510, so at cnt 5 the bar sits at x 745 and the threat button at 1155.
		if(menu_open == true)
		{
			if(cnt < FRAME_RATE)
			{
				cnt = cnt + 1;
			}else
			{
				cnt = FRAME_RATE;
			}
		
		        Padding = 10f;
		
				MenubarRect.width 	= ((Screen.width * 0.09f) * 5) + (Padding * 6);
		        MenubarRect.height 	= bottomSize * 0.27f;
				MenubarRect.x = (Screen.width) - MenubarRect.width * cnt / FRAME_RATE;
				MenubarRect.y = (Screen.height) - MenubarRect.height - Padding;
				
		        MenuRect.width 		= MenubarRect.height*aspectratio;
		        MenuRect.height 	= MenubarRect.height;
				// The toggle is placed just left of the bar and follows its left edge. With cnt 0
				// it rests at Screen.width minus its own width, so it stays reachable while the
				// bar is off-screen.
				MenuRect.x = (Screen.width) - MenuRect.width - MenubarRect.width * cnt / FRAME_RATE;
				MenuRect.y = MenubarRect.y;
				
				ThreatRect.width 	= Screen.width  * 0.09f;
		        ThreatRect.height 	= ThreatRect.width;
				ThreatRect.x = (Screen.width) - ThreatRect.width  - Padding + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
				ThreatRect.y = (Screen.height) - ThreatRect.height - Padding;
				
				EventRect.width 	= Screen.width  * 0.09f;
		        EventRect.height 	= EventRect.width;
				EventRect.x = (Screen.width) - (EventRect.width*2) - (Padding*2) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
				EventRect.y = (Screen.height) - EventRect.height - Padding;
				
				HabitatRect.width 	= Screen.width  * 0.09f;
		        HabitatRect.height 	= HabitatRect.width;
				HabitatRect.x = (Screen.width) - (HabitatRect.width*3) - (Padding*3) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
				HabitatRect.y = (Screen.height) - HabitatRect.height - Padding;
				
				PlayRect.width 		= Screen.width  * 0.09f;
		        PlayRect.height 	= PlayRect.width;
				PlayRect.x = (Screen.width) - (PlayRect.width*4) - (Padding*4) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
				PlayRect.y = (Screen.height) - PlayRect.height - Padding;
				
				WaitRect.width 		= Screen.width  * 0.09f;
		        WaitRect.height 	= WaitRect.width;
				WaitRect.x = (Screen.width) - (WaitRect.width*5) - (Padding*5) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
				WaitRect.y = (Screen.height) - WaitRect.height - Padding;
				
			}else{
				Padding = 10f;
				
				if(cnt < FRAME_RATE)
				{
					cnt = cnt + 1;
				}else
				{
					cnt = FRAME_RATE;
				}
				
				MenubarRect.width 	= (Screen.width  * 0.09f*5) + (Padding*6);
		        // Equal to bottomSize*0.27 in the open branch, so the bar keeps the same height
		        // whichever way it slides.
		        MenubarRect.height 	= Screen.width  * 0.09f;
				MenubarRect.x = (Screen.width) - MenubarRect.width + MenubarRect.width * cnt / FRAME_RATE;
				MenubarRect.y = (Screen.height) - MenubarRect.height - Padding;
				
				MenuRect.width 		= Screen.width  * 0.09f;
		        // Scales by MenuA's aspect ratio, the same as aspectratio in the open branch.
		        MenuRect.width 		= MenuRect.width*((float)MenuA.width/ (float)MenuA.height);
		        MenuRect.height 	= Screen.width  * 0.09f;
				MenuRect.x = (Screen.width) - MenuRect.width - MenubarRect.width + MenubarRect.width * cnt / FRAME_RATE;
				MenuRect.y = (Screen.height) - MenuRect.height - Padding;
				
				ThreatRect.width 	= Screen.width  * 0.09f;
		        ThreatRect.height 	= ThreatRect.width;
				ThreatRect.x = (Screen.width) - ThreatRect.width  - Padding + MenubarRect.width  * cnt / FRAME_RATE;
				ThreatRect.y = (Screen.height) - ThreatRect.height - Padding;
				
				EventRect.width 	= Screen.width  * 0.09f;
		        EventRect.height 	= EventRect.width;
				EventRect.x = (Screen.width) - (EventRect.width*2) - (Padding*2) + MenubarRect.width  * cnt / FRAME_RATE;
				EventRect.y = (Screen.height) - EventRect.height - Padding;
				
				HabitatRect.width 	= Screen.width  * 0.09f;
		        HabitatRect.height 	= HabitatRect.width;
				HabitatRect.x = (Screen.width) - (HabitatRect.width*3) - (Padding*3) + MenubarRect.width  * cnt / FRAME_RATE;
				HabitatRect.y = (Screen.height) - HabitatRect.height - Padding;
				
				PlayRect.width 		= Screen.width  * 0.09f;
		        PlayRect.height 	= PlayRect.width;
				PlayRect.x = (Screen.width) - (PlayRect.width*4) - (Padding*4) + MenubarRect.width  * cnt / FRAME_RATE;
				PlayRect.y = (Screen.height) - PlayRect.height - Padding;
				
				WaitRect.width 		= Screen.width  * 0.09f;
		        WaitRect.height 	= WaitRect.width;
				WaitRect.x = (Screen.width) - (WaitRect.width*5) - (Padding*5) + MenubarRect.width  * cnt / FRAME_RATE;
				WaitRect.y = (Screen.height) - WaitRect.height - Padding;
			}
	}
	
	//버튼 이벤트
	private void MakeModeButtons(){
		// Each mode button rewrites all five mode flags, clears even_text, forces menu_open to
		// true and plays the click.
		if(GUI.Button (ThreatRect,string.Empty,ThreatStyle)){
			wait = false;
			threat = true;
			play = false;
			even = false;
			habitat = false;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			transform.audio.Play();
		}
		
		if(GUI.Button (PlayRect,string.Empty,PlayStyle)){
			wait = false;
			threat = false;
			play = true;
			even = false;
			habitat = false;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			transform.audio.Play();
		}
		
		if(GUI.Button (WaitRect,string.Empty,WaitStyle)){
			wait = true;
			threat = false;
			play = false;
			even = false;
			habitat = false;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			transform.audio.Play();
		}
		
		if(GUI.Button (HabitatRect,string.Empty,HabitatStyle)){
			// Habitat sets both wait and habitat to true, unlike the other buttons, which each set
			// only their own flag.
			wait = true;
			threat = false;
			play = false;
			even = false;
			habitat = true;
			
			onclick = true;
			even_text = false;
			menu_open = true;
			transform.audio.Play();
		}
	}
}
