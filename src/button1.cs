/*
 * Draws a loading bar with OnGUI while the scene "globalevent" loads asynchronously. Start works
 * out the bar and background rectangles from the screen size, loads their textures from Resources
 * and starts the StartLoad coroutine. OnGUI sizes the bar from the AsyncOperation's progress. Once
 * loading is done, OnGUI counts its own calls up to DELAY and then stops drawing.
 */
using UnityEngine;
using System.Collections;
using Vuforia;

public class button1 : MonoBehaviour {

	private Texture2D loadbar;
	private Texture2D loadbarbg;
	private Rect barRect;
	private Rect barbgRect;
	private GUIStyle barStyle;
	private GUIStyle barbgStyle;
    private bool isLoadScene = false;
    public AsyncOperation async = null; // 비동기 로딩의 진행을 확인할 수 있는 객체


    public int complete = 0;
    private int DELAY = 60;

    void Awake() {
    }

	// Use this for initialization
	void Start () {

		// For a 1920x1080 screen, the background sits at x=(1920-960)/4=240, y=540, and the bar is
		// offset by 1080*0.015=16.2 on both axes.
		float barX = (Screen.width - Screen.width * 0.5f) / 4f + Screen.height * 0.015f;
		float barY = Screen.height / 2 + Screen.height * 0.015f;
		float barbgX = (Screen.width - Screen.width * 0.5f) / 4f;
		float barbgY = Screen.height / 2;

		float barWidth = Screen.width * 0.65f;
		float barHeight = Screen.height * 0.065f;
		float barbgWidth = Screen.width * 0.75f;
		float barbgHeight = Screen.height * 0.1f;

		loadbar = Resources.Load("Images/GUI/bar") as Texture2D;
		loadbarbg = Resources.Load("Images/GUI/bar_bg") as Texture2D;

		barStyle = new GUIStyle ();
		barStyle.alignment = TextAnchor.MiddleCenter;
		barStyle.normal.background = loadbar;

		barbgStyle = new GUIStyle ();
		barbgStyle.alignment = TextAnchor.MiddleCenter;
		barbgStyle.normal.background = loadbarbg;

		barRect = new Rect (barX, barY, barWidth, barHeight);
		barbgRect = new Rect (barbgX, barbgY, barbgWidth, barbgHeight);

		StartCoroutine ("StartLoad", "globalevent");
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    IEnumerator StartLoad(string scene)
    {
        // The flag makes sure only one load is started.
        if (isLoadScene == false)
        {
            isLoadScene = true;
            async = Application.LoadLevelAsync(scene);
            while (!async.isDone)
                yield return true;
        }
    }
    void OnGUI()
    {
        if (async.isDone == true)
        {
            // Counts OnGUI calls after loading finishes, capped at DELAY (60); OnGUI can run
            // several times per frame, so this is not a frame count.
            complete++;
            if (complete > DELAY)
                complete = DELAY;
        }
        // 로딩과 로딩할 텍스처 표시
        if (complete < DELAY)
        {
            GUI.depth = -10;
            GUI.Label(barbgRect, "", barbgStyle);
            if (isLoadScene == true)
            {
                // The width grows from 0 to 59% of the screen width, narrower than the 65% set in
                // Start; e.g. progress 0.5 on a 1920-wide screen gives 566.4.
                barRect.width = Screen.width * 0.59f * async.progress;             //로딩 바 길이 변환
                GUI.Label(barRect, "", barStyle);
            }
        }
    }
}
