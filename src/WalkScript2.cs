/*
 * Steers a model on a tracked marker with the scene joystick. Each frame where the marker for
 * ContentID is found and the stick is held, it eases the heading toward the stick and advances the
 * model across the local x–z plane. A released stick hides foot effects that are no longer
 * animating. In walk mode it chooses between the wait and walk loops with their sounds and logs
 * its decisions to the console; its idle check holds back for the roar animation, not for the
 * global script's flag. Start must run first to cache the joystick and at least three audio
 * assets.
 */
using UnityEngine;

public class WalkScript2 : MonoBehaviour {
	
	//ジョイスティックへのアクセス用変数
	private GameObject obj;
	private JoyStickScript script;
	public Vector3 turn;//回転を格納する用
	
	private Vector2 move;//角度から計算した移動量を格納
	private Vector3 movePos;//動かす用のベクトル
	private Vector3 natural_Rot;
	private Vector3 natural_Pos;
	
	private Vector3 Now_Pos;
	private Vector3 fix_pos;
	
	/// <summary>
	/// Heading in degrees chasing the stick's MoveAngle at up to rotation_speed per frame, wrapped
	/// near 0 to 360.
	/// </summary>
	private float moveAngle;//動きたい方向の角度
	
	public bool bShowContent = false;
	public int ContentID;
	public bool PosFix = false;	
	
	public int cnt = 0;
	
	private string ANI_WAIT = "wait";
	private string ANI_WALK = "walk";
	private string ANI_WAIT_1 = "wait_1";
	private string ANI_WALK_1 = "walk_1";
	
	/// <summary>
	/// Turn cap per frame in degrees; a 60 degree change needs eight frames (seven steps of 8, then
	/// a snap of 4).
	/// </summary>
	private float rotation_speed = 8.0f;
	
	private float lockAngle = 10.0f;
	
	private float touchMoveAtan;
	private float touchMoveAngle;
	
	private bool evenflag;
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
	GlobalScript_2 GloScript;
	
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
		GloScript = transform.GetComponent<GlobalScript_2>();
			
		obj = GameObject.FindGameObjectWithTag("JoyStick");
		script = obj.GetComponent<JoyStickScript>();
	}
	/// <summary>
	/// iPadでの音声エラー回避用メソッド
	/// </summary>
	private void GetAudioClips() {
		// Loads every asset under audio_path once; Update uses entries 1 and 2 as looping wait and
		// walk sounds.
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
		
		// Without a tracked marker for ContentID nothing moves and every foot effect is hidden.
		if (CheckMarker.GetFoundContentID(ContentID)){
			
			// Starting from current angles preserves the x and z rotation.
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
				
				// Heading to yaw with wrap. moveAngle 270 gives 0; moveAngle 271 gives -1, which
				// becomes 359.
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
				// Per-frame step in local units, applied once per Update without a frame-time
				// factor.
				move.x *= 0.025f;
				move.y *= 0.025f;
				
				//現在値を movePos に取得
				movePos = transform.localPosition;
				//ジョイスティックの成分を足す
				movePos.x -= move.x;
				// Moves opposite to (cos, sin), with move.y on z. At moveAngle 0 the model steps
				// 0.025 toward negative x each frame.
				movePos.z -= move.y;
				//モデルの現在位置に値を代入
				transform.localPosition = movePos;
			}else{
				
				for(int i = 0; i<footEffect.Length; ++i ){
					// Hides only foot effects whose animation has finished.
					if(!footEffect[i].transform.animation.isPlaying)
						SetRenderControl(footEffect[i],false);
				}
				
			}
			
			// Checked after steering, so the default yaw of 340 overrides the stick this frame.
			if(script.defaultAngle == true){
				turn.y = 340f;
				transform.localEulerAngles = turn;
			}
			
			// Logs the roar and eat_1 flags every tracked frame.
			Debug.Log("walktest "+BaseButton.roar+"  and   "+BaseButton.eat_1);
				if(BaseButton.walk && !BaseButton.roar && !BaseButton.eat_1){
				Debug.Log("walktest if  Walkscript.walk && (!Walkscript.roar && !Walkscript.eat_1");
					
					// Besides the wait and enter checks, this also waits for any roar animation to
					// finish, so the idle loop does not cut a roar short.
					if(!script.touchIn &&  !(transform.animation.IsPlaying(ANI_WAIT))
						&& !(transform.animation.IsPlaying("enter")) 
						&& !(transform.animation.IsPlaying("roar"))
						)
					{
						transform.audio.Stop();
						 transform.audio.loop = true;
						transform.audio.clip = (AudioClip)audioClips[1];
						 transform.audio.Play();
						transform.animation.CrossFade(ANI_WAIT,0.5f);
						Debug.Log("walktest wait ================================================================");
					}else if(script.touchIn && !(transform.animation.IsPlaying(ANI_WALK))){
						// Starts the walk loop with its repeating sound and resets effectCount.
						state = animation[ANI_WALK];
						 transform.audio.loop = true;
						transform.audio.clip = (AudioClip)audioClips[2];
						 transform.audio.Play();
						transform.animation.CrossFade(ANI_WALK,0.5f);
						//エフェクト制御の初期化
						effectCount =0;
						Debug.Log("walktest walk ***************************************************************");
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
			// Skips renderers already in the requested state, so per-frame calls change nothing
			// when the state matches.
			if(renderer.enabled != flag){
				renderer.enabled = flag;
			}
		}
	}
}
