using UnityEngine;

/// <summary>
/// Drives the on-screen joystick and publishes MoveLength, MoveAngle and JoyState for the character
/// to read. All fifteen Target fields must be assigned, because Start and GetTrackerState
/// dereference every one of them.
/// </summary>
public class JoyStickScript : MonoBehaviour 
{
	// 조이스틱 스크립트 - 게임 주인공 위치를 조절할 수 있는 기능.
		Texture2D JoyBg;
		Texture2D JoyMainA;
		Texture2D JoyMainD;
		Texture2D JoyHide;
		GUIStyle JoyBgStyle;
		GUIStyle JoyMainStyle;
		GUIStyle JoyHideStyle;
		Rect JoyBgRect;
		Rect JoyMainRect;
		Rect JoyHideRect;
		Vector2 JoyCenter;
		Vector2 JoyBgHalf;
		Vector2 JoyMainHalf;
		Vector2 JoyMainMove;
		/// <summary>
		/// The knob may travel this many pixels from JoyCenter. With a 1080-pixel screen height
		/// this is 94.5, while the background radius is 135 and the knob radius is 54.
		/// </summary>
		float MaxLength; 
		public float MoveLength; 
		Vector2 diffMoveLength;
		Vector2 overMoveLength;
		// 주인공이 진행할 방향에 대한 Tan값.
		public float MoveAtan; 
		// 주인공이 진행할 방향에 대한 Angle.
		public float MoveAngle; 
		// 각각의 영역에 대한 상태 값. [ 1 : 동쪽 ] [ 2 : 서쪽 ] [ 3 : 북쪽 ] [ 4 : 남쪽 ]
		public int JoyState;
		// 조이스틱을 움직일 수 있는지 판단하는 변수.
		public bool touchIn;
		// 주인공이 추적중인지 판단하는 변수.
		bool Istracking;
		// 인식된 객체를 연결시키기 위한 것들.
		public GameObject Target1;
		public GameObject Target2;
		public GameObject Target3;
		public GameObject Target4;
		public GameObject Target5;
		public GameObject Target6;
		public GameObject Target7;
		public GameObject Target8;
		public GameObject Target9;
		public GameObject Target10;
		public GameObject Target11;
		public GameObject Target12;
		public GameObject Target13;
		public GameObject Target14;
		public GameObject Target15;
		GlobalScript_1 script1;
		GlobalScript_2 script2;
		GlobalScript_3 script3;
		GlobalScript_4 script4;
		GlobalScript_5 script5;
		GlobalScript_6 script6;
		GlobalScript_7 script7;
		GlobalScript_8 script8;
		GlobalScript_9 script9;
		GlobalScript_10 script10;
		GlobalScript_11 script11;
		GlobalScript_12 script12;
		GlobalScript_13 script13;
		GlobalScript_14 script14;
		GlobalScript_15 script15;
	/// <summary>
	/// Set to false once a touch starts inside the joystick. Nothing in this class sets it back to
	/// true.
	/// </summary>
	public bool defaultAngle = true;
		void Start () 
		{
			// 식별자 가운데를 중심으로 조이스틱이 움직이는 배경 및 조이스틱이 나온다. 
			// 조이스틱의 중심위치 ( 중심의 중심 으로 조절됨 )
			JoyCenter.x = Screen.width * 0.15f;
			JoyCenter.y = Screen.height * 0.85f;
			// 조이스틱 배경의 반지름.
			JoyBgHalf.x = Screen.height * 0.125f; // 식별자 사이즈 * 비율
			JoyBgHalf.y = Screen.height * 0.125f; // 식별자 사이즈 * 비율
			// 조이스틱 식별자의 반지름.
			JoyMainHalf.x = Screen.height * 0.05f; // 식별자 사이즈 * 비율
			JoyMainHalf.y = Screen.height * 0.05f; // 식별자 사이즈 * 비율 
			// 식별자가 움직일 수 있는 반지름
			MaxLength = Screen.height * 0.0875f; // 식별자 사이즈 * 비율

			// 조이스틱을 이루는 텍스쳐.
			JoyBg = Resources.Load ("Images/GUI/JoyBg") as Texture2D;
			JoyMainA = Resources.Load ("Images/GUI/JoyMainA") as Texture2D;
			JoyMainD = Resources.Load ("Images/GUI/JoyMainD") as Texture2D;
			JoyHide = Resources.Load ("Images/GUI/JoyHide") as Texture2D;
			// 배경 Rect
			JoyBgStyle = new GUIStyle();
			JoyBgStyle.alignment = TextAnchor.MiddleCenter;
			JoyBgStyle.normal.background = JoyBg;
			JoyBgRect = new Rect(JoyCenter.x - JoyBgHalf.x, 
									JoyCenter.y - JoyBgHalf.y, 
				            		JoyBgHalf.x * 2, JoyBgHalf.y * 2);
			// 숨김 Rect
			JoyHideStyle = new GUIStyle();
			JoyHideStyle.alignment = TextAnchor.MiddleCenter;
			JoyHideStyle.normal.background = JoyHide;
			JoyHideRect = new Rect(JoyCenter.x - JoyBgHalf.x, 
									JoyCenter.y - JoyBgHalf.y, 
				            		JoyBgHalf.x * 2, JoyBgHalf.y * 2);
			// 식별자 Rect
			JoyMainStyle = new GUIStyle();
			JoyMainStyle.alignment = TextAnchor.MiddleCenter;
			JoyMainStyle.normal.background = JoyMainA;
			JoyMainRect = new Rect(JoyCenter.x - JoyMainHalf.x, JoyCenter.y - JoyMainHalf.y, 
				            		JoyMainHalf.x * 2, JoyMainHalf.y * 2); 

			// Each pass fills exactly one scriptN field. The result is the same as fifteen plain
			// assignments in order.
			for( int i=1; i<=15; i++ )
			{
				switch( i )
				{
				case 1 :
				script1 = Target1.GetComponent<GlobalScript_1>();
				break;
				case 2 :
				script2 = Target2.GetComponent<GlobalScript_2>();
				break;
				case 3 :
				script3 = Target3.GetComponent<GlobalScript_3>();
				break;
				case 4 :
				script4 = Target4.GetComponent<GlobalScript_4>();
				break;
				case 5 :
				script5 = Target5.GetComponent<GlobalScript_5>();
				break;
				case 6 :
				script6 = Target6.GetComponent<GlobalScript_6>();
				break;
				case 7 :
				script7 = Target7.GetComponent<GlobalScript_7>();
				break;
				case 8 :
				script8 = Target8.GetComponent<GlobalScript_8>();
				break;
				case 9 :
				script9 = Target9.GetComponent<GlobalScript_9>();
				break;
				case 10 :
				script10 = Target10.GetComponent<GlobalScript_10>();
				break;
				case 11 :
				script11 = Target11.GetComponent<GlobalScript_11>();
				break;
				case 12 :
				script12 = Target12.GetComponent<GlobalScript_12>();
				break;
				case 13 :
				script13 = Target13.GetComponent<GlobalScript_13>();
				break;
				case 14 :
				script14 = Target14.GetComponent<GlobalScript_14>();
				break;
				case 15 :
				script15 = Target15.GetComponent<GlobalScript_15>();
				break;
				}
			}
		}
		
		// Update is called once per frame
		void Update () 
		{ 
		}
		/// <summary>
		/// Unity calls OnGUI several times per frame, once per GUI event. GetMouseButtonDown and
		/// GetMouseButtonUp stay true for every call in that frame, so one touch runs its branch
		/// more than once.
		/// </summary>
		void OnGUI()
		{
			GameObject go = GameObject.FindGameObjectWithTag("GUI_event");
			Help_ExitScript script = go.GetComponent<Help_ExitScript>();
			GameObject go2 = GameObject.FindGameObjectWithTag("GUI_base");
			BasebuttonScript script2 = go2.GetComponent<BasebuttonScript>();
			if( !script.help_onclick && !script2.photo_Show ) // 도움말 or 사진보기에 관련한 동작 시 GUI가 멈춤.
			{
				// The joystick is drawn and read only while a recognised page's character allows
				// it. Otherwise the else branch below clears the input without drawing the knob.
				if( GetTrackerState() ) // spacesheep이 추적 중일 때 처음으로 실행. 
				{
					// 조이스틱이 나올 수 있는 배경판.
					GUI.Label(JoyBgRect, "", JoyBgStyle);
					if( Input.GetMouseButtonDown(0) ) // 터치 한번 시작하는 순간. ( 터치를 잡는 순간. )
					{
						JoyMainMove = Input.mousePosition;
						// This is the distance from the touch to JoyCenter, with the touch y
						// flipped into GUI space.
						MoveLength = Mathf.Sqrt( (JoyMainMove.x - JoyCenter.x) * (JoyMainMove.x - JoyCenter.x) +
				                    			(Screen.height - JoyMainMove.y - JoyCenter.y) *  (Screen.height - JoyMainMove.y - JoyCenter.y));
				
						// A touch counts only if it starts within MaxLength of the centre. A touch
						// further out resets the joystick, and touchIn stays false, so later drags
						// are ignored.
						if( MoveLength < MaxLength ) // 터치 방향 벡터의 크기가 조이스틱 반지름보다 작을 때
						{
							touchIn = true;
				defaultAngle = false;
							JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x;
							JoyMainRect.y = Screen.height - JoyMainMove.y - JoyMainHalf.y;
							// The label is drawn with the current style before the pressed texture
							// is assigned. JoyMainD therefore appears from the next draw onward.
							GUI.Label(JoyMainRect, "", JoyMainStyle);
							JoyMainStyle.normal.background = JoyMainD;
							
							// 주인공이 진행할 위치에 대한 Atan값과 Tan값 구하기.
							diffMoveLength.x = JoyMainMove.x - JoyCenter.x;
							diffMoveLength.y = Screen.height - JoyMainMove.y - JoyCenter.y;
							// Atan only returns angles from -90 to 90 degrees. The quadrant checks
							// below use the signs of x and y to stretch it to a full 0–360.
							MoveAtan = Mathf.Atan(diffMoveLength.y / diffMoveLength.x);
							MoveAngle = MoveAtan / Mathf.PI * 180;
							
							// Quadrants here use GUI axes, so this one is below-right on screen. A
							// diff of (10,10) gives an Atan of 45, and this branch turns it into
							// 315.
							if( diffMoveLength.x >= 0 && diffMoveLength.y >= 0 ) // 1사분면.
							{	
								JoyState = 4; // 남쪽
								MoveAngle = 360 - MoveAngle;
							}
							else if( diffMoveLength.x <= 0 && diffMoveLength.y >= 0 ) // 2사분면.
							{
								JoyState = 3; // 북쪽
								MoveAngle = 180 + Mathf.Abs(MoveAngle);
							}
							else if( diffMoveLength.x >= 0 && diffMoveLength.y <= 0 ) // 4사분면.
							{
								MoveAngle = Mathf.Abs(MoveAngle);						
								JoyState = 1; //동쪽
							}
							else if( diffMoveLength.x <= 0 && diffMoveLength.y <= 0 ) // 3사분면.
							{
								MoveAngle = 180 - MoveAngle;
								JoyState = 2; //서쪽
							}				
						}
						else // 조이스틱 영역 밖에서 터치가 이루어진 경우.
						{
							ResetJoyStick();
						}
					}
					else if( Input.GetMouseButtonUp(0) ) // 터치 한번 끝나는 순간.
					{
						ResetJoyStick();
					}
					else if( touchIn == true ) // 터치를 아직 놓지 않았는데 이동하는 경우.
					{	
						JoyMainMove = Input.mousePosition; 
						MoveLength = Mathf.Sqrt((JoyMainMove.x-JoyCenter.x)*(JoyMainMove.x-JoyCenter.x) 
			            + (Screen.height-JoyMainMove.y-JoyCenter.y)*(Screen.height-JoyMainMove.y-JoyCenter.y));
						
						diffMoveLength.x = JoyMainMove.x-JoyCenter.x;
						diffMoveLength.y = Screen.height-JoyMainMove.y-JoyCenter.y;
						MoveAtan = Mathf.Atan(diffMoveLength.y/diffMoveLength.x);//터치 방향 벡터의 Tan세타를 구함.
						MoveAngle = MoveAtan / Mathf.PI * 180; // 조이스틱 방향의 라디안값을 각도로 변경.
						touchIn = true;
						
						// The knob is pinned to the rim in the direction of the touch, and
						// MoveLength is capped at MaxLength. So the speed the character reads
						// never goes above MaxLength.
						if( MoveLength > MaxLength ) // 터치가 조이스틱 최대 길이 밖으로 나갈 때.
						{
							// Cos of an Atan result is never negative, so this x always points
							// right. Touches left of centre flip both components below. With
							// MaxLength 94.5 and a diff of (-200,0), the knob sits at (-94.5,0).
							overMoveLength.x = Mathf.Cos(MoveAtan) * MaxLength; // 각도에 맞춰 최대길이 기준으로 방향을 정함.
							overMoveLength.y = Mathf.Sin(MoveAtan) * MaxLength;
							if( diffMoveLength.x >= 0 && diffMoveLength.y >= 0 ) // 1사분면.
							{
								// 고정된 x, y값 그대로 진행.
							}
							else if( diffMoveLength.x <= 0 && diffMoveLength.y >= 0 ) // 2사분면.
							{
								overMoveLength.x = -overMoveLength.x; 
								overMoveLength.y = -overMoveLength.y;
							}
							else if( diffMoveLength.x >= 0 && diffMoveLength.y <= 0 ) // 4사분면.
							{
								// 고정된 x, y값 그대로 진행.
							}
							else if( diffMoveLength.x <= 0 && diffMoveLength.y <= 0 ) // 3사분면.
							{
								overMoveLength.x = -overMoveLength.x; 
								overMoveLength.y = -overMoveLength.y;
							}
							JoyMainRect.x = JoyCenter.x + overMoveLength.x - JoyMainHalf.x;
							// overMoveLength is already in GUI space, so unlike the unclamped
							// branch no Screen.height flip is needed here.
							JoyMainRect.y = JoyCenter.y + overMoveLength.y - JoyMainHalf.y;
							GUI.Label(JoyMainRect, "", JoyMainStyle);
							JoyMainStyle.normal.background = JoyMainD;
							MoveLength = MaxLength;
						}
						else
						{
							JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x;
							JoyMainRect.y = Screen.height - JoyMainMove.y - JoyMainHalf.y;
							GUI.Label(JoyMainRect, "", JoyMainStyle);
							JoyMainStyle.normal.background = JoyMainD;
						}	
						// This repeats the angle and state mapping from the touch-down branch.
						// Both copies must stay in step so the same touch gives the same
						// direction.
						if( diffMoveLength.x >= 0 && diffMoveLength.y >= 0 ) // 1사분면.
						{	
							JoyState = 4; // 남쪽
							MoveAngle = 360 - MoveAngle;
						}
						else if( diffMoveLength.x <= 0 && diffMoveLength.y >= 0 ) // 2사분면.
						{
							JoyState = 3; // 북쪽
							MoveAngle = 180 + Mathf.Abs(MoveAngle);
						}
						else if( diffMoveLength.x >= 0 && diffMoveLength.y <= 0 ) // 4사분면.
						{
							JoyState = 1; // 동쪽
							MoveAngle = Mathf.Abs(MoveAngle);
						}
						else if( diffMoveLength.x <= 0 && diffMoveLength.y <= 0 ) // 3사분면.
						{
							JoyState = 2; // 서쪽
							MoveAngle = 180 - MoveAngle;
						}										 	
					}
					else // 터치가 영역 밖에서 일어나는 리미트 조정
					{
						ResetJoyStick();
					}
				}
				else
				{
					// The hide overlay appears only while some page is recognised but its
					// character is busy. With no page recognised nothing is drawn.
					if( Istracking == true )
					{
						GUI.Label(JoyHideRect, "", JoyHideStyle);
					}
					touchIn = false;
					MoveLength = 0.0f;
					JoyMainRect.x = JoyCenter.x - JoyMainHalf.x;
					JoyMainRect.y = JoyCenter.y - JoyMainHalf.y;
	
				}
			}
		}
	// 조이스틱 초기화 코드.
	void ResetJoyStick()
	{
		touchIn = false;
		MoveLength = 0.0f;
		JoyMainRect.x = JoyCenter.x - JoyMainHalf.x;
		JoyMainRect.y = JoyCenter.y - JoyMainHalf.y;
		GUI.Label(JoyMainRect, "", JoyMainStyle);
		JoyMainStyle.normal.background = JoyMainA;
	}
	// 트래커가 실행중인지 확인하는 코드.
	bool GetTrackerState()
	{
		// Each object tagged Target must have a DefaultTrackableEventHandler on it or on a child.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Target");
		
		 foreach (GameObject go in gameObjects) {
			Vuforia.DefaultTrackableEventHandler script = go.GetComponentInChildren<Vuforia.DefaultTrackableEventHandler>();
			if( script.markerfindFlag == true ) // 한 페이지라도 트래커가 인식됨.
			{
				Istracking = true;
				// pageID picks which character to test, and it must match the TargetN and scriptN
				// with the same number. Any other id skips the switch and falls through to the
				// busy checks.
				switch( script.pageID )
				{
				case 1 :
					// PlayIndex 0 or 1, together with the wait or walk animation, lets the
					// joystick run at once, without the busy checks below.
					if( script1.PlayIndex == 0 || script1.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target1.transform.animation.IsPlaying("wait") || Target1.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 2 :
					if( script2.PlayIndex == 0 || script2.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target2.transform.animation.IsPlaying("wait") || Target2.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 3 :
					if( script3.PlayIndex == 0 || script3.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target3.transform.animation.IsPlaying("wait") || Target3.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 4 :
					if( script4.PlayIndex == 0 || script4.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target4.transform.animation.IsPlaying("wait") || Target4.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 5 :
					if( script5.PlayIndex == 0 || script5.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target5.transform.animation.IsPlaying("wait") || Target5.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 6 :
					if( script6.PlayIndex == 0 || script6.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target6.transform.animation.IsPlaying("wait") || Target6.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 7 :
					if( script7.PlayIndex == 0 || script7.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target7.transform.animation.IsPlaying("wait") || Target7.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 8 :
					if( script8.PlayIndex == 0 || script8.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target8.transform.animation.IsPlaying("wait") || Target8.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 9 :
					if( script9.PlayIndex == 0 || script9.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target9.transform.animation.IsPlaying("wait") || Target9.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 10 :
					if( script10.PlayIndex == 0 || script10.PlayIndex == 1) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target10.transform.animation.IsPlaying("wait") || Target10.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 11 :
					if( script11.PlayIndex == 0 || script11.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target11.transform.animation.IsPlaying("wait") || Target11.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 12 :
					if( script12.PlayIndex == 0 || script12.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target12.transform.animation.IsPlaying("wait") || Target12.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 13 :
					if( script13.PlayIndex == 0 || script13.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target13.transform.animation.IsPlaying("wait") || Target13.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 14 :
					if( script14.PlayIndex == 0 || script14.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target14.transform.animation.IsPlaying("wait") || Target14.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				case 15 :
					if( script15.PlayIndex == 0 || script15.PlayIndex == 1 ) // 꼭 idle 상태가 아니라도 실행될 수 있는 상황.
					{
						if( Target15.transform.animation.IsPlaying("wait") || Target15.transform.animation.IsPlaying("walk") )
						{
							return true; // 조이스틱 실행 가능.
						}
					}
					break;
				}

				 // 인식된 페이지 중 idle 상태가 아닌게 존재하면 조이스틱 실행 불가능.
				if( Target1.transform.animation.IsPlaying("enter") || // 1
					Target1.transform.animation.IsPlaying("size")  || 
					Target1.transform.animation.IsPlaying("eat")) return false;
				if( Target2.transform.animation.IsPlaying("enter") || // 2
					Target2.transform.animation.IsPlaying("size")  || 
					Target2.transform.animation.IsPlaying("eat")) return false;
				if( Target3.transform.animation.IsPlaying("enter") || // 3
					Target3.transform.animation.IsPlaying("size")  || 
					Target3.transform.animation.IsPlaying("eat")) return false;
				if( Target4.transform.animation.IsPlaying("enter") || // 4
					Target4.transform.animation.IsPlaying("size")  || 
					Target4.transform.animation.IsPlaying("eat")) return false;
				if( Target5.transform.animation.IsPlaying("enter") || // 5
					Target5.transform.animation.IsPlaying("size")  || 
					Target5.transform.animation.IsPlaying("eat")) return false;
				if( Target6.transform.animation.IsPlaying("enter") || // 6
					Target6.transform.animation.IsPlaying("size")  || 
					Target6.transform.animation.IsPlaying("eat")) return false;
				if( Target7.transform.animation.IsPlaying("enter") || // 7
					Target7.transform.animation.IsPlaying("size")  || 
					Target7.transform.animation.IsPlaying("eat")) return false;
				if( Target8.transform.animation.IsPlaying("enter") || // 8
					Target8.transform.animation.IsPlaying("size")  || 
					Target8.transform.animation.IsPlaying("eat")) return false;
				if( Target9.transform.animation.IsPlaying("enter") || // 9
					Target9.transform.animation.IsPlaying("size")  || 
					Target9.transform.animation.IsPlaying("eat")) return false;
				if( Target10.transform.animation.IsPlaying("enter") || // 10
					Target10.transform.animation.IsPlaying("size")  || 
					Target10.transform.animation.IsPlaying("eat") ) return false;
				if( Target11.transform.animation.IsPlaying("enter") || // 11
					Target11.transform.animation.IsPlaying("roar")  || 
					Target11.transform.animation.IsPlaying("eat") ) return false;
				if( Target12.transform.animation.IsPlaying("enter") || // 12
					Target12.transform.animation.IsPlaying("roar")  || 
					Target12.transform.animation.IsPlaying("eat")) return false;
				if( Target13.transform.animation.IsPlaying("enter") || // 13
					Target13.transform.animation.IsPlaying("roar")  || 
					Target13.transform.animation.IsPlaying("eat") ) return false;
				if( Target14.transform.animation.IsPlaying("enter") || // 14
					Target14.transform.animation.IsPlaying("roar")  || 
					Target14.transform.animation.IsPlaying("eat") ) return false;
				if( Target15.transform.animation.IsPlaying("enter") || // 15
					Target15.transform.animation.IsPlaying("roar")  || 
					Target15.transform.animation.IsPlaying("eat") ) return false;

				// Also reached when PlayIndex is 0 or 1 but neither wait nor walk is playing, as
				// long as no page is busy.
				return true;
			}
			else
			{
				Istracking = false;
			}
		}
	// 인식된 트래커 페이지가 없으면 조이스틱 실행 불가능.
		return false;
	}
}
