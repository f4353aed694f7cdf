/*
 * Runs one marker-bound AR content piece: while the tracker reports this ContentID's marker, it
 * plays entry, wait, roar and eat animations and their sound clips, and stops both when the marker
 * is lost. Each Update fetches the tracker and GUI scripts by tag, applies button presses through
 * CheckMenuState, then runs the switch case for PlayIndex. An action case starts once while
 * PlayStart is false and returns to wait when its sound has finished. Roar and eat start their
 * animation first and their sound from a follow-up check in the same frame.
 */
using UnityEngine;

public class GlobalScript_3 : MonoBehaviour
{
	private GameObject  JoyObj = null;
	private JoyStickScript JoyScript = null;

	/// <summary>
	/// A PlayIndexPart value kept as an int; wait is 0.
	/// </summary>
	public int PlayIndex; //Play Index
	/// <summary>
	/// False until the current PlayIndex case has started; cleared by CheckMenuState on each index
	/// change.
	/// </summary>
	public bool PlayStart; //Play Flag

	private bool bShowContent; //컨텐츠 본 화면. 일단 제외

	private enum PlayIndexPart
	{
		PLAY_INDEX_WAIT = 0,
		/// <summary>
		/// Walk has no case of its own; the switch's default leaves it idle.
		/// </summary>
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT,
	}

	/// <summary>
	/// Positions matter: 0 entry, 1 wait, 3 roar, 4 eat.
	/// </summary>
	private Object[] audioClips;

	//Game script number for script management 
	public int ContentID;
	public string audio_path;

	private AnimationState state;
	/// <summary>
	/// Guards the one-time pose reset per detection.
	/// </summary>
	private bool bFoundMarker;
	/// <summary>
	/// Guards the one-time start of the parent's looping sound per detection.
	/// </summary>
	private bool sound_onClick;
	private readonly string ANI_ENTER    = "enter"   ;
	private readonly string ANI_WAIT     = "wait"    ;
	private readonly string ANI_WALK     = "walk"    ;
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
		// The JoyStick-tagged object must exist at Start; its script is touched only on replay.
		JoyScript = JoyObj.GetComponent(typeof(JoyStickScript)) as JoyStickScript;
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		SetAnimationPlayMode();
		GetAudioClips();
		state = animation[ANI_WAIT];
	}

	void SetAnimationPlayMode()
	{
		// Each named clip must exist on the Animation component. Once modes let the queued
		// crossfade to wait follow entry, roar and eat.
		transform.animation[ANI_ENTER].wrapMode    = WrapMode.Once        ;
		transform.animation[ANI_WAIT].wrapMode     = WrapMode.Loop        ;
		transform.animation[ANI_WALK].wrapMode     = WrapMode.Loop        ;
		transform.animation[ANI_ROAR].wrapMode     = WrapMode.Once        ;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once        ;

		transform.animation.Stop();
	}

	void GetAudioClips()
	{
		// Clips 0, 1, 3 and 4 are used, so the folder needs five or more.
		audioClips = Resources.LoadAll (audio_path);
		transform.audio.Stop ();
	}

	void Update ()
	{

		GameObject guiObj_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript stateScript = guiObj_base.GetComponent(typeof(BasebuttonScript)) as BasebuttonScript;
		// Looked up by tag each frame; all three tagged objects must exist.
		CheckMarkerScript  Tracker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent(typeof(CheckMarkerScript))as CheckMarkerScript;

		// First sighting per content: bStart[ContentID-1] records it, e.g. ContentID 3 uses
		// bStart[2], so the entry plays once however long the marker stays.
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
				// Looping parent sound, started once per detection and restarted after the marker
				// is lost and found again.
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				sound_onClick = true;
			}

			// Zeroes rotation and position on the first found frame when another content was the
			// tracker's last, then claims that slot.
			if(bFoundMarker == false && Tracker.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

				bFoundMarker = true;
				Tracker.preScriptNum = ContentID;
			}
			// Runs first so a press in this frame changes the case below.
			CheckMenuState();

			switch(PlayIndex)
			{
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				// Fresh wait: clip 0 once with the entry animation, then wait crossfades in after
				// entry completes.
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
				}
				
				// After clip 0 ends and wait is playing, clip 1 loops and keeps isPlaying true.
				if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT))
				{
					transform.audio.loop = true;
					transform.audio.clip = audioClips[1] as  AudioClip;
					transform.audio.Play();
				}
				break;
			case (int)PlayIndexPart.PLAY_INDEX_ROAR: 
				// Silence after start means the roar sound is done: back to wait with the roar
				// flag cleared and clip 1 played once.
				if(PlayStart && !transform.audio.isPlaying)
				{
					transform.audio.Stop();
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					stateScript.roar = false;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = audioClips[1] as AudioClip;
					transform.audio.Play();
				}
				else
				{
					// Animation first; the check below starts clip 3 in this same frame while roar
					// plays, so the next frame does not see silence and end roar early.
					if(!PlayStart)
					{
						animation.CrossFade(ANI_ROAR  , 1.0f);
						animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers, PlayMode.StopSameLayer);

						PlayStart = true;
					}

					if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_ROAR))
					{
						transform.audio.loop = false;
						transform.audio.clip = audioClips[3] as  AudioClip;
						transform.audio.Play();
					}
					
					// Roar's button flag clears when the roar animation gives way to wait,
					// possibly before clip 3 has ended.
					if(PlayStart && !transform.animation.IsPlaying(ANI_ROAR))
					{
						stateScript.roar = false;
					}
					break;
				}
				break;
			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT: 
				// Eat ends when clip 4 ends, with the same return to wait as roar.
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
					// Same order as roar: the eat animation now, clip 4 from the check below in
					// the same frame.
					if(!PlayStart)
					{
						animation.CrossFade(ANI_EAT_MEAT  , 1.0f);
						animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
					}

					if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_EAT_MEAT))
					{
						transform.audio.loop = false;
						transform.audio.clip = audioClips[4] as  AudioClip;
						transform.audio.Play();
					}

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
			// Marker lost: stop sound and animation, reset PlayIndex and the per-detection flags;
			// PlayStart keeps its value.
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
		GameObject guiObj_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript stateScript = guiObj_base.GetComponent(typeof(BasebuttonScript)) as BasebuttonScript;

		GameObject guiObj_event = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript event_bt_Script = guiObj_event.GetComponent(typeof(Help_ExitScript)) as Help_ExitScript;

		// Kept to detect whether this press changed the action.
		int prePlayIndex = PlayIndex;
		
		if(stateScript.onclick)
		{
			// With walk set, eat_1 beats roar and roar beats walk. Example: eat_1 and roar both
			// false gives WALK, which has no case and does nothing. With walk false nothing
			// changes.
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
			
			// A changed index restarts its case; repeating the same action leaves it running.
			if(prePlayIndex != PlayIndex)
			{
				PlayStart = false;
				transform.audio.Stop();
			}
			// Consumes the press so it is handled once.
			stateScript.onclick = false;
		}
		else if(event_bt_Script.replay_onclick)
		{
			// Only reached when no press is pending: replay resets the pose, plays entry with clip
			// 0, queues wait with default settings and resets the button flags and joystick angle.
			transform.audio.Stop();
			transform.animation.Stop();
			
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			transform.animation.Play(ANI_ENTER);
			transform.audio.loop = false;
			transform.audio.clip = audioClips[0] as AudioClip;
			transform.audio.Play();
			transform.animation.CrossFadeQueued(ANI_WAIT);
			
			// PlayStart is left alone; if true, the wait case skips its intro and loops clip 1
			// after clip 0.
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
		// Entry for the first sighting: clip 0, entry animation, then wait after a one-second
		// queued crossfade.
		transform.audio.loop = false;
		transform.audio.clip = audioClips[0] as AudioClip;
		transform.audio.Play();	
		transform.animation.Play(ANI_ENTER);	
		animation.CrossFadeQueued(ANI_WAIT , 1.0f , QueueMode.CompleteOthers);
	}
}
