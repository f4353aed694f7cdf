/*
 * Plays one tracked model through entry, idle, roar and eat animations with matching sounds, and
 * takes its commands from flags on shared GUI and tracker components. Start sets wrap modes and
 * loads clips once. Each Update checks the marker for ContentID, lets CheckMenuState map button
 * flags to PlayIndex, and runs that index's branch. A cleared PlayStart makes the branch start its
 * animation next frame, and the one-shot branches go back to idle when their sound ends.
 */
using UnityEngine;

public class GlobalScript_10 : MonoBehaviour {

	/// <summary>
	/// Matches the PlayIndex integers; WALK (1) has no case in the switch, so selecting it does
	/// nothing in this class.
	/// </summary>
	enum PlayIndexPart { PLAY_INDEX_WAIT = 0, PLAY_INDEX_WALK, PLAY_INDEX_ROAR, PLAY_INDEX_EAT_MEAT };
	public int PlayIndex; //0 대기, 1 걷다, 2 포효, 3 식사 애니메이션
	public bool PlayStart; //동작 시작
	
	GameObject JoyObj; //그래픽스 조이스틱
	JoyStickScript JoyScript; //그래픽스 조이스틱 객체
	bool bShowContent;
	
	Object[] audioClips; //오디오 클립 배열(Enter, Wait, Walk, Roar, Eat)
	public int ContentID; //컨텐츠넘버
	public string audio_path;
	
	private AnimationState state;
	private bool bFoundMarker; //추적 유무
	private bool sound_onClick; //소리 on 유무
	
	private readonly string ANI_ENTER = "enter";
	private readonly string ANI_WAIT = "wait";
	private readonly string ANI_WALK = "walk";
	private readonly string ANI_ROAR = "size";
	private readonly string ANI_EAT_MEAT = "eat";
	
	public bool initFlag = true; //최초 마커 추적 판별
	
	void Start()
	{
		ValueInit();
	}
	
	//초기화
	private void ValueInit()
	{
		// Requires a JoyStick-tagged object with JoyStickScript, or the following GetComponent
		// call throws.
		JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript>();
		
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;
		
		SetAnimationPlayMode();
		GetAudioClips();
		
		state = animation[ANI_WAIT];
	}
	
	//애님 플레이 모드 정의
	private void SetAnimationPlayMode()
	{
		// Once-mode clips end on their own, which lets the queued wait crossfades follow; wait and
		// walk loop.
		transform.animation[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.animation[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.animation[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.animation[ANI_ROAR].wrapMode = WrapMode.Once;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		
		transform.animation.Stop();
	}
	
	//오디오 클립 가져오기
	private void GetAudioClips()
	{
		// audio_path must be assigned before Start, and the fixed indexes used later depend on
		// this load order.
		audioClips = Resources.LoadAll(audio_path); //0 Enter, 1 Wait, 2 Walk, 3 Open the Mouse, 4 Eat Meat(Sound)
		transform.audio.Stop();
	}
	
	//애님 실행
	void Update()
	{
		GameObject GUIbaseObj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript basebtnScript = GUIbaseObj.GetComponent<BasebuttonScript>();
		
		CheckMarkerScript preMarker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		// ContentID is one-based against bStart, so ContentID 1 reads bStart[0]; marking the slot
		// keeps the entry sequence to one run.
		if (preMarker.markerfindFlag && !preMarker.bStart[this.ContentID-1])
		{
			basebtnScript.walk = true;
			this.StartEnterAni();
			preMarker.bStart[this.ContentID-1] = true;
		}
		
		if (preMarker.GetFoundContentID(ContentID))
		{
			if(!sound_onClick)
			{
				// The sound_onClick guard starts the parent's looping sound once per detection
				// rather than every frame.
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				sound_onClick = true;
			}
			
			// Resets the pose only if another content was last shown, as recorded in preScriptNum.
			if(!bFoundMarker && preMarker.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0,0,0);
				transform.localPosition = new Vector3(0,0,0);
				bFoundMarker = true;
				preMarker.preScriptNum = ContentID;
			}
			// Called before the switch so a click takes effect in this same frame.
			CheckMenuState();
			
			switch(PlayIndex)
			{		
				//대기|추적 시작|재생 완료
				case (int)PlayIndexPart.PLAY_INDEX_WAIT:
					//대기
					if(!PlayStart)
					{
						PlayStart = true;
						initFlag = false;
						state = animation[ANI_WAIT];
						
						
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[0];
						transform.audio.Play();
						transform.animation.Play(ANI_ENTER);
						
						transform.animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
					}
					
					// After the entry sound finishes and wait is playing, the wait clip starts
					// looping.
					if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT))
					{
						transform.audio.loop = true;
						transform.audio.clip = (AudioClip)audioClips[1];
						transform.audio.Play();
					}
					break;

				//Open Mouse | 포효 재생
				case (int)PlayIndexPart.PLAY_INDEX_ROAR:
					// Idle resumes when the roar sound stops, not the animation; PlayStart stays
					// true, so the wait branch won't replay the entry.
					if(PlayStart && !transform.audio.isPlaying)
					{
						transform.audio.Stop();
						PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
						basebtnScript.roar = false;
						state = animation[ANI_WAIT];
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[1];
						transform.audio.Play();
					}
					else
					{
						if(!PlayStart)
						{
							// First frame after PlayStart was cleared: crossfade to roar, then
							// wait is queued behind it.
							animation.CrossFade(ANI_ROAR, 1.0f);
							animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
							PlayStart = true;
						}
						if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_ROAR))
						{
							transform.audio.loop = false;
							transform.audio.clip = (AudioClip)audioClips[3];
							transform.audio.Play();
						}
						
						//다시 초기화 되는 현상 막기
						if(PlayStart && !transform.animation.IsPlaying(ANI_ROAR))
						{
							// Releases the roar button once its animation is over, even while the
							// sound still plays.
							basebtnScript.roar = false;
						}
						break;
					}
					break;
				
				//식사 재생
				case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
					// Mirrors the roar branch with the eat animation, clip 4 and eat_1.
					if(PlayStart && !transform.audio.isPlaying)
					{
						transform.audio.Stop();
						PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
						basebtnScript.eat_1 = false;
						state = animation[ANI_WAIT];
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[1];
						transform.audio.Play();
					}
					else
					{
						if(!PlayStart)
						{
							animation.CrossFade(ANI_EAT_MEAT, 1.0f);
							animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
							PlayStart = true;
						}
						if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_EAT_MEAT))
						{
							transform.audio.loop = false;
							transform.audio.clip = (AudioClip)audioClips[4];
							transform.audio.Play();
						}
						
						//다시 초기화 되는 현상 막기
						if(PlayStart && !transform.animation.IsPlaying(ANI_EAT_MEAT))
						{
							basebtnScript.eat_1 = false;
						}
						break;
					}
					break;
					
					
				default:
					break;
			}
		}
		else{
			// Losing the marker forces idle and clears sound_onClick and bFoundMarker for the next
			// detection; PlayStart is left as is.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			transform.animation.Stop();
			transform.audio.Stop ();
			transform.parent.audio.Stop ();
			sound_onClick = false;
		}
	}
	
	void CheckMenuState()
	{
		GameObject GUIbaseObj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript basebtnScript = GUIbaseObj.GetComponent<BasebuttonScript>();
		GameObject GUIeventObj = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript helpbtnScript = GUIeventObj.GetComponent<Help_ExitScript>();
		
		int preIndex = PlayIndex;
		if(basebtnScript.onclick)
		{
			if(basebtnScript.walk)
			{
				// Priority is eat, then roar, then walk; with walk false, PlayIndex is unchanged.
				if(basebtnScript.eat_1) PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				else if(basebtnScript.roar) PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				else PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
			}
			// Example: from idle (0), pressing eat gives 3, so PlayStart becomes false and the
			// sound stops, and the eat branch restarts cleanly.
			if(preIndex != PlayIndex)
			{
				PlayStart = false;
				transform.audio.Stop();
			}
			basebtnScript.onclick = false;
		}
		else if(helpbtnScript.replay_onclick) //다시하기
		{
			transform.audio.Stop();
			transform.animation.Stop();
			transform.localEulerAngles = new Vector3(0, 0, 0);
			transform.localPosition = new Vector3(0, 0, 0);
			
			transform.animation.Play (ANI_ENTER);
			transform.audio.loop = false;
			transform.audio.clip = (AudioClip)audioClips[0];
			transform.audio.Play();
			// Uses the default fade length and queue mode, unlike the other wait crossfades here.
			transform.animation.CrossFadeQueued (ANI_WAIT);
			
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT; //대기상태로.
			
			basebtnScript.onclick = false;
			basebtnScript.walk = true;
			basebtnScript.roar = false;
			basebtnScript.eat_1 = false;
			basebtnScript.walk_onClick = false;
			
			helpbtnScript.replay_onclick = false;
			
			JoyScript.defaultAngle = true;
		}
	}
	
	void StartEnterAni()
	{
		// Same entry sequence as the wait branch, called when the tracker first reports this
		// content.
		transform.audio.loop = false;
		transform.audio.clip = (AudioClip)audioClips[0];
		transform.audio.Play();
		
		transform.animation.Play(ANI_ENTER);
		animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
	}
}
