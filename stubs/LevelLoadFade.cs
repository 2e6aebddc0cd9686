// Replacement for the first-person controller package's screen fade: drawing is a renderer's work,
// so it logs the fade and keeps its colour and length.
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
	public Color fadeColor;
	public float fadeLength;

	public void FadeAndLoadLevel (Color color, float fadeLength, bool loadLevel)
	{
		fadeColor = color;
		this.fadeLength = fadeLength;
		Debug.Log ("Fade over " + fadeLength + " s");
	}
}
