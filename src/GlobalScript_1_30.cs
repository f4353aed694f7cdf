/*
 * Shows and animates this object only while the stored target number equals 10. Start reads that
 * number from PlayerPrefs, hides all renderers and colliders beneath it, loops the wait clip and
 * stops both audio sources. Update then runs the wait loop, the parent's background sound and a
 * looping voice while the number matches, and otherwise hides the object and resets its state.
 */
using UnityEngine;

public class GlobalScript_1_30 : MonoBehaviour {

	public int PlayIndex;
	public int SubPlayIndex;
	public bool PlayStart;
	Object[] audioClips;
	public int ContentID;
	public string audio_path;
	AnimationState state;

	public int targetNum;

	readonly string ANI_WAIT = "wait";
	readonly string ANI_WAIT_1 = "wait";
	readonly string ANI_THREAT = "threat";
	readonly string ANI_PLAY_WAIT = "play_wait";
	readonly string ANI_PLAY_1 = "play_1";
	readonly string ANI_PLAY_2 = "paly_2";
	readonly string ANI_PLAY_3 = "play_3";
	readonly string ANI_HABITAT = "habitat";
	readonly string ANI_HABITAT_ENG = "habitat_eng";
	enum PlayIndexPart{
		PLAY_INDEX_WAIT,
		PLAY_INDEX_THREAT,
		PLAY_INDEX_PLAY,
		PLAY_INDEX_EVENT,
		PLAY_INDEX_HABITAT
	};
	void Start () {
		ValueInit ();
	}
	
	void ValueInit()
	{
		// Read only once here; a missing key returns 0, which can never match 10.
		targetNum = PlayerPrefs.GetInt("TargetNum");
		SetRenderControl (false);
		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;
		SetAnimationPlayMode ();
		GetAudioClips ();
		state = animation[ANI_WAIT];
	}
	void SetAnimationPlayMode()
	{
		transform.animation [ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.animation.Stop ();
		
	}
	void GetAudioClips()
	{
		audioClips = Resources.LoadAll (audio_path);
		transform.audio.Stop ();
		transform.parent.audio.loop = true;
		transform.parent.audio.Stop ();
	}
	void Update () 
	{
		if(targetNum == 10)
		{
			if(PlayIndex != (int)PlayIndexPart.PLAY_INDEX_EVENT && !transform.parent.audio.isPlaying)
			{
				transform.parent.audio.Play();
			}
			SetRenderControl(true);
			switch(PlayIndex)
			{
			case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				if(!PlayStart)
				{
					// Prevents Play from restarting the clip every frame; the else branch clears
					// it for the next showing.
					PlayStart = true;
					state = animation[ANI_WAIT_1];
					transform.animation.Play(ANI_WAIT_1);
				}
				if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT_1))
				{
					transform.audio.loop = true;
					// The second loaded asset is used, so audio_path needs at least two assets and
					// the second must be an AudioClip.
					transform.audio.clip = (AudioClip)audioClips[1];
					transform.audio.Play();
				}
				break;
			default:
				break;
			}
		}
		else
		{
			// Hides the object and its active descendants again, and disables their colliders.
			SetRenderControl(false);
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			SubPlayIndex = 0;
			PlayStart = false;
			transform.animation.Stop();
			transform.audio.Stop();
		}
	}
	void SetRenderControl(bool flag)
	{
		// Covers this object as well as its active children, and runs each frame from Update.
		Renderer[] renderers = transform.GetComponentsInChildren<Renderer> ();
		foreach(Renderer renderer in renderers)
		{
			renderer.enabled = flag;
		}
		Collider[] colliders = GetComponentsInChildren<Collider> ();
		foreach( Collider collider in colliders )
		{
			collider.enabled = flag;
		}
	}
}
