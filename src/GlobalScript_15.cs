/*
 * Drives one AR content piece: each frame it checks a marker tracker, and while this ContentID's
 * marker is found it plays entry, wait, roar and eat animations with matching sound clips. Update
 * reads shared state from the tracker and the GUI button script, lets CheckMenuState turn button
 * flags into a PlayIndex, then runs the switch case for that index. PlayIndex and PlayStart form a
 * small state machine: a case starts its action once while PlayStart is false, and returns to wait
 * when the action's sound ends. Losing the marker stops all sound and animation.
 */
using UnityEngine;

public class GlobalScript_15 : MonoBehaviour
{
	private GameObject  JoyObj = null;
	private JoyStickScript JoyScript = null;

	/// <summary>
	/// Holds a PlayIndexPart value as an int; CheckMenuState and the action cases change it, and
	/// losing the marker resets it to wait.
	/// </summary>
	public int PlayIndex; //Play Index
	/// <summary>
	/// False means the case for the current PlayIndex has not started its action yet; the case sets
	/// it true on its first frame, and CheckMenuState clears it whenever PlayIndex changes.
	/// </summary>
	public bool PlayStart; //Play Flag

	private bool bShowContent; //컨텐츠 본 화면. 일단 제외

	private enum PlayIndexPart
	{
		PLAY_INDEX_WAIT = 0,
		/// <summary>
		/// No switch case handles walk, so this index reaches the empty default and Update does
		/// nothing for it.
		/// </summary>
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT,
	}

	/// <summary>
	/// Loaded from audio_path at start; index 0 is the entry sound, 1 the wait sound, 3 the roar
	/// sound and 4 the eat sound.
	/// </summary>
	private Object[] audioClips;

	//Game script number for script management 
	public int ContentID;
	public string audio_path;

	private AnimationState state;
	/// <summary>
	/// Set on the first found frame so the transform is zeroed once per detection; cleared when the
	/// marker is lost.
	/// </summary>
	private bool bFoundMarker;
	/// <summary>
	/// Keeps the parent's looping audio from being restarted every frame while the marker stays
	/// found.
	/// </summary>
	private bool sound_onClick;
	private readonly string ANI_ENTER    = "enter"   ;
	private readonly string ANI_WAIT     = "wait"    ;
	private readonly string ANI_WALK     = "walk"    ;
	private readonly string ANI_ROAR     = "roar"    ;
	private readonly string ANI_EAT_MEAT = "eat"     ;
	/// <summary>
	/// Public flag cleared the first time the wait intro starts.
	/// </summary>
	public bool initFlag = true;

	void Start ()
	{
		ValueInit();
	}

	void ValueInit()
	{
		JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
		// A JoyStick-tagged object must exist when Start runs; the script is kept only to reset
		// its angle on replay.
		JoyScript = JoyObj.GetComponent(typeof(JoyStickScript)) as JoyStickScript;
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		SetAnimationPlayMode();
		GetAudioClips();
		state = animation[ANI_WAIT];
	}

	void SetAnimationPlayMode()
	{
		// Each named clip must exist on the Animation component. Entry, roar and eat play once so
		// the queued wait crossfade can follow them; wait and walk loop.
		transform.animation[ANI_ENTER].wrapMode    = WrapMode.Once        ;
		transform.animation[ANI_WAIT].wrapMode     = WrapMode.Loop        ;
		transform.animation[ANI_WALK].wrapMode     = WrapMode.Loop        ;
		transform.animation[ANI_ROAR].wrapMode     = WrapMode.Once        ;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once        ;

		// Stopping here keeps any clip from playing before the marker logic starts it.
		transform.animation.Stop();
	}

	void GetAudioClips()
	{
		// The folder contents alone decide the length and order.
		audioClips = Resources.LoadAll (audio_path);
		transform.audio.Stop ();
	}

	void Update ()
	{

		// The GUI and tracker objects are looked up by tag every frame, so each tagged object must
		// exist while this runs.
		GameObject guiObj_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript stateScript = guiObj_base.GetComponent(typeof(BasebuttonScript)) as BasebuttonScript;
		CheckMarkerScript  Tracker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent(typeof(CheckMarkerScript))as CheckMarkerScript;

		// ContentID is 1-based here: ContentID 1 uses bStart[0]. Setting the flag after
		// StartEnterAni makes the entry play only once per content, however many frames the marker
		// stays in view.
		if( Tracker.markerfindFlag && Tracker.bStart[ContentID-1] == false)
		{
			stateScript.walk = true; // 공룡이 등장시 버튼 상태를 바꾸는 역할.
			StartEnterAni();
			Tracker.bStart[ContentID-1] = true;
		}

		//Check marker found  
		if(Tracker.GetFoundContentID(ContentID))
		{
			//Sound Play & Stop
			if(!sound_onClick)
			{
				// The parent's looping sound starts once per detection; the else branch below
				// clears sound_onClick so it starts again after the marker is lost and found.
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				sound_onClick = true;
			}

			// Zeroes the local pose only when this content was not the last one the tracker
			// reported, and records itself as that last one.
			if(bFoundMarker == false && Tracker.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

				bFoundMarker = true;
				Tracker.preScriptNum = ContentID;
			}
			// Runs before the switch so a button press or replay in this frame already picks the
			// case below.
			CheckMenuState();

			switch(PlayIndex)
			{
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				// First frame in wait: play the entry animation with clip 0 once, then crossfade
				// into wait over one second once entry completes.
				if(!PlayStart)
				{
					PlayStart = true;
					initFlag = false;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = audioClips[0] as AudioClip;
					transform.audio.Play();
					
					transform.animation.Play(ANI_ENTER);						
					transform.animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);

					Debug.Log("WAIT 1 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
				}

				// Once the one-shot sound ends and wait is running, clip 1 loops; while it loops,
				// isPlaying stays true and this block does not rerun.
				if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT))
				{
					transform.audio.loop = true;
					transform.audio.clip = audioClips[1] as  AudioClip;
					transform.audio.Play();

					Debug.Log("WAIT 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);

				}
				break;
			case (int)PlayIndexPart.PLAY_INDEX_ROAR: 
				// Roar ends when its sound ends, not its animation: once clip 3 stops with
				// PlayStart true, this branch returns to wait with clip 1 played once, and the
				// wait case then loops clip 1 after it finishes.
				if(PlayStart && !transform.audio.isPlaying)
				{
					transform.audio.Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = audioClips[1] as AudioClip;
					transform.audio.Play();
					stateScript.roar = false;
					Debug.Log("ROAR 1 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
				}
				else
				{
					// Roar starts with its sound in the same frame, so the next frame finds audio
					// playing and stays in this branch until clip 3 ends.
					if(!PlayStart)
					{
						animation.CrossFade(ANI_ROAR , 1.0f);
						transform.audio.loop = false;
						transform.audio.clip = audioClips[3] as  AudioClip;
						transform.audio.Play();
						animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
						Debug.Log("ROAR 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
					}

					
					break;
				}
				break;
			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT: 
				// As with roar, the action ends when the eat sound stops, and the eat button flag
				// is cleared on the way back to wait.
				if(PlayStart && !transform.audio.isPlaying)
				{
					transform.audio.Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					stateScript.eat_1 = false;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = audioClips[1] as AudioClip;
					transform.audio.Play();
				}
				else
				{
					// Eat starts only its animation here; the check below starts clip 4 in the
					// same frame while eat is playing. If no sound were playing on the next frame,
					// the branch above would end the action at once.
					if(!PlayStart)
					{
						animation.CrossFade(ANI_EAT_MEAT , 1.0f);
						animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
					}

					if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_EAT_MEAT))
					{
						transform.audio.loop = false;
						transform.audio.clip = audioClips[4] as  AudioClip;
						transform.audio.Play();
					}

					// Clears the eat button flag once the eat animation has handed over to wait,
					// even while clip 4 may still be playing.
					if(PlayStart && !transform.animation.IsPlaying(ANI_EAT_MEAT))
					{
						stateScript.eat_1 = false;
					}
					break;
				}
				break;

			default : 

				break;
			}
		}
		else
		{
			// Marker lost: everything stops and the per-detection flags reset. PlayStart is left
			// as it is, so the wait intro runs again on the next detection only if it is still
			// false.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			transform.animation.Stop();
			transform.audio.Stop();
			transform.parent.audio.Stop();
			sound_onClick = false;
		}
	}

	void CheckMenuState()
	{
		// Presses arrive as flags on the button script; setting onclick false below consumes each
		// press so it is handled once.
		GameObject guiObj_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript stateScript = guiObj_base.GetComponent(typeof(BasebuttonScript)) as BasebuttonScript;

		GameObject guiObj_event = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript event_bt_Script = guiObj_event.GetComponent(typeof(Help_ExitScript)) as Help_ExitScript;

		int prePlayIndex = PlayIndex;
		
		// With walk set, eat_1 wins over roar, and roar over plain walk; if walk is false
		// PlayIndex stays as it was. Example: eat_1 and roar both true gives EAT_MEAT.
		if(stateScript.onclick)
		{
			if(stateScript.walk)
			{
				if(stateScript.eat_1)
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				}
				else if(stateScript.roar)
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				}
				else
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
				}
			}

			// A new index makes its case start fresh, with PlayStart false and the current clip
			// stopped; pressing the action already running leaves it alone.
			if(prePlayIndex != PlayIndex)
			{
				PlayStart = false;
				transform.audio.Stop();
				Debug.Log("DIFF 1 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
			}
			stateScript.onclick = false;
		}
		else if(event_bt_Script.replay_onclick)
		{
			// Replay is only checked when no button press is pending in this frame; it replays the
			// entry with clip 0, returns to wait and resets the button flags and the joystick
			// angle.
			transform.audio.Stop();
			transform.animation.Stop();
			
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			transform.animation.Play(ANI_ENTER);
			transform.audio.loop = false;
			transform.audio.clip = audioClips[0] as AudioClip;
			transform.audio.Play();
			// Queued with the default fade length and queue mode, unlike the one-second queued
			// fade used elsewhere.
			transform.animation.CrossFadeQueued(ANI_WAIT);
			
			// PlayStart is not cleared, so if it is already true the wait case skips its own intro
			// and only loops clip 1 after clip 0 ends.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			stateScript.onclick = false;
			stateScript.walk = true;
			stateScript.roar = false;
			stateScript.eat_1 = false;
			stateScript.walk_onClick = false;
			event_bt_Script.replay_onclick = false;
			JoyScript.defaultAngle = true;
		}
	}

	void StartEnterAni()
	{
		// Called once per content from Update: clip 0 and the entry animation start together, with
		// wait queued to follow.
		transform.audio.loop = false;
		transform.audio.clip = audioClips[0] as AudioClip;
		transform.audio.Play();	
		transform.animation.Play(ANI_ENTER);	
		animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers);
	}
}
