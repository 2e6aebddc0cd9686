using UnityEngine;

// The main menu's script: the level and the gun that the player chose there.
public class MenuMain : MonoBehaviour
{
	public static int currentLevel;
	public static int SelectedGun;
}
