/*
 * Moves an animal with a NavMeshAgent. Until attack is set, it walks between waypoints and sends
 * Walk. Once attack is set, either at spawn or when the player enters its trigger, it chases the
 * object tagged Player, sending Run while farther away than AttackingDistance and Fire once within
 * it. AnimController receives these messages and plays the clips. Objects marked IsChild take
 * their agent from the Animation object and run no movement in Update.
 */
using UnityEngine;

public class Petrolling : AutoMove {
	
	public GameObject[] WayPoints;
	Transform target;
	int waypoint_Number;
	public float MoveSpeed;
	public Transform final_Target;
	public bool attack;
	bool CheckAttack;
	public float AttackingDistance;
	public static Petrolling instance;

	public NavMeshAgent Agent;


	public Transform Target;
	public float speed = 2.0F;
	void Start () {
		instance = this;
		CheckAttack = false;
		final_Target = GameObject.FindGameObjectWithTag("Player").transform;
		if(!GetComponent<AnimController> ().IsChild) {
			Agent = GetComponent<NavMeshAgent> ();
		} else {
			// A child object takes the agent found on the object that holds its Animation
			// component.
			Agent = GetComponent<AnimController> ().animCntrlr.gameObject.GetComponent<NavMeshAgent> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!GetComponent<AnimController> ().IsChild) {
			if (CheckAttack == false) {
				// While not attacking, MovePoint is queued again on every frame. Once CheckAttack
				// is set, MoveToPlayer cancels any pending MovePoint calls.
				Invoke ("MovePoint", .001f);
			}

			if (attack == true) {
				CheckAttack = true;
				Invoke ("MoveToPlayer", .1f);
			}
		}
	}

	void MoveToPlayer()
	{
		CancelInvoke ("MovePoint");
		Target = final_Target;
		float distance = Vector3.Distance (transform.position,Target.position);
		// A distance exactly equal to AttackingDistance takes the first branch: the agent resumes
		// and Run is sent.
		if (distance >= AttackingDistance) {
			Agent.Resume ();
			BroadcastMessage ("Run", SendMessageOptions.DontRequireReceiver);
		} else if (distance <= AttackingDistance) {
			// Fire reaches AnimController.Fire, which plays the eat clip and drains the player's
			// health bar on every call while the animal is in range.
			Invoke ("EnemyFire", 0.0001f);
			Agent.Stop ();
		}

		Agent.SetDestination (Target.position);
	}
	void EnemyFire()
	{
		BroadcastMessage ("Fire", SendMessageOptions.DontRequireReceiver);
	}
	void MovePoint()
	{
		Target = WayPoints [waypoint_Number].transform;
		BroadcastMessage ("Walk", SendMessageOptions.DontRequireReceiver);

		float distance =Vector3.Distance(transform.position,Target.transform.position);
		// The postfix ++ keeps Target on the waypoint just reached for this call and moves the
		// index on for the next one. Because the index wraps back to 0 once it reaches 3, only
		// WayPoints 0 to 2 are visited.
		if (distance < 10) {
			Target = WayPoints [waypoint_Number++].transform;
		}
		if (waypoint_Number >= 3) {
			waypoint_Number = 0;
		}
		Agent.SetDestination (Target.position);

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			gameObject.GetComponent<Petrolling> ().attack = true;
		}
	}
}
