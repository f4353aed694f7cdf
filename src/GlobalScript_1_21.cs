/*
 * Shows this object and its children only while the "TargetNum" value from PlayerPrefs equals 1,
 * and hides them otherwise. While shown, each Update keeps the looping "wait" animation, a looped
 * clip and, outside the event state, the parent's audio playing. While hidden, it stops its own
 * animation and audio and resets PlayIndex, SubPlayIndex and PlayStart so the next match starts
 * over.
 */
using UnityEngine;

public class GlobalScript_1_21 : MonoBehaviour {//strawberry stick
	// GlobalScript_1_21 [ Script ]
	// strawberry stick

	// PlayIndex 값에 자료형으로 상태값을 가지고 있는다.
	public int PlayIndex = 0;
	public int SubPlayIndex = 0;

	// PlayIndex 부분에 세부분류 인덱스 enum
	private enum PlayIndexPart {
		PLAY_INDEX_WAIT = 0,
		PLAY_INDEX_THREAT = 1,
		PLAY_INDEX_PLAY = 2,
		PLAY_INDEX_EVENT = 3,

		PLAY_INDEX_HABITAT = 4,
	};

	public bool PlayStart = false;

	private Object[] audioClips;
	public int ContentID;
	public string audio_path;

	AnimationState state;

	public int targetNum;

	private readonly string ANI_WAIT = "wait";
	private readonly string ANI_WAIT_1 = "wait";
	private readonly string ANI_THREAT = "threat";
	private readonly string ANI_PLAY_WAIT = "play_wait";
	private readonly string ANI_PLAY_1 = "play_1";
	private readonly string ANI_PLAY_2 = "paly_2";			//오타
	private readonly string ANI_PLAY_3 = "play_3";

	private readonly string ANI_HABITAT = "habitat";
	private readonly string ANI_HABITAT_ENG = "habitat_eng";


	void Start () {
		ValueInit ();
	}

	void ValueInit(){
		// PlayerPrefs.GetInt returns 0 for a missing key, and 0 never equals 1, so the model then
		// stays hidden.
		targetNum = PlayerPrefs.GetInt("TargetNum");

		SetRenderControl (false);

		PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
		PlayStart = false;

		SetAnimationPlayMode ();

		GetAudioClips ();

		state = animation [ANI_WAIT];
	}

	void SetAnimationPlayMode(){
		// ANI_WAIT_1 names the same clip, so this Loop mode keeps the animation played in Update
		// running past one cycle, along with the audio check tied to it.
		transform.animation[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.animation.Stop ();
	}

	void GetAudioClips(){
		//사운드 읽어오기
		audioClips = Resources.LoadAll(audio_path);

		transform.audio.Stop();

		transform.parent.audio.loop = true;
		transform.parent.audio.Stop ();
	}

	// Update is called once per frame
	void Update () {

		if(targetNum == 1){

			//이벤트 상태가 아닐 때
			if(PlayIndex != (int)PlayIndexPart.PLAY_INDEX_EVENT 
			   && !transform.parent.audio.isPlaying)
				transform.parent.audio.Play ();


			//랜더링 하고 있을 때 콜라이더 없을 때 UnityEngine.Debug.Log("No Collider found.") 떠서 설정처리.
			SetRenderControl (true);

			switch (PlayIndex)
			{
				// 모델 차례대로 돌아다니기 - 제일 먼저 보이는 Idle 부분
				case (int)PlayIndexPart.PLAY_INDEX_WAIT:

				// PlayStart makes Play run once per visible period; the else branch clears it, so
				// showing the model again restarts the animation.
				if(!PlayStart){
					PlayStart = true;

					state = animation[ANI_WAIT_1];
					transform.animation.Play(ANI_WAIT_1);

				}

				if(!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT_1)){
					transform.audio.loop = true;
					// audio_path must load at least two objects and the second must be an
					// AudioClip, or this index or cast throws.
					transform.audio.clip = (AudioClip)audioClips[1];
					transform.audio.Play();
				}

				break;

			}// switch
		}
		else{
			SetRenderControl (false);

			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			SubPlayIndex = 0;
			PlayStart = false;

			transform.animation.Stop ();
			transform.audio.Stop();
		}


	}

	void SetRenderControl(bool flag) {
		// Both searches cover this object itself as well as its descendants.
		Renderer[] rendererComponents = transform.GetComponentsInChildren<Renderer>();
		foreach (Renderer component in rendererComponents) {
			component.enabled = flag;
		}

		Collider[] colliderComponents = GetComponentsInChildren<Collider>();
		foreach (Collider component in colliderComponents) {
			component.enabled = flag;
		}
	}
}
