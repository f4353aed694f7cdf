/*
 * Shows a progress bar while the "globalsmart" scene loads asynchronously. Start places the bar
 * and its background from the screen size, loads their textures and starts StartLoad, which calls
 * LoadLevelAsync once and yields each frame until the load is done. OnGUI draws the background and
 * a bar scaled by async.progress. After the load completes it counts GUI calls up to DELAY and
 * then stops drawing.
 */
using UnityEngine;
using System.Collections;

public class mapTOsmart :MonoBehaviour {
	
	private Texture2D loadbar;
	private Texture2D loadbarbg;
	
	private Rect barRect;
	private Rect barbgRect;
	
	private GUIStyle barStyle;
	private GUIStyle barbgStyle;
	
	private bool isLoadScene = false;
	public AsyncOperation async = null; // Unity3d에서 제공하는 비동기 객체
	
	public int complete = 0;
	int DELAY = 60;

	void Awake() {

	}
	
	void Start () {
		
		// Both rectangles start a quarter of the width in and at two thirds of the height.
		// Screen.height/3 is integer division, so a 1000 px height gives 333*2 = 666. The bar sits
		// 1.5% of the height further right and down.
		float barX = (((Screen.width)-(Screen.width*0.5f))/2f + (Screen.height*0.015f));
		float barY = (Screen.height/3)*2 + (Screen.height*0.015f);
		
		float barbgX = (((Screen.width)-(Screen.width*0.5f))/2f);
		float barbgY = (Screen.height/3)*2;
		
		float barWidth = Screen.width*0.45f;
		float barHeight = Screen.height*0.035f;
		
		float barbgWidth = Screen.width*0.55f;
		float barbgHeight = Screen.height*0.07f;
		
		loadbar = Resources.Load("Images/GUI/bar") as Texture2D; 
		loadbarbg = Resources.Load("Images/GUI/bar_bg") as Texture2D; 
		
		barStyle = new GUIStyle();    
		barStyle.alignment = TextAnchor.MiddleCenter;    
		barStyle.normal.background = loadbar;
		
		barbgStyle = new GUIStyle(); 
		barbgStyle.alignment = TextAnchor.MiddleCenter;   
		barbgStyle.normal.background = loadbarbg;
		
		barRect = new Rect(barX,barY,barWidth,barHeight); 
		barbgRect = new Rect(barbgX,barbgY,barbgWidth,barbgHeight); 
		
		StartCoroutine("StartLoad","globalsmart");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// 로딩 바 진행 코루틴
	IEnumerator StartLoad(string scene)
	{
		if(isLoadScene == false)
		{
			isLoadScene = true;
			async = Application.LoadLevelAsync(scene);
			while(!async.isDone){ //로딩 진행 상태 100% (isDone이 True로 될때까지)
				yield return true;
			}
			
		}
	}
	
	// 화면에 그려줄 내용들
	void OnGUI()
	{	
		
		if(async.isDone)
		{
			complete++;
			if(complete > DELAY)
			{
				complete = DELAY;
			}
		}
		
		if(complete < DELAY)
		{
			GUI.depth = -10;
			GUI.Label(barbgRect,string.Empty,barbgStyle);
			if(isLoadScene == true)
			{
				// The width is 59% of the screen times progress, so a 1000 px screen at progress
				// 0.5 gives 295 px; this replaces the 45% width set in Start.
				barRect.width = Screen.width*0.59f*async.progress;
				GUI.Label(barRect,string.Empty,barStyle);
			}
		}
	}
}
