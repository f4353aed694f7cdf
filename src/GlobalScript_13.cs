/*
 * Animates one marker-tracked content. It polls, by tag, a marker checker, a button panel and a
 * help/exit panel, and maps their flags onto enter, wait, roar and eat animations paired with
 * clips loaded from audio_path. Start sets wrap modes and loads the clips. Update plays enter once
 * per ContentID when tracking starts. While this content is found, Update keeps the parent's sound
 * looping, resets the pose once, applies menu input through CheckMenuState, and advances the
 * PlayIndex/PlayStart state machine. When the content is not found, everything is stopped.
 */
using UnityEngine;

public class GlobalScript_13 : MonoBehaviour
{
	/// <summary>
	/// Holds a PlayIndexPart value; the switch in Update acts on it, and it falls back to WAIT
	/// after an action's sound ends or when tracking is lost.
	/// </summary>
	public int PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
	/// <summary>
	/// Launch guard: the current PlayIndex branch runs its start step only while this is false,
	/// then sets it true.
	/// </summary>
	public bool PlayStart = false;
	
	private GameObject JoyObj;
	private JoyStickScript JoyScript;
	private bool bShowContent;
	
	/// <summary>
	/// Indexed by position: 0 enter sound, 1 wait loop, 3 roar (ROAR+1), 4 eat (EAT_MEAT+1).
	/// </summary>
	private Object[] audioClips;
	
	/// <summary>
	/// 1-based index into CMS.bStart; ContentID 1 maps to bStart[0].
	/// </summary>
	public int ContentID;
	public string audio_path;
	
	private AnimationState state;

	private readonly string ANI_ENTER = "enter";
	private readonly string ANI_WAIT = "wait";
	private readonly string ANI_WALK = "walk";
	private readonly string ANI_ROAR = "roar";
	private readonly string ANI_EAT_MEAT = "eat";
	private bool bFoundMarker;
	/// <summary>
	/// Guards the parent's looping audio so it is started once per find rather than every frame.
	/// </summary>
	private bool sound_onClick;
	
	public bool initFlag = true;
	/// <summary>
	/// Clip indexes are derived from these values, so reordering them changes which sound plays.
	/// </summary>
	private enum PlayIndexPart
	{
		PLAY_INDEX_WAIT = 0,
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT,
	}

	// Use this for initialization
	void Start ()
	{
		ValueInit();
	}
	
	void ValueInit()
	{
		JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript>();
		
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;
		
		SetAnimationPlayMode();
		GetAudioClips();
		state = animation[ANI_WAIT];
	}
	
	/// <summary>
	/// Once-only clips end and let the queued wait take over; wait and walk loop.
	/// </summary>
	void SetAnimationPlayMode()
	{
		transform.animation[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.animation[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.animation[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.animation[ANI_ROAR].wrapMode = WrapMode.Once;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		transform.animation.Stop();
	}
	
	void GetAudioClips()
	{
		audioClips = Resources.LoadAll(audio_path);
		
		transform.audio.Stop();
	}
	
	void Update()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript bBS = obj.GetComponent<BasebuttonScript>();
		
		GameObject objChecker = GameObject.FindGameObjectWithTag("TrackerCheck");
		CheckMarkerScript CMS = objChecker.GetComponent<CheckMarkerScript>();
		
		// The per-content bStart flag makes this enter sequence a one-time event for this
		// ContentID.
		if(CMS.markerfindFlag && CMS.bStart[ContentID - 1] == false)
		{
			bBS.walk = true;
			
			StartEnterAni();

			CMS.bStart[ContentID - 1] = true;
		}
		
		if(CMS.GetFoundContentID(ContentID))
		{
			if(sound_onClick == false)
			{
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				
				sound_onClick = true;
			}
			
			// Snaps the model back to its local origin once per find, unless the checker last
			// positioned this same content.
			if(bFoundMarker == false && CMS.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				transform.localPosition = new Vector3(0f, 0f, 0f);
				bFoundMarker = true;
			
				CMS.preScriptNum = ContentID;
			}
			// Must run before the switch so a new selection clears PlayStart in time for its
			// branch to launch on this frame.
			CheckMenuState();
			
			switch(PlayIndex)
			{
			case (int)PlayIndexPart.PLAY_INDEX_WAIT :
				// Starts enter with clip 0 and queues wait to blend in over one second after enter
				// is done.
				if(PlayStart == false)
				{
					PlayStart = true;

					initFlag = false;
					
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT];
					transform.audio.Play();
					
					transform.animation.Play(ANI_ENTER);
					transform.animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
				}

				// When the enter sound is over and wait is playing, clip 1 is set looping;
				// repeated each frame.
				if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_WAIT) == true)
				{
					transform.audio.loop = true;
					transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT + 1];
					transform.audio.Play();
				}
				break;
			
			case (int)PlayIndexPart.PLAY_INDEX_ROAR :
				// Silent audio after launch means the roar sound has ended; the content goes back
				// to WAIT with PlayStart still true, so only clip 1 plays and enter is not
				// replayed.
				if(PlayStart == true && transform.audio.isPlaying == false)
				{
					transform.audio.Stop();
					
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					bBS.roar = false;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT + 1];
					transform.audio.Play();
				}
				else
				{
					// Example: after the press frame, PlayStart is false, so roar crossfades in
					// over one second, wait is queued behind it, and clip 3 starts while roar is
					// playing.
					if(PlayStart == false)
					{
						animation.CrossFade(ANI_ROAR, 1.0f);
						animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);

						PlayStart = true;
					}
					if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_ROAR) == true)
					{
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_ROAR + 1];
						transform.audio.Play();
					}
					// roar is cleared once the animation has stopped, independent of the sound.
					if(PlayStart == true && transform.animation.IsPlaying(ANI_ROAR) == false)
					{
						bBS.roar = false;
					}
				}
				break;
				
			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT :
				// Mirrors the roar branch with eat_1, clip 4 and the eat animation.
				if(PlayStart == true && transform.audio.isPlaying == false)
				{
					transform.audio.Stop();
					
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
					bBS.eat_1 = false;
					state = animation[ANI_WAIT];
					transform.audio.loop = false;
					transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT + 1];
					transform.audio.Play();
				}
				else
				{
					if(PlayStart == false)
					{
						// Eat blends in over 1.5 seconds here, half a second longer than roar.
						animation.CrossFade(ANI_EAT_MEAT, 1.5f);
						animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						
						PlayStart = true;
					}
					if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_EAT_MEAT) == true)
					{
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_EAT_MEAT + 1];
						transform.audio.Play();
					}
					if(PlayStart == true && transform.animation.IsPlaying(ANI_EAT_MEAT) == false)
					{
						bBS.eat_1 = false;
					}
				}
				break;
			}
		}
		else
		{
			// Leaves PlayStart as it was, so a later find replays enter in the WAIT branch only if
			// PlayStart is false by then.
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			bFoundMarker = false;
			transform.animation.Stop();
			transform.audio.Stop();
			transform.parent.audio.Stop();
			
			sound_onClick = false;
		}
	}
	
	/// <summary>
	/// Reads one pending click and resets onclick. eat_1 outranks roar, and with neither set WALK
	/// is chosen; nothing changes unless walk is true. A changed PlayIndex clears PlayStart and
	/// stops the current sound.
	/// </summary>
	void CheckMenuState()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript bBS = obj.GetComponent<BasebuttonScript>();
		
		GameObject obj_event = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript Help_eS = obj_event.GetComponent<Help_ExitScript>();
		
		int tmp = PlayIndex;
		
		if(bBS.onclick == true)
		{
			if(bBS.walk == true)
			{
				if(bBS.eat_1 == true)
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				}
				else
				{
					if(bBS.roar == true)
					{
						PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
					}
					else
					{
						PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
					}
				}
			}
			
			if(tmp != PlayIndex)
			{
				PlayStart = false;
				transform.audio.Stop();
			}
			
			bBS.onclick = false;
		}
		else if(Help_eS.replay_onclick == true)
		{
			// Replay, reached only without a click, restarts enter from the local origin, returns
			// to WAIT and resets the panel flags to their walk-only state.
			transform.audio.Stop();
			transform.animation.Stop();
			
			transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			transform.localPosition = new Vector3(0f, 0f, 0f);
			transform.animation.Play(ANI_ENTER);
			transform.audio.loop = false;
			transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT];
			transform.audio.Play();
			transform.animation.CrossFadeQueued(ANI_WAIT);
			
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			
			bBS.onclick = false;
			bBS.walk = true;
			bBS.roar = false;
			bBS.eat_1 = false;
			bBS.walk_onClick = false;
			
			Help_eS.replay_onclick = false;
			JoyScript.defaultAngle = true;
		}
	}
	
	/// <summary>
	/// Used when tracking first begins; it does not set PlayStart, so the WAIT branch may start
	/// enter again on the same frame.
	/// </summary>
	void StartEnterAni()
	{
		transform.audio.loop = false;
		transform.audio.clip = (AudioClip)audioClips[(int)PlayIndexPart.PLAY_INDEX_WAIT];
		transform.audio.Play();
	
		transform.animation.Play(ANI_ENTER);
		animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
	}
}
