/*
 * Draws a full-screen verification screen through OnGUI. It shows a background, a home button that
 * loads the "Menu" scene and a test-page button that opens an external page after a short wait.
 * When the child CheckLockState reports isUnlock, it also shows an unlock overlay with a continue
 * button that loads the "Loading" scene. Start must run first: it loads the textures, builds the
 * styles, then sizes every rect from the screen size at that moment. Each button plays the
 * attached AudioSource before acting.
 */
using UnityEngine;
using System.Collections;

// serial key로 체크하는 스크립트.
namespace Vuforia
{
	public class Verify_Screen : MonoBehaviour {
		/// <summary>
		/// Found once in Start among this object's children; OnGUI reads its isUnlock flag on every
		/// GUI pass.
		/// </summary>
		private CheckLockState checkLockState;
		
		Texture2D VeriryBack;
		Texture2D TestpageA;
		Texture2D TestpageD;
		Texture2D HomeA;
		Texture2D HomeD;
		Texture2D VeriryUnlock;
		Texture2D ContinueA;
		Texture2D ContinueD;
		
		GUIStyle VeriryBackStyle;
		GUIStyle TestpageStyle;
		GUIStyle HomeStyle;
		GUIStyle VeriryUnlockStyle;
		GUIStyle ContinueStyle;
		
		Rect VeriryBackRect;
		Rect TestpageRect;
		Rect HomeRect;
		Rect VeriryUnlockRect;
		Rect ContinueRect;
	
		void Start () {
			checkLockState = GetComponentInChildren<CheckLockState> ();
			
			GetTextureFromResource();
			MakeGUIStyle();
			GetGUIRect();
        }

		void GetTextureFromResource() {
			HomeA	= Resources.Load("Images/GUI/gohome") as Texture2D;
			HomeD	= Resources.Load("Images/GUI/gohome_gray") as Texture2D;
			VeriryBack	= Resources.Load("Images/GUI/verify_back") as Texture2D;
			TestpageA	= Resources.Load("Images/GUI/testpage_button_A") as Texture2D;
			TestpageD	= Resources.Load("Images/GUI/testpage_button_D") as Texture2D;
			VeriryUnlock	= Resources.Load("Images/GUI/verify_unlock") as Texture2D;
			ContinueA	= Resources.Load("Images/GUI/continue_button_A") as Texture2D;
			ContinueD	= Resources.Load("Images/GUI/continue_button_D") as Texture2D;
		}
		
		void MakeGUIStyle()	{
			VeriryBackStyle = new GUIStyle();
			VeriryBackStyle.alignment = TextAnchor.MiddleCenter;
			VeriryBackStyle.normal.background = VeriryBack;
			
			TestpageStyle = new GUIStyle();
			TestpageStyle.alignment = TextAnchor.MiddleCenter;
			TestpageStyle.normal.background = TestpageA;
			// The active background replaces the normal one while the button is held down, giving
			// press feedback.
			TestpageStyle.active.background = TestpageD;
			
			HomeStyle = new GUIStyle();
			HomeStyle.alignment = TextAnchor.MiddleCenter;
			HomeStyle.normal.background = HomeA;
			HomeStyle.active.background = HomeD;
			
			VeriryUnlockStyle = new GUIStyle();
			VeriryUnlockStyle.alignment = TextAnchor.MiddleCenter;
			VeriryUnlockStyle.normal.background = VeriryUnlock;
			
			ContinueStyle = new GUIStyle();
			ContinueStyle.alignment = TextAnchor.MiddleCenter;
			ContinueStyle.normal.background = ContinueA;
			ContinueStyle.active.background = ContinueD;
		}
		void GetGUIRect() {
			 float margin = 10;
			 // Example: at width 1000, w = h = 120, so the test-page button is 360 by 90, at x =
			 // 320 and bottom-aligned at y = Screen.height - 90.
			 float w = Screen.width * 0.12f; // Button Base Height Size
			 float h = w ;

	         VeriryBackRect	= new Rect(0,0, Screen.width, Screen.height);
	         TestpageRect	= new Rect((Screen.width - w*3) / 2, Screen.height-h/4*3, w*3, h/4*3);
	         VeriryUnlockRect	= new Rect(0,0, Screen.width, Screen.height);
	    	 // Its top sits at Screen.height/2 + h/2, just below the middle; at w = 120 it is 96
	    	 // tall.
	    	 ContinueRect	= new Rect( (Screen.width-w*3) / 2, Screen.height/2+h/2, w*3, h/5*4);
			
			float w2 = Screen.width * 0.09f; // Button Base Height Size
			float h2 = w2 ;
			// The home button is inset 40 pixels from the top and right; at width 1000 its rect is
			// (870, 40, 90, 90).
			float x2 = margin*4;
			float y2 = margin*4;
			// Button Rect
	         HomeRect	= new Rect(Screen.width-w2-x2, y2, w2, h2);
		}

		void Update () {
		}
		void OnGUI()
		{
			// Drawn first so the buttons drawn after it appear above the background.
			GUI.Label(VeriryBackRect,"",VeriryBackStyle);

			if(GUI.Button(HomeRect,"",HomeStyle))
			{
				audio.Play();
         		Application.LoadLevel("Menu");
			}
			if(GUI.Button(TestpageRect,"",TestpageStyle))
			{
				audio.Play();
				StartCoroutine(MoveToTestpage());
			}

			// The full-screen unlock label is drawn after the home and test-page buttons, so it is
			// painted over them.
			if(checkLockState.isUnlock)
			{
				GUI.Label(VeriryUnlockRect,"",VeriryUnlockStyle);
				if(GUI.Button(ContinueRect,"",ContinueStyle))				
				{
					audio.Play();
					StartCoroutine(MoveToScene());
				}
			}
		}		
		/// <summary>
		/// Waits 0.2 seconds after the click sound starts before leaving for the page.
		/// </summary>
		IEnumerator MoveToTestpage() {
	        yield return new WaitForSeconds(0.2f);
			Application.OpenURL("http://testpage.example/test/ocean/testpage.html"); // for Testpage 
		} 
		
	     /// <summary>
	     /// Uses the same 0.2 second wait before the Loading scene replaces this one.
	     /// </summary>
	     IEnumerator MoveToScene() {
	        yield return new WaitForSeconds(0.2f);
	        Application.LoadLevel("Loading");
	    }
	}
}
