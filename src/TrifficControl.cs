/*
 * Moves a dinosaur around its waypoints in a loop. The first two shootDino hits make it run at the
 * player. Once within 10 units it sends Fire once and goes back to patrolling. The seventh hit
 * sends die and stops all movement.
 */
using UnityEngine;

public class TrifficControl : MonoBehaviour
{
	public GameObject[] waypoints;
	public int CurrentIndex;
	public float MoveSpeed = 5.0f;
	public int bulletCounter;
	bool attacking;
	public GameObject Player;
	public static TrifficControl instance;
	bool Attack;

	void Start ()
	{
		attacking = false;
		Attack = true;
	}

	void Update ()
	{
		// Attack is cleared on the seventh hit, so a dead dinosaur neither patrols nor chases.
		if (!Attack)
			return;
		// Within 1 unit of the current waypoint, the index moves on and wraps from the last
		// waypoint back to 0.
		float distace = Vector3.Distance (transform.position, waypoints [CurrentIndex].transform.position);
		if (!attacking) {
			if (distace > 1.0f) {
				BroadcastMessage ("Walk", SendMessageOptions.DontRequireReceiver);
				Quaternion direction = Quaternion.LookRotation (waypoints [CurrentIndex].transform.position - transform.position);
				// A turn factor of deltaTime × 50 is about 0.83 at 60 fps, so the dinosaur faces
				// its target almost at once.
				transform.rotation = Quaternion.Slerp (transform.rotation, direction, Time.deltaTime * 50.0f);
				transform.position = Vector3.MoveTowards (transform.position, waypoints [CurrentIndex].transform.position, Time.deltaTime * MoveSpeed);
			}

			if (distace <= 1.0f) {
				if (CurrentIndex < waypoints.Length - 1) {
					CurrentIndex++;
				} else {
					CurrentIndex = 0;
				}
			}
		}
		// Both modes measure against waypoints[CurrentIndex], so waypoints must not be empty, even
		// while chasing.
		float PlayerDistance = Vector3.Distance (transform.position, Player.transform.position);
		if (attacking) {
			BroadcastMessage ("Run", SendMessageOptions.DontRequireReceiver);
			if (PlayerDistance > 10f) {
				Quaternion PlayerDirection = Quaternion.LookRotation (Player.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, PlayerDirection, Time.deltaTime * 50.0f);
				transform.position = Vector3.MoveTowards (transform.position, Player.transform.position, Time.deltaTime * MoveSpeed);
			}
			// Reaching the player ends the chase. Each chase sends Fire once, and the dinosaur
			// then resumes patrolling.
			if (PlayerDistance <= 10f) {
				attacking = false;
				Attack = true;
				print ("attacking player");
				if (Attack)
					BroadcastMessage ("Fire", SendMessageOptions.DontRequireReceiver);
			}
		} 
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "shootDino") {
			print ("ghit");
			bulletCounter++;
			// Hits 1 and 2 start a chase, hits 3 to 6 do not, and hit 7 and every later hit sends
			// die.
			if (bulletCounter <= 2)
				attacking = true;
			if (bulletCounter > 6) {
				Attack = false;
				BroadcastMessage ("die", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
