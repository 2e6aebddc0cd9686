/*
 * Records whether this object is pressed. While pressed, touchVal holds the ControlFreak2 touch
 * count minus one; on release both values reset.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {
	public bool canTouch;
	public int touchVal;

	void Start () 
	{
		
	}
	void OnPress (bool isPressed)
	{
		Debug.Log("::pressed");
		if(isPressed)
		{
			canTouch = true;
			touchVal = (ControlFreak2.CF2Input.touchCount-1);
		}else{
			canTouch = false;
			touchVal = 0;
		}
	}

}
