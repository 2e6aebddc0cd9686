/*
 * Plays this animal's animation clips by name and tracks its health. Walk, Run, Fire and die have
 * the same names as the messages that the movement scripts send with BroadcastMessage, and Fire
 * also drains the player's health bar.
 */
using UnityEngine;

public class AnimController: MonoBehaviour
{
		public Animation animCntrlr;
		public bool IsChild;
		public float attackDemage;
		float health=100f;

		

		void Awake ()
		{
				animCntrlr = transform.GetComponent<Animation> ();
				
		}

		void Start ()
		{
				animCntrlr = GetComponent<Animation> ();
		}
		void Death ()
		{
				animCntrlr.Play ("die");
				transform.tag = "Untagged";
				transform.GetComponent<BoxCollider> ().enabled = false;
				Destroy (GetComponent<AutoMove> ());
				Destroy (transform.gameObject, 7);
		}

		/// <summary>
		/// Each call subtracts attackDemage from health, which starts at 100. With attackDemage 25,
		/// the fourth call reaches 0, which runs Death and adds one kill to PlayerHealth's counter.
		/// </summary>
		void Demage ()
		{
				health -= attackDemage;
				print ("Demage");
				if (health <= 0) {
						print ("Death");
						Death ();
						PlayerHealth.instance.Count ();
				}
		}

		void Idle ()
		{
				animCntrlr.Play ("idle");
		}

		void Walk ()
		{
				animCntrlr.Play ("walk");
		}

		void Run ()
		{
				animCntrlr.Play ("run");
		}

		void Fire ()
		{
				animCntrlr.Play ("eat");
				PlayerHealth.instance.Fail ();
		}

		void die ()
		{
				animCntrlr.Play ("die");
		}

}
