/*
 * Moves a marker-tracked character from joystick input, at a slightly slower step. Start loads
 * audio from audio_path and finds the joystick by tag. Each frame, Update acts only while
 * CheckMarkerScript reports ContentID as found: it turns the heading gradually toward the joystick
 * angle, turns and moves the object, and chooses the wait or walk loop with its sound. When the
 * marker is lost, all foot effects are hidden.
 */
using UnityEngine;
using Vuforia;
using System;

public class WalkScript9 : MonoBehaviour {

	// 9が歩く

	private GameObject obj;					//ジョイスティックのオブジェクト
	private JoyStickScript script;			//ジョイスティックのスクリプト

	public Vector3 turn;					//向きたい角度　
	private Vector2	move;					//移動ベクトル
	private Vector3 movePos;				//移動後の位置
	private Vector3 natural_Rot;			//デフォルトの向き
	private Vector3	natural_Pos;			//デフォルトの位置

	private Vector3 Now_Pos;				//現在位置の調整(弄るかもしれないから入れとく)
	private Vector3 fix_pos;				//補正位置
	/// <summary>
	/// Kept between 0 and 360 by the wrap steps in Update. Both the yaw and the step direction are
	/// derived from it.
	/// </summary>
	private float	moveAngle;				//動く角度　
	public 	bool 	bShowContent;			//このコンテントを表示するか
	public	int		ContentID;				//コンテントのID　
	public 	bool	PosFix = false;			//補正をかけるか	
	public	int		cnt;					//コンテントカウント
	private float	touchMoveAtan;			//タップして位置の中心からの距離から角度を出す
	private float	touchMoveAngle;			//上のときの結果をいれとく
	private bool	evenflag = false;		//タッチで止まった時の１フレーム過ぎ用

	private UnityEngine.Object[] audioClips;	//クリップ格納用
	public	string audio_path;				//取得したいクリップの場所

	private GlobalScript_9	GloScript;
	private float AniTime;					//アニメのブレンド時間
	private AnimationState state;			//アニメのスピード入れる用
	private int 	effectCount;			//足出すタイミングずらし用
	public	GameObject[] footEffect;		//足跡の光エフェクト
	private Vector3	ObjPosion;				//モーション中の子座標保存
	public GameObject[] footDummy;			//アニメーション中動く子データ上書き用


	private string ANI_WAIT			= "wait";
	private string ANI_WALK			= "walk";
	private string ANI_WAIT_1		= "wait_1";
	private string ANI_WALK_1		= "walk_1";

	private float rotation_speed 	= 8f;	//回転速度
	private float lockAngle 		= 10.0f;//回転補正

	void Start () {

		GetAudioClips ();

		GloScript = GetComponent<GlobalScript_9> ();

		obj = GameObject.FindGameObjectWithTag ("JoyStick");		//リンク初期設定
		script = obj.GetComponent<JoyStickScript> ();				
	}

	void GetAudioClips(){

		// Resources.LoadAll returns the assets under this path. Entries 1 and 2 are later cast to
		// AudioClip for the wait and walk loops.
		audioClips = Resources.LoadAll (audio_path);
		audio.Stop ();

	}

	void Update () {
		
		GameObject  go	= GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript buttonscr = go.GetComponent<BasebuttonScript>();

		CheckMarkerScript markerscr = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		//認識したコンテントの時のみ実行
		if (markerscr.GetFoundContentID(ContentID)) {

			turn = transform.localEulerAngles;

			//マーカー認識してる時に動けばいい感じにする
			if (script.touchIn) {
				//動きたい角度の補正
				//外から見たら関係なく回転
				//反時計
				if (script.MoveAngle > moveAngle) {
					//時計回りと反時計回りどちらの方が近いかの判定
					if (script.MoveAngle - moveAngle < 180) {
						//回転スピードより短い時はそこに留まる
						if (script.MoveAngle - moveAngle < rotation_speed) {
							moveAngle = script.MoveAngle;
						} else {
							//回転スピード上げれば回転速度速くなる
							moveAngle += rotation_speed;
						}
						//時計回りの時は回転スピード逆にして、回転速度速くする
					} else if (script.MoveAngle - moveAngle > 180) {
						// If the upward gap is over 180, the heading turns downward instead. For
						// example, a heading of 4 with a target of 300 goes to -4, which wraps to
						// 356.
						moveAngle -= rotation_speed;
						//変なことしないように０度以下の角度の時は方向転換する
						if (moveAngle < 0)
							moveAngle += 360;	
					}
					//時計
				} else {
					// This is the mirror case, for a target at or below the heading. A gap smaller
					// than rotation_speed snaps straight to the target.
					if (moveAngle - script.MoveAngle < 180) {
						if (moveAngle - script.MoveAngle < rotation_speed) {
							moveAngle = script.MoveAngle;
						} else {
							moveAngle -= rotation_speed;
						}
					} else if (moveAngle - script.MoveAngle > 180) {

						moveAngle += rotation_speed;
						if (moveAngle > 360)
							moveAngle -= 360;
					}
				}

				//カメラ補正
				if (270 - moveAngle < 0) {
					// Yaw is 270 minus the heading, lifted by 360 when negative. A heading of 0
					// gives 270, and a heading of 280 gives 350.
					turn.y = 270 - moveAngle + 360;
				} else {
					turn.y = 270 - moveAngle; 
				}

				transform.localEulerAngles = turn;

				//カメラ回転の補正
				float rad = moveAngle * Mathf.PI / 180.0f;

				//位置の補正
				move.x =  Mathf.Cos (rad);
				move.y =  Mathf.Sin (rad);

				// At 0.013 units per frame, a heading of 0 moves x down by 0.013 with z unchanged.
				move.x = move.x * 0.013f;
				move.y = move.y * 0.013f;

				movePos	 	= transform.localPosition;
				movePos.x 	-= move.x;
				movePos.z 	-= move.y;

				transform.localPosition = movePos;
			//足跡の動作
			}else{
				for(int i = 0;i < footEffect.Length;i++){
					if(!footEffect[i].transform.animation.isPlaying){
						SetRenderControl(footEffect[i] ,false);
					 	}
					 }
			}

			// The joystick's defaultAngle flag forces a yaw of 340 after any turn made this frame.
			if (script.defaultAngle) {
				turn.y = 340;
				transform.localEulerAngles = turn;
			}

			if (buttonscr.walk && !buttonscr.roar && !buttonscr.eat_1) {
				//待機アニメーションをループ再生
				if (!script.touchIn && 
			    	!this.animation.IsPlaying(ANI_WAIT) && 
			    	!this.animation.IsPlaying("enter") && 
			    	!GloScript.initFlag) {
					// Idle starts only without touch, outside the wait and enter clips, and while
					// GloScript.initFlag is false. The walk sound is stopped and replaced by clip
					// 1.
					audio.Stop ();
					audio.loop = true;
					audio.clip = (AudioClip)audioClips [1];
					audio.Play ();
					this.animation.CrossFade(ANI_WAIT,0.5f);	

					//歩きアニメーションをループ再生
				} else if (script.touchIn && !this.animation.IsPlaying(ANI_WALK)) {
					// Walk starts only on the frame it is not yet playing, which keeps clip 2 from
					// restarting every frame.
					state = this.animation[ANI_WALK];
					//音もならすよ
					audio.loop = true;
					audio.clip = (AudioClip)audioClips [2];
					audio.Play ();	
					this.animation.CrossFade(ANI_WALK,0.5f);	

					//0に補正
					effectCount     = 0;  
					}	
				}
			evenflag = false;
		} else {
		// Every foot effect is hidden here, even one whose animation is still playing.
		for(int i = 0;i < footEffect.Length;i++){
	 		SetRenderControl(footEffect[i] ,false);
		}
		}
	}




	/// <summary>
	/// Renderers that already match flag are left untouched.
	/// </summary>
	void SetRenderControl(GameObject Obj , bool flag){
		Renderer[] rs = Obj.transform.GetComponentsInChildren<Renderer> ();	
			foreach (Renderer r in rs) {
				if(r.enabled != flag){
					r.enabled = flag;
				}
			}	
	}
}
