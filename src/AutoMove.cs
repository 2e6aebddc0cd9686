using UnityEngine;

// The mover of a dinosaur; AnimController's Death removes it so that a dead body stays still.
public class AutoMove : MonoBehaviour
{
}
