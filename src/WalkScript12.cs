/*
 * Steers a model anchored to a tracked marker from a shared on-screen joystick. While the tracker
 * reports this object's ContentID as found and the stick is held, each frame it turns the model
 * toward the stick direction and steps it across the local x–z plane. When the stick is released
 * it hides idle foot effects. Start must run before Update, because it caches the joystick
 * component, the sibling global script and the audio clips that Update uses. In walk mode Update
 * also swaps between looping wait and walk animations with matching sounds, so audio_path must
 * yield at least three assets.
 */
using UnityEngine;

public class WalkScript12 : MonoBehaviour {
	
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
	/// Smoothed heading in degrees, wrapped to about 0 to 360. It trails the joystick's MoveAngle
	/// by at most rotation_speed per frame and drives both the yaw and the step direction.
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
	/// Largest heading change per Update call, in degrees. A 90 degree swing of the stick takes
	/// about twelve frames, since 90 / 8 = 11.25.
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
	GlobalScript_12 GloScript;
	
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
		GloScript = transform.GetComponent<GlobalScript_12>();
			
		obj = GameObject.FindGameObjectWithTag("JoyStick");
		script = obj.GetComponent<JoyStickScript>();
	}
	/// <summary>
	/// iPadでの音声エラー回避用メソッド
	/// </summary>
	private void GetAudioClips() {
		// Every asset under audio_path is loaded once here. Update reads entries 1 and 2 as the
		// wait and walk loops.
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
		
		// Only a model whose marker is currently tracked reacts to the stick. Otherwise the else
		// branch hides every foot effect.
		if (CheckMarker.GetFoundContentID(ContentID)){
			
			// Reading the current angles first keeps the x and z rotation as they are, so only y
			// is replaced below.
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
				
				// Maps the heading to a yaw and wraps negatives. moveAngle 90 gives 180; moveAngle
				// 300 gives -30, which becomes 330.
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
				// Fixed step length per Update call in local units, with no frame-time factor.
				move.x *= 0.013f;
				move.y *= 0.013f;
				
				//現在値を movePos に取得
				movePos = transform.localPosition;
				//ジョイスティックの成分を足す
				movePos.x -= move.x;
				// Subtracting moves the model against the (cos, sin) vector, and the Vector2's y
				// feeds the z axis. At moveAngle 0 it moves 0.013 toward negative x; at 90 it
				// moves 0.013 toward negative z.
				movePos.z -= move.y;
				//モデルの現在位置に値を代入
				transform.localPosition = movePos;
				
			}else{
				
				for(int i = 0; i<footEffect.Length; ++i ){
					// Effects still mid-animation stay visible until they finish; only idle ones
					// are hidden.
					if(!footEffect[i].transform.animation.isPlaying)
						SetRenderControl(footEffect[i],false);
				}
				
			}
			
			// This runs after the steering step, so a default-angle request overrides the stick's
			// yaw for this frame.
			if(script.defaultAngle == true){
				turn.y = 340f;
				transform.localEulerAngles = turn;
			}
			
				// Animation and sound switching happen only in walk mode with neither roar nor
				// eat_1 active.
				if(BaseButton.walk && !BaseButton.roar && !BaseButton.eat_1){
					
					// The IsPlaying guard stops the wait loop from restarting every frame. The
					// enter and GloScript.initFlag checks hold the idle loop back while those are
					// active.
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
						// A fresh walk cycle sets the looping walk sound and clip and resets
						// effectCount for the foot effects.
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
		// GetComponentsInChildren returns the object's own renderer as well as its children's, and
		// skips inactive children by default.
		Renderer[] renderers = Obj.transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers){
			// Writes enabled only when it differs, so repeated per-frame calls with the same flag
			// leave renderers untouched.
			if(renderer.enabled != flag){
				renderer.enabled = flag;
			}
		}
	}
}
