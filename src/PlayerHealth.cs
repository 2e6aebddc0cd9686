/*
 * Holds the kill counter and death count that GamManager reads through instance. Fail drains
 * HealthBar by about 1 per second while it is called every frame, and increases die on each call
 * once the bar is empty.
 */
using UnityEngine.UI;
using UnityEngine;
public class PlayerHealth : MonoBehaviour
{
		public static PlayerHealth instance;
		public int counter;
		public int die;
		public bool blood;
		public Slider HealthBar;

		void Start ()
		{
				instance = this;
				blood = false;
		}

		void Update ()
		{

		}

		public void Count ()
		{
				counter++;
		}

		public void Fail ()
		{
				HealthBar.value -= 1 * Time.deltaTime;
				if (HealthBar.value <= 0)
						die++;

		}
}
