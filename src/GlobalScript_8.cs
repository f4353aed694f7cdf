/*
 * Runs a per-frame animation and voice state machine for one tracked model, polling the tracker
 * and GUI button scripts by tag in each Update. While the tracker reports this ContentID as found,
 * the pose is reset once per sighting and CheckMenuState turns button clicks into a PlayIndex
 * change. The matching switch case then runs its one-time setup while PlayStart is false. Here the
 * eat state starts clip 4 during setup rather than on a later silent frame, and Debug.Log traces
 * WAIT and eat transitions. Losing the marker stops everything and returns to WAIT.
 */
using UnityEngine;
public class GlobalScript_8 : MonoBehaviour {
	
	//索引表
	public int PlayIndex;
	
	public bool PlayStart;
	private GameObject JoyObj;
    private JoyStickScript JoyScript;	

	// 聲音用
	private bool bShowContent;
	/// <summary>
	/// Read at indices 0, 1, 3 and 4 and cast to AudioClip, so the folder from audio_path must
	/// yield at least five assets with clips in those slots.
	/// </summary>
	private Object[] audioClips;
	public int ContentID;

	public string audio_path;
	
	private AnimationState state;
	
	#region description filed
	private readonly string ANI_ENTER = "enter";
	private readonly string ANI_WAIT = "wait";
	private readonly string ANI_WALK = "walk";
	private readonly string ANI_ROAR = "size";
	private readonly string ANI_EAT_MEAT = "eat";

	private bool bFoundMarker = false;

	public bool initFlag = true;
	#endregion
	
	//設定索引
	private enum PlayIndexPart{	
		PLAY_INDEX_WAIT = 0,
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT
	}
	
	// Use this for initialization	

	bool sound_onClick = false;
	void Start () {	
		ValueInit();	
	}
	
	private void ValueInit(){		
		//JoyStick和按鈕的腳本在Game Manager物件上面，因此利用tag來找Game Manager物件		
		
		JoyObj = GameObject.FindGameObjectWithTag ("JoyStick");
        JoyScript = JoyObj.GetComponent<JoyStickScript>();

		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		
		PlayStart = false;
		
		SetAnimationPlayMode();		
		GetAudioClips();	
		state = animation[ANI_WAIT];			
		
	}
	
	private void SetAnimationPlayMode(){
		transform.animation[ANI_ENTER].wrapMode = WrapMode.Once;		
		transform.animation[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.animation[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.animation[ANI_ROAR].wrapMode =WrapMode.Once;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		
		transform.animation.Stop();
	}
	
	private void GetAudioClips(){
		audioClips = Resources.LoadAll(audio_path);
		
		transform.audio.Stop();
		
	}
	
	
	void Update () {				
		
		GameObject GuiBaseObj = GameObject.FindGameObjectWithTag("GUI_base");
		
		BasebuttonScript GUIBaseBtnScript = GuiBaseObj.GetComponent<BasebuttonScript>();

		CheckMarkerScript CheckAniObj = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		// bStart is indexed by ContentID-1, so ContentID 1 uses slot 0. Setting the slot makes
		// this entrance run once per content after markerfindFlag, not again after the marker is
		// lost.
		if(CheckAniObj.markerfindFlag && CheckAniObj.bStart[ContentID-1] == false)
		{
			GUIBaseBtnScript.walk = true;
			StartEnterAni();
			CheckAniObj.bStart[ContentID-1] = true;
		}

		if(CheckAniObj.GetFoundContentID(ContentID)){
			if(sound_onClick == false)
			{
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				sound_onClick = true;
			}
			// The pose resets only when a different ContentID reset last. With preScriptNum 2,
			// ContentID 2 re-finding its marker keeps its pose, while ContentID 3 resets and
			// stores 3.
			if(bFoundMarker == false && CheckAniObj.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0,0,0);
    			transform.localPosition = new Vector3(0,0,0);
				bFoundMarker = true;
				CheckAniObj.preScriptNum = ContentID;
			}

			CheckMenuState();
			
			switch(PlayIndex){
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:		
				
				if(PlayStart == false){
					PlayStart = true;
					initFlag = false;
					
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = (AudioClip) audioClips[0];
					transform.audio.Play();
					
					transform.animation.Play(ANI_ENTER);
					transform.animation.CrossFadeQueued (ANI_WAIT, 1f, QueueMode.CompleteOthers);
					Debug.Log("WAIT 1 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
					
				}
				
				
				
				//當進場動畫播放完了, 則撥放待機音樂
				if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_WAIT))	{		
					
					
					//播放語音 1
					transform.audio.loop = true;
					// Looping clip 1 keeps the source busy, so this silent-frame check stays quiet
					// until audio is stopped again.
					transform.audio.clip = (AudioClip) audioClips[1];
					transform.audio.Play();
					
					Debug.Log("WAIT 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
				}	
				break;			
				
			case (int)PlayIndexPart.PLAY_INDEX_ROAR:			
				
				// Roar ends on the first silent frame after setup, so clip 3's length sets its
				// duration. PlayStart stays true on return, so WAIT skips the entrance and loops
				// clip 1 after this one-shot copy ends.
				if(PlayStart == true && transform.audio.isPlaying == false){		
					//播放完之後播放待機動畫
					transform.audio.Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					GUIBaseBtnScript.roar = false;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = (AudioClip) audioClips[1];
					transform.audio.Play();	
					
				}else{
					//進入怒吼動畫
					if(PlayStart == false){
						
						animation.CrossFade(ANI_ROAR, 1f);	
						animation.CrossFadeQueued (ANI_WAIT, 1f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
					}		
					// On the setup frame the source is silent because CheckMenuState stopped it
					// when PlayIndex changed, so clip 3 can start with the roar.
					if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_ROAR)){							
															
						//播放語音 3 
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip) audioClips[3];
						transform.audio.Play();
						
					}	
					if(PlayStart == true && transform.animation.IsPlaying(ANI_ROAR) == false){
						GUIBaseBtnScript.roar = false;
					}
					
				}	

				break;
			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
				//腳本動畫控制	
				if(PlayStart == true && transform.audio.isPlaying == false){		
					//播放完之後播放待機動畫
					
					//吃肉聲結束後切進換待機動作
					transform.audio.Stop();
					// Clip 4 falling silent with PlayStart true ends eat; clip 1 then plays once,
					// and the WAIT case loops it later.
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = (AudioClip) audioClips[1];
					transform.audio.Play();	
					GUIBaseBtnScript.eat_1 = false;
					Debug.Log("MEAT 1 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);

					
				}else{
					//進入吃肉動畫
					if(PlayStart == false){		
						animation.CrossFade(ANI_EAT_MEAT, 1f);
						
						// Clip 4 starts in the same frame as the crossfade, so the silence check
						// above cannot fire until it ends.
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip) audioClips[4];
						transform.audio.Play();
						animation.CrossFadeQueued (ANI_WAIT, 1f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
																
						PlayStart = true;
						Debug.Log("MEAT 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
					}
					// Leaves the switch here; this eat case has no per-frame checks after setup,
					// so eat_1 stays set until clip 4 ends.
					break;
				}		
				break;		
			}
		}else{
			//關閉模型
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			transform.animation.Stop();	
			transform.audio.Stop();	
			transform.parent.audio.Stop();
			sound_onClick = false;
			
		}
	}
	
	// 此為替換動作選擇的按鈕
	// 判斷目前要播放的暴龍腳本動畫是否為：走路、吼叫、吃肉, 如果不是就播放進場動畫
	
	
	private void CheckMenuState(){
		GameObject GuiBaseObj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript GUIBaseBtnScript = GuiBaseObj.GetComponent<BasebuttonScript>();
		GameObject GuiEventObj = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript GUIEventBtnScript = GuiEventObj.GetComponent<Help_ExitScript>();

		int PrePlayIndex = PlayIndex;
		
		if(GUIBaseBtnScript.onclick)
		{		
			if(GUIBaseBtnScript.walk)
			{
				// With walk set, eat_1 wins over roar, and neither gives WALK, which no switch
				// case handles. With walk false the click is consumed and PlayIndex is unchanged.
				if(GUIBaseBtnScript.eat_1)
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				}
				else if(GUIBaseBtnScript.roar)
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				}						
				else
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
				}				
				
			}	
			if(PrePlayIndex != PlayIndex){
				// Clearing PlayStart makes the new case run its setup, and stopping audio keeps
				// the previous voice clip from deciding when the new state ends.
				PlayStart = false;
				transform.audio.Stop();
			}
			
			GUIBaseBtnScript.onclick = false;				
		}else if(GUIEventBtnScript.replay_onclick){

			transform.audio.Stop();
			transform.animation.Stop();
			
			transform.localEulerAngles = new Vector3(0,0,0);
    		transform.localPosition = new Vector3(0,0,0);
			transform.animation.Play(ANI_ENTER);
			transform.audio.loop = false;
			transform.audio.clip = (AudioClip) audioClips[0];
			transform.audio.Play();
			transform.animation.CrossFadeQueued (ANI_WAIT);
			
			// PlayStart is not cleared, so when it was true the WAIT case skips its own setup and
			// loops clip 1 only after clip 0 ends and wait plays.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;	
	
			GUIBaseBtnScript.onclick = false;
			
			GUIBaseBtnScript.walk = true;
			GUIBaseBtnScript.roar= false;
			GUIBaseBtnScript.eat_1 = false;										
			GUIBaseBtnScript.walk_onClick = false;
			
			GUIEventBtnScript.replay_onclick = false;
			
			JoyScript.defaultAngle = true;

		}
			
			
	}
	
	private void StartEnterAni(){
		
		transform.audio.loop = false;
		transform.audio.clip = (AudioClip) audioClips[0];
		transform.audio.Play();
		
		transform.animation.Play(ANI_ENTER);
		animation.CrossFadeQueued (ANI_WAIT, 1f, QueueMode.CompleteOthers);
	}
	

}
