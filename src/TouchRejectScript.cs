/*
 * Holds a static list of screen rectangles shared by every instance, plus a static touch flag that
 * TouchInteractionScript writes.
 */
using UnityEngine;
using System.Collections;

public class TouchRejectScript {
	static ArrayList mNoneTouchArear;
	
	public TouchRejectScript() {
		// Created once, so later instances reuse the same list.
		if ( mNoneTouchArear == null ) {
			mNoneTouchArear = new ArrayList();
		}
	}

	public ArrayList noneTouchRects {
		get { return mNoneTouchArear; }
	}
	
	public static bool mTouchInterection = true;

	public bool touchInterection {
		get { return mTouchInterection; }
	}

	/// <summary>
	/// Returns true if the point lies strictly inside any stored rectangle, where points on an edge
	/// do not count and an empty list gives false.
	/// </summary>
	public bool TouchRejectCheckFromTouchPosition( Vector2 vector ){
		
		bool flag = false;
		float vectorX;
		float vectorY;
		
		vectorX = vector.x;
		vectorY = vector.y;
		
		foreach (Rect rect in mNoneTouchArear)
		{
			float RectminX = rect.x;
			float RectmaxX = rect.x+rect.width;			
			float RectminY = rect.y;
			float RectmaxY = rect.y+rect.height;

			if ( vectorX > RectminX && vectorX < RectmaxX
				&& vectorY > RectminY && vectorY < RectmaxY){
				flag = true;
			}
		}
		return flag;
	}
}
