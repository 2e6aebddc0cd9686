// Stand-in for the Unity engine's UI widgets (UnityEngine.UI): a label's text and a slider's value.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float value;
	}
}
