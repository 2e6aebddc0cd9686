/*
 * Turns the object from touch or mouse movement. Pitch and yaw build up by delta × rotation_speed
 * × deltaTime, and pitch is clamped to ±80 degrees. For example, a vertical delta of 10 at speed
 * 10 and a 0.02 frame time lowers pitch by 2 degrees. An invert_pitch of -1 flips the vertical
 * direction.
 */
using UnityEngine;

public class Touch_Custom : MonoBehaviour {
	float pitch, yaw;
	public float rotation_speed = 10.0f;
	public int invert_pitch = 1; 
	Quaternion rot_val = Quaternion.Euler(Vector3.zero);
	
	void ONTouchMovedAnywhare()
	{	
		pitch -= Input.GetTouch(0).deltaPosition.y * rotation_speed * invert_pitch * Time.deltaTime;
		yaw -= Input.GetTouch(0).deltaPosition.x * rotation_speed * Time.deltaTime;
		pitch = Mathf.Clamp(pitch, -80, 80);
		transform.eulerAngles = new Vector3(pitch,-yaw,0.0f);
	}
	void ONMouse()
	{	
		pitch -= Input.GetAxis("Mouse Y") * rotation_speed * invert_pitch * Time.deltaTime;
		yaw -= Input.GetAxis("Mouse X") * rotation_speed * Time.deltaTime;
		pitch = Mathf.Clamp(pitch, -80, 80);
		transform.eulerAngles = new Vector3(pitch,-yaw,0.0f);
	}
}
