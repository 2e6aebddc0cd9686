/*
 * Exercises gameplay components one at a time: each test loads a level through Host or builds only
 * the objects it needs, drives them by sending engine messages directly, advances time in 1/30 s
 * frames, then checks fields, positions or which objects still exist. Tests run one after another
 * because they share static state such as Input and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class WorldTests
{
	[Fact]
	public void PlayerHealthCountsKillsAndDrainsWhileBitten ()
	{
		Load (1);
		var health = PlayerHealth.instance;
		health.Count ();
		Assert.Equal (1, health.counter);
		health.HealthBar.value = 0.05f;
		health.Fail ();
		// From 0.05 one call takes 1/30 off, leaving about 0.0167, and die is still 0; the next
		// two calls bring die to 2.
		Assert.Equal (0.05f - 1f / 30, health.HealthBar.value, 0.0001f);
		Assert.Equal (0, health.die);
		health.Fail ();
		health.Fail ();
		Assert.Equal (2, health.die);
	}

	static (GameObject fragment, GameObject explosion) Fragment ()
	{
		Engine.Reset ();
		// Marked as a prefab so it is not found as a scene object; only a spawned copy turns up in
		// the Explosion search.
		var explosion = new GameObject ("Explosion") { isPrefab = true };
		var fragment = new GameObject ("Fragment");
		fragment.AddComponent<BombFragment> ().explosion = explosion;
		return (fragment, explosion);
	}

	static Collision Contact (GameObject with, Vector3 point) =>
		new Collision { collider = with.AddComponent<Collider> (), contacts = new [] { new ContactPoint { point = point } } };

	[Fact]
	public void BombFragmentFliesAndExplodesOnWhatItHits ()
	{
		var (fragment, explosion) = Fragment ();
		Run (1f);
		// Thirty frames of 1/30 s put the fragment 5 units from the origin.
		Assert.Equal (5f, Vector3.Distance (fragment.transform.position, Vector3.zero), 0.01f);
		fragment.SendMessage ("OnCollisionEnter", Contact (new GameObject ("Rock"), new Vector3 (1, 2, 3)));
		Run (1f / 30);
		// Compared with == because a destroyed object equals null there.
		Assert.True (fragment == null);
		var copy = GameObject.FindObjectsOfType<Transform> ().Single (t => t.gameObject.name == "Explosion");
		Assert.Equal (0f, Vector3.Distance (copy.position, new Vector3 (1, 2, 3)));
	}

	[Fact]
	public void BombFragmentPassesAnotherFragment ()
	{
		var (fragment, _) = Fragment ();
		var other = new GameObject ("Other");
		other.AddComponent<BombFragment> ();
		Run (1f / 30);
		// Contact adds a Collider to an object that already carries a BombFragment, so this is a
		// fragment hitting a fragment.
		fragment.SendMessage ("OnCollisionEnter", Contact (other, Vector3.zero));
		Run (1f / 30);
		Assert.False (fragment == null);
		Assert.DoesNotContain (GameObject.FindObjectsOfType<Transform> (), t => t.gameObject.name == "Explosion");
	}

	[Fact]
	public void ShellOnTheTerrainRaisesTheAlert ()
	{
		Engine.Reset ();
		var terrain = new GameObject ("Terrain").AddComponent<TerrainContact> ();
		Run (1f / 30);
		terrain.SendMessage ("OnTriggerEnter", Hit ("Player"));
		Assert.False (terrain.alert);
		terrain.SendMessage ("OnTriggerEnter", Hit ("shell"));
		Assert.True (terrain.alert);
	}

	[Fact]
	public void TouchButtonKeepsTheNewestTouch ()
	{
		var button = new GameObject ("Button").AddComponent<TouchController> ();
		Input.touches = new Touch[3];
		button.SendMessage ("OnPress", true);
		Assert.True (button.canTouch);
		// With three touches the newest has index 2.
		Assert.Equal (2, button.touchVal);
		button.SendMessage ("OnPress", false);
		Assert.False (button.canTouch);
		Assert.Equal (0, button.touchVal);
	}

	[Fact]
	public void LookingAroundHoldsThePitchWithin80Degrees ()
	{
		Engine.Reset ();
		var camera = new GameObject ("Camera").AddComponent<Touch_Custom> ();
		Run (1f / 30);
		Input.touches = new [] { new Touch { deltaPosition = new Vector2 (0, 1000) } };
		camera.SendMessage ("ONTouchMovedAnywhare");
		// A 1000-pixel upward drag is held at the -80 degree limit.
		Assert.True (camera.transform.rotation == Quaternion.Euler (-80, 0, 0));
		Input.axes ["Mouse Y"] = -30;
		camera.SendMessage ("ONMouse");
		// Cleared so the mouse value does not carry into later tests.
		Input.axes ["Mouse Y"] = 0;
		Assert.True (camera.transform.rotation == Quaternion.Euler (-70, 0, 0));
	}
}
