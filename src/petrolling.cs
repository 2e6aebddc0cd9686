/*
 * Moves the object back and forth between target1 and target2, turning toward the active one and
 * switching when within 1 unit. The static fire flag, shared by every instance and reset by each
 * Start, selects running or walking.
 */
using UnityEngine;

public class petrolling : MonoBehaviour {
	
	public GameObject target1;
	public GameObject target2;
	int point;
	public static bool fire;
	public float Speed;
	// Use this for initialization
	void Start () 
	{
		fire = false;
		point=1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(fire==false)
		{
			gameObject.GetComponent<Animation>().Play("walk");
			// Speed is a distance per frame, since no deltaTime is applied. At 60 fps, walking
			// covers 0.6 units per second and running covers 3.
			Speed=0.01f;
		}
		else
		{
			gameObject.GetComponent<Animation>().Play("run");
			Speed=0.05f;
		}
		if(point==1)
		{
			transform.LookAt(target1.transform.position);
			if(Vector3.Distance(transform.position,target1.transform.position)>1.0f)
			{
				transform.position=Vector3.MoveTowards(transform.position,target1.transform.position,Speed);
			}
			else
			{
				point=2;
			}
		}
		else if(point==2)
		{
			transform.LookAt(target2.transform.position);
			if(Vector3.Distance(transform.position,target2.transform.position)>1.0f)
			{
				transform.position=Vector3.MoveTowards(transform.position,target2.transform.position,Speed);
			}
			else
			{
				point=1;
			}
		}
	}
}
