// The level scene as the scene file would hold it, built in code: the level root with its ten
// levels and their dinosaurs, the player, the panels and texts, the spawn points, the prefabs and
// the GamManager wired to them. Building it sets MenuMain.currentLevel, as the menu does.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelScene
{
	/// <summary>
	/// Handles that Program and the tests read; biter is the first Animals copy placed in the
	/// chosen level, and the other three are that level's own dinosaurs.
	/// </summary>
	public readonly GamManager manager;
	public readonly GameObject player, animals;
	public readonly Petrolling biter;
	public readonly TrifficControl triffic;
	public readonly dinomove chaser;
	public readonly petrolling walker;

	public LevelScene (int number)
	{
		// Clears every object, every pending Destroy and the clock, so a second LevelScene in one
		// process starts from an empty scene; PlayerPrefs and static fields such as
		// MenuMain.SelectedGun are left as they are.
		Engine.Reset ();
		MenuMain.currentLevel = number;
		// Scene index 2 is the one that Restart is seen to reload in the tests.
		Application.loadedLevel = 2;

		player = Make ("Player", new Vector3 (0, 0, -50), "Player");
		player.AddComponent<Collider> ();
		player.AddComponent<AudioSource> ();
		player.AddComponent<FPSPlayer> ();
		var health = player.AddComponent<PlayerHealth> ();
		health.HealthBar = Make ("HealthBar").AddComponent<Slider> ();
		health.HealthBar.value = 100f;
		// The origin marker tagged playerPos; once a level has started, the tests find the player
		// here rather than at its start at z = -50.
		Make ("PlayerPos", Vector3.zero, "playerPos");

		animals = Dino ("Animals", Vector3.zero, null);
		// As a prefab the Animals object is not live, so frames skip it and only its copies run;
		// the manager gets it through Animals for its waves.
		animals.isPrefab = true;
		var patrol = animals.AddComponent<Petrolling> ();
		patrol.WayPoints = new [] { Make ("WayPoint 1", new Vector3 (0, 0, 80)), Make ("WayPoint 2", new Vector3 (40, 0, 80)),
			Make ("WayPoint 3", new Vector3 (-40, 0, 80)) };
		// The first copy sits at (0,0,3) and the player at the origin, so 3 is inside this 5; the
		// bite test moves it to z = 5.01, just outside, and it runs again.
		patrol.AttackingDistance = 5f;
		animals.AddComponent<NavMeshAgent> ();
		var fade = Make ("LevelLoadFade");
		fade.isPrefab = true;
		fade.AddComponent<LevelLoadFade> ();

		var level = Make ("Levels");
		// Ten level holders, all inactive; level n is child n - 1, so a number outside 1 to 10
		// makes GetChild throw.
		for (int i = 1; i <= 10; i++)
			Make ("Level " + i, Vector3.zero, "Untagged", level.transform).SetActive (false);
		var chosen = level.transform.GetChild (number - 1);
		// Fifteen copies: the first at (0,0,3), in biting range of the origin, and the rest in a
		// row at z = 60 with x = 4, 8 … 56; as children of an inactive level they run only once
		// that level is made active.
		for (int i = 0; i < 15; i++)
			GameObject.Instantiate (animals, i == 0 ? new Vector3 (0, 0, 3) : new Vector3 (4 * i, 0, 60), Quaternion.identity).transform.SetParent (chosen);
		// Child 0 is the copy at (0,0,3), because it was parented first.
		biter = chosen.GetChild (0).GetComponent<Petrolling> ();
		triffic = Dino ("Triffic", new Vector3 (40, 0, 40), chosen).AddComponent<TrifficControl> ();
		triffic.waypoints = new [] { Make ("Triffic Point 1", new Vector3 (40, 0, 40)), Make ("Triffic Point 2", new Vector3 (40, 0, 60)) };
		triffic.Player = player;
		// It starts 42.4 from the origin (the square root of 30² + 30²); the tests expect about
		// 37.4 after one second of running.
		chaser = Dino ("Chaser", new Vector3 (-30, 0, 30), chosen).AddComponent<dinomove> ();
		chaser.player = player;
		// Untagged and without AnimController, unlike the dinosaurs built by Dino; it goes between
		// x = 10 and x = -10 at z = 20.
		walker = Make ("Walker", new Vector3 (0, 0, 20), "Untagged", chosen).AddComponent<petrolling> ();
		walker.gameObject.AddComponent<Animation> ();
		walker.target1 = Make ("Walker Point 1", new Vector3 (10, 0, 20));
		walker.target2 = Make ("Walker Point 2", new Vector3 (-10, 0, 20));

		manager = Make ("GamManager").AddComponent<GamManager> ();
		manager.level = level;
		manager.Player = player;
		manager.completePanel = Make ("CompletePanel");
		manager.FailPanel = Make ("FailPanel");
		manager.Pusepanal = Make ("PausePanel");
		manager.DinoContPanal = Make ("KillPanel");
		// These four start inactive; the panels above start active, and the tests find complete,
		// fail and pause hidden once the level has started.
		manager.SwitchGunPanal = Hidden ("SwitchGunPanel");
		manager.TimeShow = Hidden ("TimerPanel");
		manager.HeedShoot = Hidden ("HeadshotPanel");
		manager.stopPoint = Hidden ("StopPoint");
		manager.DinoCount = Make ("KillText").AddComponent<Text> ();
		manager.Coins = Make ("CoinsText").AddComponent<Text> ();
		manager.Timer = Make ("TimerText").AddComponent<Text> ();
		manager.Animals = new [] { animals };
		// Eight spawn points on a circle of radius 40 about the origin, 45 degrees apart: i = 0
		// gives (0,0,40), i = 2 gives (40,0,0) and i = 4 gives (0,0,-40); level 3's waves use only
		// indices 4 to 7.
		manager.DinoPosition = Enumerable.Range (0, 8)
			.Select (i => Make ("DinoPosition " + i, new Vector3 (40 * MathF.Sin (i * MathF.PI / 4), 0, 40 * MathF.Cos (i * MathF.PI / 4)))).ToArray ();
		// The tests see level 4 start with 80 instead of this 60.
		manager.TimeLeft = 60f;
		// The fade prefab is not live itself, so the single live LevelLoadFade that the fail test
		// finds is a copy.
		manager.levelLoadFadeObj = fade;
	}

	/// <summary>
	/// Each GameObject registers itself with the engine in its constructor, so whatever Make builds
	/// is part of the scene; a null parent keeps the object at the root.
	/// </summary>
	static GameObject Make (string name, Vector3 position = default, string tag = "Untagged", Transform parent = null)
	{
		var go = new GameObject (name) { tag = tag };
		go.transform.position = position;
		go.transform.SetParent (parent);
		return go;
	}

	static GameObject Hidden (string name)
	{
		var go = Make (name);
		go.SetActive (false);
		return go;
	}

	static GameObject Dino (string name, Vector3 position, Transform parent)
	{
		var go = Make (name, position, "Dino", parent);
		go.AddComponent<Animation> ();
		go.AddComponent<BoxCollider> ();
		go.AddComponent<AnimController> ().attackDemage = 25f;
		return go;
	}
}
