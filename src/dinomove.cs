/*
 * Starts the dinosaur walking, then, after the first shootDino hit, chases the player and sends
 * Run every frame. It moves toward the player while more than 2 units away and sends Fire on every
 * frame within 4 units, so between 2 and 4 units it does both. The fourth hit sends die, and
 * Update then does nothing.
 */
using UnityEngine;

public class dinomove : MonoBehaviour
{
		bool damage;
		public GameObject player;
		bool iswalking;
		float movespeed = 5f;
		public int bulletcounter;

		void Start ()
		{
				damage = false;
				iswalking = false;
				// damage was just set to false, so Walk is always sent at start.
				if (!damage) {
						BroadcastMessage ("Walk", SendMessageOptions.DontRequireReceiver);
				}
		}
		void Update ()
		{
				
				if (bulletcounter < 4) {
						if (damage == true) {
								if (iswalking == false) {
										BroadcastMessage ("Run", SendMessageOptions.DontRequireReceiver);
								}
								float distance = Vector3.Distance (transform.position, player.transform.position);
								if (distance > 2) {
										Quaternion direction = Quaternion.LookRotation (player.transform.position - transform.position);
										transform.rotation = Quaternion.Slerp (transform.rotation, direction, Time.deltaTime * 100.0f);
										transform.position = Vector3.MoveTowards (transform.position, player.transform.position, Time.deltaTime * movespeed);
								}
								if (distance < 4) {
										BroadcastMessage ("Fire", SendMessageOptions.DontRequireReceiver);
								}

						
						}           

				}
		}
	
		void OnTriggerEnter (Collider col)
		{
				if (col.tag == "shootDino") {
						damage = true;
						print ("damagesdjkfldsjalfdjsklfjlkaj");
						bulletcounter++;
						// RequireReceiver makes Unity log an error if no component on the object
						// or its children handles die.
						if (bulletcounter == 4) {
								iswalking = true;
								BroadcastMessage ("die", SendMessageOptions.RequireReceiver);
						}
				}
		}
		void DestroyEnemy ()
		{
		}
}
