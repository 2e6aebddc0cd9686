// Replacement for the first-person controller package's player: its hit points, reached through
// the instance that it sets in Awake.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public static FPSPlayer instanse;
	public float hitPoints = 100f;

	void Awake ()
	{
		instanse = this;
	}
}
