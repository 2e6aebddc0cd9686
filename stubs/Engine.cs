// Stand-in for the Unity engine's services and components (UnityEngine): time, input, saved
// settings, scene loading, the console, animation, physics shapes, audio and the navigation agent.
// The host sets the input; scene loads and web pages are only logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, timeScale = 1f;
		internal static float time;
	}

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints [key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel (int index) => Debug.Log ("LoadLevel " + index);
		public static void OpenURL (string url) => Debug.Log ("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	public class Animation : Component
	{
		string playing;
		public void Play (string animation) => playing = animation;
		public bool IsPlaying (string name) => playing == name;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public class AudioSource : Component
	{
		public bool mute;
	}

	// Keeps where it is sent and whether it is stopped; with no navigation mesh it moves nothing.
	public class NavMeshAgent : Component
	{
		public Vector3 destination;
		public bool isStopped;
		public void SetDestination (Vector3 target) => destination = target;
		public void Stop () => isStopped = true;
		public void Resume () => isStopped = false;
	}
}
