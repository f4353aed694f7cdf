/*
 * Plays one AR content piece tied to ContentID: each frame it asks the marker tracker whether that
 * content's marker is found and, if so, runs entry, wait, roar and eat animations with sound clips
 * loaded from audio_path. Update reads the tracker and GUI button scripts, CheckMenuState turns
 * button flags into a PlayIndex, and a switch on PlayIndex runs one action. PlayStart marks
 * whether the current action has started; each action returns to wait when its sound stops. Losing
 * the marker stops all animation and sound and resets the per-detection flags.
 */
using UnityEngine;

public class GlobalScript_2 : MonoBehaviour
{
	private GameObject  JoyObj = null;
	private JoyStickScript JoyScript = null;

	/// <summary>
	/// Stores a PlayIndexPart value; set by CheckMenuState from button flags and set back to wait
	/// by the action cases and by losing the marker.
	/// </summary>
	public int PlayIndex; //Play Index
	/// <summary>
	/// Per-action start flag: a case plays its animation only while this is false, then sets it;
	/// CheckMenuState resets it on every index change.
	/// </summary>
	public bool PlayStart; //Play Flag

	private bool bShowContent; //컨텐츠 본 화면. 일단 제외

	private enum PlayIndexPart
	{
		PLAY_INDEX_WAIT = 0,
		/// <summary>
		/// Walk has no case in Update's switch and reaches the empty default.
		/// </summary>
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT,
	}

	/// <summary>
	/// Indexed by position: 0 entry sound, 1 wait sound, 3 roar sound, 4 eat sound.
	/// </summary>
	private Object[] audioClips;

	//Game script number for script management 
	public int ContentID;
	public string audio_path;

	private AnimationState state;
	/// <summary>
	/// True once the local pose has been zeroed for the current detection.
	/// </summary>
	private bool bFoundMarker;
	/// <summary>
	/// True once the parent's looping sound has started for the current detection.
	/// </summary>
	private bool sound_onClick;
	private readonly string ANI_ENTER    = "enter"   ;
	private readonly string ANI_WAIT     = "wait"    ;
	private readonly string ANI_WALK     = "walk"    ;
	/// <summary>
	/// The roar action uses the animation named here; the same name gets a play-once wrap mode
	/// below.
	/// </summary>
	private readonly string ANI_ROAR     = "size"    ;
	private readonly string ANI_EAT_MEAT = "eat"     ;
	public bool initFlag = true;

	void Start ()
	{
		ValueInit();
	}

	void ValueInit()
	{
		JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
		// Needs a JoyStick-tagged object at Start; the script is only used on replay to restore
		// the default angle.
		JoyScript = JoyObj.GetComponent(typeof(JoyStickScript)) as JoyStickScript;
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		SetAnimationPlayMode();
		GetAudioClips();
		state = animation[ANI_WAIT];
	}

	void SetAnimationPlayMode()
	{
		// Every named animation must be on the Animation component. One-shot modes on entry, roar
		// and eat let the wait clip queued behind them take over when they end.
		transform.animation[ANI_ENTER].wrapMode    = WrapMode.Once        ;
		transform.animation[ANI_WAIT].wrapMode     = WrapMode.Loop        ;
		transform.animation[ANI_WALK].wrapMode     = WrapMode.Loop        ;
		transform.animation[ANI_ROAR].wrapMode     = WrapMode.Once        ;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once        ;

		// Nothing plays until the marker logic starts it.
		transform.animation.Stop();
	}

	void GetAudioClips()
	{
		// The clip indices used later assume at least five loaded clips.
		audioClips = Resources.LoadAll (audio_path);
		transform.audio.Stop ();
	}

	void Update ()
	{

		// Tagged objects are found on every frame, so GUI_base and TrackerCheck must exist
		// whenever Update runs.
		GameObject guiObj_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript stateScript = guiObj_base.GetComponent(typeof(BasebuttonScript)) as BasebuttonScript;
		CheckMarkerScript  Tracker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent(typeof(CheckMarkerScript))as CheckMarkerScript;

		// Plays the entry once per content: bStart is indexed by ContentID-1, so ContentID 2 uses
		// bStart[1], and the flag is set right after the entry starts.
		if( Tracker.markerfindFlag && Tracker.bStart[ContentID-1] == false)
		{
			stateScript.walk = true;
			StartEnterAni();
			Tracker.bStart[ContentID-1] = true;
		}

		//Check marker found  
		if(Tracker.GetFoundContentID(ContentID))
		{
			//Sound Play & Stop
			if(!sound_onClick)
			{
				// Started once per detection and looped; the else branch clears sound_onClick so a
				// later detection starts it again.
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				sound_onClick = true;
			}

			// The local pose resets only on the first found frame, and only when the tracker's
			// last content differs from this one; this content then becomes the last one.
			if(bFoundMarker == false && Tracker.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

				bFoundMarker = true;
				Tracker.preScriptNum = ContentID;
			}
			// Button and replay flags are applied before the switch so this frame already runs the
			// chosen action.
			CheckMenuState();

			switch(PlayIndex)
			{
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				// Entering wait with PlayStart false replays the entry: clip 0 once, entry
				// animation, then a one-second crossfade to wait after entry completes.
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

				// Clip 1 loops once the entry sound has ended and wait is the running animation;
				// while it loops, isPlaying keeps this from firing again.
				if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT))
				{
					transform.audio.loop = true;
					transform.audio.clip = audioClips[1] as  AudioClip;
					transform.audio.Play();

					Debug.Log("WAIT 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
				}
				break;
			case (int)PlayIndexPart.PLAY_INDEX_ROAR: 
				// Roar is over when its sound is over: with PlayStart true and silence, it
				// switches back to wait, clears the roar button flag and plays clip 1 once; the
				// wait case later loops it.
				if(PlayStart && !transform.audio.isPlaying)
				{
					transform.audio.Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					stateScript.roar = false;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = audioClips[1] as AudioClip;
					transform.audio.Play();
					Debug.Log("ROAR 1 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);

				}
				else
				{
					// Starts only the animation; the next check starts clip 3 in the same frame
					// while the roar animation is playing. Without that, the next frame would see
					// silence and end roar at once.
					if(!PlayStart)
					{
						animation.CrossFade(ANI_ROAR  , 1.0f);
						animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
						
						Debug.Log("ROAR 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
					}
					
					if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_ROAR))
					{
						transform.audio.loop = false;
						transform.audio.clip = audioClips[3] as  AudioClip;
						transform.audio.Play();
						
						Debug.Log("ROAR 3 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
					}
					
					// Clears the roar button flag once the roar animation has handed over to wait,
					// even if clip 3 is still playing.
					if(PlayStart && !transform.animation.IsPlaying(ANI_ROAR))
					{
						stateScript.roar = false;
						Debug.Log("ROAR 4 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
					}
					break;
				}
				break;
			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT: 
				// Eat ends when clip 4 ends, switching back to wait with clip 1 played once and
				// the eat button flag cleared.
				if(PlayStart && !transform.audio.isPlaying)
				{
					transform.audio.Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = audioClips[1] as AudioClip;
					transform.audio.Play();
					stateScript.eat_1 = false;
					Debug.Log("MEAT 1 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
				}
				else
				{
					// Eat starts its animation and clip 4 together, so the next frame finds audio
					// playing and stays in this branch until the clip finishes.
					if(!PlayStart)
					{
						animation.CrossFade(ANI_EAT_MEAT  , 1.0f);
						transform.audio.loop = false;
						transform.audio.clip = audioClips[4] as AudioClip;
						transform.audio.Play();
						animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
						Debug.Log("MEAT 2 UGLOG PlayIndex : " + PlayStart + " PlayIndex " + PlayIndex);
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
			// Marker lost: PlayIndex goes back to wait and all sound and animation stop. PlayStart
			// is not touched, so whether the wait intro replays on the next detection depends on
			// its last value.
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
		// Presses reach this script as flags on the button script; setting onclick false consumes
		// each press.
		GameObject guiObj_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript stateScript = guiObj_base.GetComponent(typeof(BasebuttonScript)) as BasebuttonScript;

		GameObject guiObj_event = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript event_bt_Script = guiObj_event.GetComponent(typeof(Help_ExitScript)) as Help_ExitScript;

		int prePlayIndex = PlayIndex;
		
		if(stateScript.onclick)
		{
			// Priority when walk is set: eat_1, then roar, then walk. Example: roar alone gives
			// ROAR; eat_1 and roar together give EAT_MEAT. With walk false the index does not
			// change.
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
			
			// Only a real change restarts: pressing the action already running leaves PlayStart
			// and its sound alone.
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
			// Replay is checked only when no press is pending this frame. It restores the pose,
			// replays entry with clip 0, returns to wait and resets the button flags and joystick
			// angle.
			transform.audio.Stop();
			transform.animation.Stop();
			
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			transform.animation.Play(ANI_ENTER);
			transform.audio.loop = false;
			transform.audio.clip = audioClips[0] as AudioClip;
			transform.audio.Play();
			// Queued with the default fade length and queue mode.
			transform.animation.CrossFadeQueued(ANI_WAIT);
			
			// PlayStart keeps its value, so if it is true the wait case skips its intro and just
			// loops clip 1 after clip 0 ends.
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
		// Same entry sequence as the wait intro, run from Update the first time this content's
		// marker is seen.
		transform.audio.loop = false;
		transform.audio.clip = audioClips[0] as AudioClip;
		transform.audio.Play();	
		transform.animation.Play(ANI_ENTER);	
		animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers);
	}
}
