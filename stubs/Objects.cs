// Stand-in for the Unity engine (UnityEngine): scene objects, components, Destroy and Instantiate,
// messages, Invokes and the frame that the engine runs. Engine.Frame is the host's call; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Gone (Object o) => ReferenceEquals (o, null) || o.destroyed;
		public static bool operator == (Object a, Object b) => Gone (a) ? Gone (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();
		internal Object Clone () => (Object)MemberwiseClone ();

		public static void Destroy (Object obj, float t = 0f)
		{
			if (!Gone (obj))
				Engine.doomed.Add ((obj, Time.time + t));
		}

		/// <summary>
		/// Components are copied field by field here, so a copy shares arrays and object references
		/// with the original, whereas Unity copies serialized fields and redirects references
		/// inside the copied hierarchy; Awake waits for the next Engine.Frame instead of running
		/// during the call as in Unity.
		/// </summary>
		public static GameObject Instantiate (GameObject original)
		{
			var copy = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.components.Clear ();
			foreach (var c in original.components) {
				var k = (Component)c.Clone ();
				k.gameObject = copy;
				copy.components.Add (k);
				if (k is Transform t)
					(copy.transform = t).children = new List<Transform> ();
				if (k is MonoBehaviour b) {
					b.awoken = b.started = false;
					b.invokes = new List<(string, float, float)> ();
				}
			}
			copy.transform.parent = null;
			foreach (var child in original.transform.children)
				Instantiate (child.gameObject).transform.SetParent (copy.transform);
			return copy;
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T[] FindObjectsOfType<T> () => Engine.Components ().OfType<T> ().ToArray ();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		// A prefab stays outside the scene: it never runs, its copies do.
		public bool isPrefab;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		internal bool Live => !destroyed && activeSelf && !isPrefab && (transform.parent == null || transform.parent.gameObject.Live);

		/// <summary>
		/// Awake waits for the next Engine.Frame here, while Unity calls it inside AddComponent on
		/// an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public void SetActive (bool value) => activeSelf = value;
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.Live && o.tag == tag);

		/// <summary>
		/// A message with no receiver is ignored here, while Unity's default option logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var c in components.ToArray ())
				Engine.Call (c, methodName, value);
		}

		public void BroadcastMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast (methodName) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("BroadcastMessage " + methodName + " has no receiver");
		}

		bool Broadcast (string methodName) => transform.children.ToArray ().Aggregate (
			components.ToArray ().Aggregate (false, (taken, c) => Engine.Call (c, methodName, null) | taken),
			(taken, child) => child.gameObject.Broadcast (methodName) | taken);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public void SendMessage (string methodName, object value = null) => gameObject.SendMessage (methodName, value);
		public void BroadcastMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage (methodName, options);
	}

	public class Transform : Component
	{
		/// <summary>
		/// Each object keeps its own position here, so moving a parent does not move its children,
		/// unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform> ();

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler (value); }
		public void Rotate (float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		public void Translate (float x, float y, float z) => position = position + rotation * new Vector3 (x, y, z);
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);

		public void SetParent (Transform p)
		{
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal List<(string method, float due, float rate)> invokes = new List<(string, float, float)> ();

		public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, 0f);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => invokes.Add ((methodName, Time.time + time, repeatRate));
		public void CancelInvoke (string methodName) => invokes.RemoveAll (i => i.method == methodName);
		public static void print (object message) => Debug.Log (message);
	}

	// The host's side of the engine: it runs frames and clears the scene between runs.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(Object obj, float due)> doomed = new List<(Object, float)> ();

		internal static Component[] Components () => objects.Where (o => o.Live).SelectMany (o => o.components).ToArray ();

		internal static bool Call (Component c, string methodName, object value)
		{
			for (var type = c.GetType (); type != null; type = type.BaseType) {
				var m = type.GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null) {
					m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { value }, null);
					return true;
				}
			}
			return false;
		}

		// One frame of the given length: Awake, Start, Update, then due Invokes and due Destroys.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Components ().OfType<MonoBehaviour> ().Where (b => !b.awoken))
				if (b.gameObject.Live) {
					b.awoken = true;
					Call (b, "Awake", null);
				}
			foreach (var b in Components ().OfType<MonoBehaviour> ().Where (b => !b.started))
				if (b.gameObject.Live) {
					b.started = true;
					Call (b, "Start", null);
				}
			foreach (var b in Components ().OfType<MonoBehaviour> ())
				if (!b.destroyed && b.gameObject.Live)
					Call (b, "Update", null);
			while (true) {
				var due = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ())
					.SelectMany (b => b.invokes.Select (i => (b, i))).Where (x => x.i.due <= Time.time)
					.OrderBy (x => x.i.due).FirstOrDefault ();
				if (due.b == null)
					break;
				due.b.invokes.Remove (due.i);
				if (due.i.rate > 0)
					due.b.invokes.Add ((due.i.method, due.i.due + due.i.rate, due.i.rate));
				Call (due.b, due.i.method, null);
			}
			foreach (var d in doomed.Where (d => d.due <= Time.time).ToArray ()) {
				doomed.Remove (d);
				Remove (d.obj);
			}
		}

		static void Remove (Object obj)
		{
			if (obj is GameObject go) {
				foreach (var child in go.transform.children.ToArray ())
					Remove (child.gameObject);
				go.transform.SetParent (null);
				objects.Remove (go);
				go.components.ForEach (c => c.destroyed = true);
			} else if (obj is Component c)
				c.gameObject.components.Remove (c);
			obj.destroyed = true;
		}

		public static void Reset ()
		{
			objects.Clear ();
			doomed.Clear ();
			Time.time = 0f;
			Time.timeScale = 1f;
		}
	}
}
