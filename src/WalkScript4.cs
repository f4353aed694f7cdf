/*
 * Moves and turns a character from a joystick's angle while the marker for ContentID is found, and
 * cross-fades its looping wait and walk animations and sounds to match. Start loads the audio and
 * finds the JoyStickScript, and Update reads that script each frame along with the
 * BasebuttonScript on GUI_base and the CheckMarkerScript on TrackerCheck. The heading eases toward
 * the stick by up to rotation_speed degrees per frame, and the body steps a fixed 0.013 units
 * along it. Foot effects are hidden once their animation ends while the stick is released, and all
 * of them are hidden while the marker is lost.
 */
using UnityEngine;

public class WalkScript4 : MonoBehaviour {
	GameObject obj;  // JoyStickとタグのついたオブジェクトを入れる変数
	JoyStickScript script;  // JoyStickScriptを参照

	public Vector3 turn; // 怪獣の角度情報
	Vector2 move;  // 怪獣の座標情報？

	Vector3 movePos;    // 怪獣を移動させるための情報
	Vector3 natural_Rot; // 元の角度に戻す情報
	Vector3 natural_Pos;	// 元の座標を戻す情報
	Vector3 Now_Pos;    		   // 怪獣の現在の座標	
	Vector3 fix_pos;     // Anchorの位置

	float moveAngle=0;   // 移動の合計角度
	Object[] audioClips;  // オーディオを入れるオブジェクト配列
	AnimationState state; // アニメーションの状態
	int effectCount = 0;   // effectの再生
	Vector3 ObjPosion; 

	public bool bShowContent;
	public int ContentID;
	public bool PosFix;
	public string audio_path;
	public int cnt=0;

	public GameObject[] footEffect; // 足のエフェクト
	public GameObject[] footDummy;  // 足のダミーオブジェクト
	
	private string ANI_WAIT = "wait";   // アニメーションの再生名
	private string ANI_WALK = "walk";   // アニメーションの移動名
	private string ANI_WAIT_1 = "wait_1";
	private string ANI_WALK_1 = "walk_1";
	
	float rotation_speed = 8.0f; // 怪獣の回転速度
	float lockAngle = 10.0f;
	float touchMoveAtan;       // タッチした角度
	float touchMoveAngle;

	float AniTime;  // アニメーションの再生時間

	private bool evenflag = false;
	private GlobalScript_4 GloScript;

	void Start () {	
		GetAudioClips();
		GloScript = transform.GetComponent<GlobalScript_4>();
		
		obj = GameObject.FindGameObjectWithTag("JoyStick");
		script = obj.GetComponent<JoyStickScript>();
	}
	
	/// <summary>
	/// Update casts entries 1 and 2 of this array to AudioClip, so audio_path must yield at least
	/// three assets and those two must be audio clips.
	/// </summary>
	void GetAudioClips () {
		audioClips = Resources.LoadAll(audio_path);		
		transform.audio.Stop();
	}

	void Update () {
		GameObject f = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript base_script = f.GetComponent<BasebuttonScript>();
		CheckMarkerScript check_script = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		if(check_script.GetFoundContentID(ContentID))
		{
				turn = transform.localEulerAngles;

				// スティックタッチ中の動作
				if( script.touchIn ){
					// スティックの角度を検知して移動処理
					if( script.MoveAngle > moveAngle) {
						// Turns the short way round: for MoveAngle 100 and moveAngle 80 the gap of
						// 20 is under 180, so the heading goes to 88, then 96, then snaps to 100
						// once the gap is under 8. A gap of exactly 180 matches neither branch and
						// leaves the heading unchanged.
						if( script.MoveAngle - moveAngle < 180.0f ) {
							if( script.MoveAngle - moveAngle < rotation_speed ) {
								moveAngle = script.MoveAngle;
							}else{
								moveAngle += rotation_speed;
							}
						}else if( script.MoveAngle - moveAngle > 180.0f ) {
							moveAngle -= rotation_speed;
							if( moveAngle < 0.0f ) {
								moveAngle += 360.0f;
							}
						}
					} else {
						if( moveAngle - script.MoveAngle < 180.0f ) {
							if( moveAngle - script.MoveAngle < rotation_speed ) {
								moveAngle = script.MoveAngle;
							}else{
								moveAngle -= rotation_speed;
							}
						} else if( moveAngle - script.MoveAngle > 180.0f ) {
							// With moveAngle 356 and MoveAngle 10, the gap of 346 is over 180, so
							// the heading goes to 364 and wraps to 4. Next frame the gap is 6,
							// under 8, so it snaps to 10.
							moveAngle += rotation_speed;
							if( moveAngle > 360.0f ) {
								moveAngle -= 360.0f;
							}
						}
					}
	
					// 回転方向(回転方向の計算。マイナスを0～360に移動させる)
					if( 270.0f - moveAngle < 0.0f ) {
						// Yaw is 270 minus the heading, wrapped into 0 to 360: moveAngle 300 gives
						// -30, plus 360, so 330.
						turn.y = ( 270.0f - moveAngle + 360.0f);
					} else {
						turn.y = ( 270.0f - moveAngle );
					}

					transform.localEulerAngles = turn;		
					
					// 角度をラジアンに変換
					float radian = moveAngle * Mathf.PI / 180;	
					
					// sin cos を取ってベクトルの出力
					move.x = Mathf.Cos(radian);
					move.y = Mathf.Sin(radian);
					
					// ベクトルの進む大きさ
					move.x *= 0.013f;
					move.y *= 0.013f;
					
					// ベクトルの現在値
					movePos = transform.localPosition;
					
					// ベクトルの移動を計算・・・符号逆？
					movePos.x -= move.x;
					// Steps against the (cos, sin) direction in the local x-z plane by a fixed
					// amount per frame: moveAngle 0 moves x by -0.013, and moveAngle 90 moves z by
					// -0.013.
					movePos.z -= move.y;
					
					// ベクトルを反映させる
					transform.localPosition = movePos;
					

				}else{// スティックタッチしていないときの動作
					for (int i = 0; i < footEffect.Length;i++ ){
						if (footEffect[i].transform.animation.isPlaying==false) {
							SetRenderControl(footEffect[i],false);
						}
					}	
				}
			
				// This runs after the move step, so a set defaultAngle overrides the yaw just
				// computed with a fixed 340.
				if( script.defaultAngle ) {
					turn.y = 340;
					transform.localEulerAngles = turn;
				}
			
				if(base_script.walk && !base_script.roar && !base_script.eat_1)
				{
					if( !script.touchIn && !transform.animation.IsPlaying(ANI_WAIT) 
						&& !transform.animation.IsPlaying("enter") && !GloScript.initFlag) // 放置時の待機
					{
						transform.audio.Stop();
						transform.audio.loop = true;					
						transform.audio.clip = (AudioClip)audioClips[1];
						transform.audio.Play();
						transform.animation.CrossFade(ANI_WAIT, 0.5f);
					} else if ( script.touchIn && !transform.animation.IsPlaying( ANI_WALK ) ) {
						state = animation[ANI_WALK];
						transform.audio.loop = true;					
						transform.audio.clip = (AudioClip)audioClips[2];
						transform.audio.Play();
						transform.animation.CrossFade(ANI_WALK, 0.5f);
						effectCount = 0;
					}
				}

			evenflag = false;
		}

		else
		{
			// With the marker not found, every foot effect is hidden, whether or not its animation
			// is still playing.
			for (int i = 0; i < footEffect.Length;i++ ){
				SetRenderControl(footEffect[i],false);
			}	
		}

}

/// <summary>
/// Sets enabled to flag on every Renderer on Obj and its children, writing only those that differ.
/// </summary>
void SetRenderControl(GameObject Obj,bool flag)
{
	Renderer[] renders = Obj.transform.GetComponentsInChildren<Renderer> ();

	foreach (Renderer r in renders) {
			if (r.enabled != flag) {
				r.enabled = flag;
			}
		}
}                                           
}
