/*
 * Fires a fragment in a random direction at speed units per second, then spawns the explosion
 * prefab where it first touches anything other than another fragment, and removes itself.
 */
using System;
using UnityEngine;
public class BombFragment : MonoBehaviour
{
		public GameObject explosion;
		public float speed = 5.0f;
	
		void Start ()
		{
				transform.Rotate (UnityEngine.Random.Range (-180, 180), UnityEngine.Random.Range (-180, 180), UnityEngine.Random.Range (-180, 180));
		}

		void Update ()
		{		
				transform.Translate (0.0f, 0.0f, speed * Time.deltaTime);
		}

		/// <summary>
		/// Contact with another BombFragment is ignored, so fragments spawned close together do not
		/// detonate each other.
		/// </summary>
		void OnCollisionEnter (Collision col)
		{
				if (col.collider.gameObject.GetComponent<BombFragment> () == null)
						Explode (col.contacts [0].point);
		}

		void Explode (Vector3 position)
		{
				if (explosion != null)
						Instantiate (explosion, position, Quaternion.identity);
				Destroy (gameObject);
		}
}
