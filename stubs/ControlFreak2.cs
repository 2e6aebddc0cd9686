// Replacement for the touch input package (ControlFreak2): its touch count is the engine's.
namespace ControlFreak2
{
	public static class CF2Input
	{
		public static int touchCount => UnityEngine.Input.touchCount;
	}
}
