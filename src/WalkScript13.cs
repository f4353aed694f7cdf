/*
 * Moves a marker-bound model with the shared joystick. It runs only while the tracker lists this
 * object's ContentID as found. Holding the stick turns the model gradually toward the stick angle
 * and slides it over the local x–z plane at a fixed step each frame. Releasing the stick hides
 * foot effects that have stopped animating. In walk mode the same Update picks the looping wait or
 * walk animation and sound, using clips cached by Start, so Start has to have run first and
 * audio_path must provide at least three assets.
 */
using UnityEngine;

public class WalkScript13 : MonoBehaviour {
	
	GameObject obj;
	JoyStickScript script;
	public Vector3 turn;//回転を格納する用
	
	Vector2 move;//角度から計算した移動量を格納
	Vector3 movePos;//動かす用のベクトル
	Vector3 natural_Rot;
	Vector3 natural_Pos;
	
	Vector3 Now_Pos;
	Vector3 fix_pos;
	
	/// <summary>
	/// Heading in degrees that chases the stick's MoveAngle, limited to rotation_speed per frame
	/// and kept near 0 to 360.
	/// </summary>
	float moveAngle;//動きたい方向の角度
	
	public bool bShowContent = false;
	public int ContentID;
	public bool PosFix = false;	
	
	public int cnt = 0;
	
	 string ANI_WAIT = "wait";
	 string ANI_WALK = "walk";
	string ANI_WAIT_1 = "wait_1";
	string ANI_WALK_1 = "walk_1";
	
	/// <summary>
	/// Degrees of turn allowed per frame. A 180 degree reversal needs about 23 frames (180 / 8 =
	/// 22.5).
	/// </summary>
	float rotation_speed = 8.0f;
	
	float lockAngle = 10.0f;
	
	float touchMoveAtan;
	float touchMoveAngle;
	
	bool evenflag;
	/// <summary>
	/// オーディオクリップ
	/// </summary>
	private Object[] audioClips;
	/// <summary>
	/// オーディオクリップLoad用パス
	/// </summary>
	public string audio_path;
	/// <summary>
	/// ManagerからAudio情報を取得する用
	/// </summary>
	GlobalScript_13 GloScript;
	
	//進行度：スプライン曲線用
	private float AniTime;
	
	//アニメーションステート
	private AnimationState state;
	
	//エフェクト管理
	private int effectCount;
	public GameObject[] footEffect;
	private Vector3 ObjPosion;
	public GameObject[] footDummy;
	
	void Start() {
		GetAudioClips();
		GloScript = transform.GetComponent<GlobalScript_13>();
			
		obj = GameObject.FindGameObjectWithTag("JoyStick");
		script = obj.GetComponent<JoyStickScript>();
	}
	/// <summary>
	/// iPadでの音声エラー回避用メソッド
	/// </summary>
	private void GetAudioClips() {
		// Loads all assets under audio_path once. Entries 1 and 2 are later cast to AudioClip for
		// the wait and walk loops.
		audioClips = Resources.LoadAll(audio_path);
		//とりあえずAudioクリップを止める
		transform.audio.Stop();
	}
	
	void Update () {
		
		//Base管理情報
		GameObject GUI_Base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript BaseButton = GUI_Base.GetComponent<BasebuttonScript>();
		//マーカー管理情報
		GameObject CheckObj = GameObject.FindGameObjectWithTag("TrackerCheck");
		CheckMarkerScript CheckMarker = CheckObj.GetComponent<CheckMarkerScript>();
		
		// Untracked markers skip all steering and hide every foot effect in the else branch.
		if (CheckMarker.GetFoundContentID(ContentID)){
			
			// Keeps the existing x and z rotation so only the yaw is rewritten below.
			turn = transform.localEulerAngles;
			
			if(script.touchIn){
			
				//モデルの角度をなめらかに移動方向に合わせていく処理
				if (script.MoveAngle > moveAngle) {
					if (script.MoveAngle - moveAngle < 180) {
						if (script.MoveAngle - moveAngle < rotation_speed) {
							moveAngle = script.MoveAngle;
						} else {
							moveAngle += rotation_speed;
						}
					} else if (script.MoveAngle - moveAngle > 180) {
						moveAngle -= rotation_speed;
						if (moveAngle < 0) moveAngle += 360;
					}
				} else {
					if (moveAngle - script.MoveAngle < 180) {
						if (moveAngle - script.MoveAngle < rotation_speed) {
							moveAngle = script.MoveAngle;
						} else {
							moveAngle -= rotation_speed;
						}
					} else if (moveAngle - script.MoveAngle > 180) {
						moveAngle += rotation_speed;
						if (moveAngle > 360) moveAngle -= 360;
					}
				}
				
				// Converts heading to yaw in 0 to 360. moveAngle 180 gives 90; moveAngle 350 gives
				// -80, which wraps to 280.
				if((270-moveAngle)<0)
					turn.y = 270-moveAngle+360;
				else
					turn.y = 270-moveAngle;
				
				transform.localEulerAngles = turn;
				
				//角度からベクトル成分に変換
				float angle = moveAngle * Mathf.PI / 180;
				//角度から２次元ベクトルを求め、２次元ベクトルにスピードを乗算する
				move.x = Mathf.Cos(angle);
				move.y = Mathf.Sin(angle);
				// Step size per frame in local units; larger here than in the other walk scripts.
				move.x *= 0.030f;
				move.y *= 0.030f;
				
				//現在値を movePos に取得
				movePos = transform.localPosition;
				//ジョイスティックの成分を足す
				movePos.x -= move.x;
				// The model travels against (cos, sin), with move.y applied to z. At moveAngle 90
				// it steps 0.030 toward negative z each frame.
				movePos.z -= move.y;
				//モデルの現在位置に値を代入
				transform.localPosition = movePos;
			}else{
				
				for(int i = 0; i<footEffect.Length; ++i ){
					// Only effects whose animation has ended are hidden; running ones finish
					// first.
					if(!footEffect[i].transform.animation.isPlaying)
						SetRenderControl(footEffect[i],false);
				}
				
			}
			
			// Checked after steering, so the default yaw of 340 overrides the stick for this
			// frame.
			if(script.defaultAngle == true){
				turn.y = 340f;
				transform.localEulerAngles = turn;
			}
			
				if(BaseButton.walk && !BaseButton.roar && !BaseButton.eat_1){
					
					// The IsPlaying check prevents restarting the idle loop each frame, and
					// initFlag and the enter animation both keep it from starting.
					if(!script.touchIn &&  !(transform.animation.IsPlaying(ANI_WAIT))
						&& !(transform.animation.IsPlaying("enter")) 
						&& !GloScript.initFlag
						)
					{
						transform.audio.Stop();
						 transform.audio.loop = true;
						transform.audio.clip = (AudioClip)audioClips[1];
						 transform.audio.Play();
						transform.animation.CrossFade(ANI_WAIT,0.5f);
					}else if(script.touchIn && !(transform.animation.IsPlaying(ANI_WALK))){
						// Begins a walk cycle with the walk sound looping and resets effectCount
						// for foot effects.
						state = animation[ANI_WALK];
						 transform.audio.loop = true;
						transform.audio.clip = (AudioClip)audioClips[2];
						 transform.audio.Play();
						transform.animation.CrossFade(ANI_WALK,0.5f);
						//エフェクト制御の初期化
						effectCount =0;
					}
				}
				evenflag = false;
		}else{
			//オブジェクトのレンダー制御
			for(int i = 0; i<footEffect.Length; ++i ){
				SetRenderControl(footEffect[i],false);
			}
		}
	}
	
	/// <summary>
	/// オブジェクトのレンダー制御
	/// </summary>
	private void SetRenderControl(GameObject Obj,bool flag){
		// Gathers renderers on the object and its active children.
		Renderer[] renderers = Obj.transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers){
			// Skips renderers already in the requested state, so per-frame calls are cheap to
			// repeat.
			if(renderer.enabled != flag){
				renderer.enabled = flag;
			}
		}
	}
}
