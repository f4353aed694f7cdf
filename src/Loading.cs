using UnityEngine;
using System.Collections;


/// <summary>
/// Draws a progress bar over a background image while the "globalsmart" scene loads asynchronously.
/// </summary>
public class Loading : MonoBehaviour {
	
	/// <summary> 단색 텍스쳐를 이용하여 사용자에게 시각적인 data를 제공 </summary>
	private Texture2D loadbar, loadbarbg;
	/// <summary> GUI.Label를 이용하여 만들어짐. OnGUI()에서만 쓰임. </summary>
	private Rect barRect, barbgRect; 
	/// <summary> Rect 변수인 barRect에 적용하기 위한 색상 정보 </summary>
	private GUIStyle barStyle, barbgStyle; 

	private bool isLoadScene = false;
    public AsyncOperation async;  
	
	private int DELAY = 60;
	public  int complete;
	
	void Awake(){
	}
	
	//Member함수------Start:
	void Start () {
		// The bar sits a little right of and below the background. On a 1000x800 screen the
		// background is at (125, 400) and the bar at (137, 408).
		float barX = (Screen.width -(Screen.width*0.5f))/4+Screen.height*0.015f;
		float barY = (Screen.height/2)+Screen.height*0.01f;
		float barbgX =(Screen.width -(Screen.width*0.5f))/4;
		float barbgY = (Screen.height/2);
		float barWidth = (Screen.width*0.65f);
		float barHeight = (Screen.height*0.08f);
		float barbgWidth = (Screen.width*0.75f);
		float barbgHeight = (Screen.height*0.1f);
		//=========================================================Init Texture map
		loadbar = ( Resources.Load( "Images/GUI/bar" ) as Texture2D );
		loadbarbg = ( Resources.Load( "Images/GUI/bar_bg" ) as Texture2D );
		//=========================================================Init style
		barStyle = new GUIStyle();
		barStyle.alignment = TextAnchor.MiddleCenter;
		barStyle.normal.background = loadbar;

		barbgStyle = new GUIStyle();
		barbgStyle.alignment = TextAnchor.MiddleCenter;
		barbgStyle.normal.background = loadbarbg;
		//=========================================================Init rect
		barRect = new Rect (barX, barY, barWidth, barHeight);
		barbgRect = new Rect (barbgX, barbgY, barbgWidth, barbgHeight);
		
		// The coroutine runs up to its first yield right here, so async is already set before the
		// first OnGUI reads it.
		StartCoroutine("StartLoad","globalsmart");
	}

	void Update(){
   
	}
	
	//다음 장면으로 넘어가는 처리
	//스플래쉬 씬 로딩
    IEnumerator StartLoad (string scene){ 
        if(!isLoadScene) {
            isLoadScene = true;
            async = Application.LoadLevelAsync (scene);
            
            while ( !async.isDone) {
                yield return true;
            }
        }
    }
    //profresss bar(사용자에게 표시해줄 로드 표시바)를 그리기 위한 GUI가  Draw되는 Task
	void OnGUI(){
		if(async.isDone){  //비동기 로딩 완료인지 확인
			//일종의 누적기. 이 대리변수가 DELAY 값보다 커졌을 때 연산처리 중단 및 progress bar 처리 종료.
			complete++;
			// OnGUI can run several times per frame, so this counts OnGUI calls, not frames. Once
			// complete reaches DELAY the bar stops drawing for good.
			if(complete>DELAY){
				complete = DELAY;
			}
		}
		
		if(complete<DELAY){
			GUI.depth = -10;
			GUI.Label(barbgRect, string.Empty, barbgStyle);
			
			if(isLoadScene){
				// progress runs from 0 to 1. At 1 on a 1000-pixel-wide screen the bar is 813
				// pixels wide.
				barRect.width = (Screen.width*0.813f)*async.progress;
				GUI.Label(barRect, string.Empty, barStyle);
			}
		}
	}
}
