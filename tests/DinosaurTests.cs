/*
 * Checks the dinosaurs that LevelScene puts in level 1: the NavMesh patroller copied from the
 * Animals prefab, the two-point walker, the waypoint dinosaur and the chasing dinosaur, and the
 * hit count that kills a Dino. Each test loads the level, then places a dinosaur or sends it the
 * messages the engine would send: OnTriggerEnter with the player's collider or a shootDino
 * collider from Hit, Demage, or a clip name. It then runs frames and reads the dinosaur's
 * Animation clip, NavMeshAgent or position, with the player at the origin.
 */
using UnityEngine;
using Xunit;
using static Host;

public class DinosaurTests
{
	static bool Playing (Component dino, string clip) => dino.GetComponent<Animation> ().IsPlaying (clip);
	static float Distance (Component a, Vector3 b) => Vector3.Distance (a.transform.position, b);

	[Fact]
	public void NavMeshDinosaurPatrolsThenChasesThePlayer ()
	{
		var s = Load (1);
		var agent = s.biter.GetComponent<NavMeshAgent> ();
		var points = s.biter.WayPoints;
		// Placed on point i mod 3, the biter must head for the next one; i = 2 checks the wrap
		// from the third point back to the first.
		for (int i = 0; i < 4; i++) {
			s.biter.transform.position = points [i % 3].transform.position;
			Run (0.2f);
			Assert.Equal (0f, Vector3.Distance (agent.destination, points [(i + 1) % 3].transform.position));
			Assert.True (Playing (s.biter, "walk"));
		}
		s.biter.SendMessage ("OnTriggerEnter", s.player.GetComponent<Collider> ());
		Run (0.5f);
		Assert.True (Playing (s.biter, "run"));
		Assert.False (agent.isStopped);
		Assert.Equal (0f, Vector3.Distance (agent.destination, s.player.transform.position));
	}

	[Fact]
	public void NavMeshDinosaurBitesOnlyWithinAttackingDistance ()
	{
		var s = Load (1);
		var agent = s.biter.GetComponent<NavMeshAgent> ();
		// A shot alone does not set attack; with attack set by hand, the biter at (0,0,3) is
		// within 5 of the player, so it stops and eats, taking the health bar from 100 to between
		// 99.5 and 99.8 in half a second.
		s.biter.SendMessage ("OnTriggerEnter", Hit ("shootDino"));
		Run (0.5f);
		Assert.False (s.biter.attack);
		s.biter.attack = true;
		Run (0.5f);
		Assert.True (Playing (s.biter, "eat") && agent.isStopped);
		Assert.InRange (PlayerHealth.instance.HealthBar.value, 99.5f, 99.8f);
		s.biter.transform.position = new Vector3 (0, 0, 5.01f);
		Run (0.5f);
		Assert.True (Playing (s.biter, "run"));
		Assert.False (agent.isStopped);
	}

	[Fact]
	public void TwoPointWalkerWalksAndRunsBetweenItsTargets ()
	{
		var s = Load (1, 1f / 30);
		var start = s.walker.transform.position;
		Run (1f / 30);
		// One frame of 1/30 s moves the walker 0.01, a walking pace of 0.3 per second; two frames
		// after fire is set, it moves 0.05 toward lower x. The fire field is static, so it stays
		// set for later loads in the same process.
		Assert.Equal (0.01f, Vector3.Distance (start, s.walker.transform.position), 0.001f);
		Assert.True (Playing (s.walker, "walk"));
		s.walker.transform.position = new Vector3 (9.5f, 0, 20);
		petrolling.fire = true;
		Run (2f / 30);
		Assert.Equal (9.45f, s.walker.transform.position.x, 0.001f);
		Assert.True (Playing (s.walker, "run"));
	}

	[Fact]
	public void WaypointDinosaurPatrolsAndChasesWhenShot ()
	{
		var s = Load (1, 1f);
		// Starting at (40,0,40) and walking to (40,0,60), it is near z = 44.8 after the first
		// second.
		Assert.Equal (44.8f, s.triffic.transform.position.z, 0.2f);
		Assert.True (Playing (s.triffic, "walk"));
		float away = Distance (s.triffic, Vector3.zero);
		s.triffic.SendMessage ("OnTriggerEnter", Hit ("shootDino"));
		Run (1f);
		Assert.True (Playing (s.triffic, "run"));
		// Once shot, it runs toward the player at the origin, about 5 closer per second, and it
		// eats from 10.1 away.
		Assert.Equal (away - 5f, Distance (s.triffic, Vector3.zero), 0.2f);
		s.triffic.transform.position = new Vector3 (0, 0, 10.1f);
		Run (2f / 30);
		Assert.True (Playing (s.triffic, "eat"));
	}

	[Fact]
	public void WaypointDinosaurChasesOnTwoHitsAndDiesOnTheSeventh ()
	{
		var s = Load (1);
		var bullet = Hit ("shootDino");
		for (int hit = 1; hit <= 6; hit++) {
			s.triffic.transform.position = new Vector3 (0, 0, 30);
			s.triffic.SendMessage ("OnTriggerEnter", bullet);
			Assert.False (Playing (s.triffic, "die"));
			Run (0.1f);
			// Each round puts it at z = 30, shoots it and checks whether it came closer in 0.1 s,
			// which it does only after the first two hits; none of the six hits kills it.
			Assert.Equal (hit <= 2, Distance (s.triffic, Vector3.zero) < 30f);
			s.triffic.transform.position = new Vector3 (0, 0, 10);
			Run (1f / 30);
		}
		// The seventh hit kills it, and it stays where it died for the next second.
		s.triffic.SendMessage ("OnTriggerEnter", bullet);
		Assert.True (Playing (s.triffic, "die"));
		var at = s.triffic.transform.position;
		Run (1f);
		Assert.True (Playing (s.triffic, "die"));
		Assert.Equal (0f, Distance (s.triffic, at));

		s = Load (1);
		// Seven hits in one frame kill it where it stands, still 30 from the origin.
		s.triffic.transform.position = new Vector3 (0, 0, 30);
		for (int hit = 1; hit <= 7; hit++)
			s.triffic.SendMessage ("OnTriggerEnter", Hit ("shootDino"));
		Run (1f);
		Assert.True (Playing (s.triffic, "die"));
		Assert.Equal (30f, Distance (s.triffic, Vector3.zero));
	}

	[Fact]
	public void ChasingDinosaurRunsAtThePlayerAndBites ()
	{
		var s = Load (1);
		Assert.True (Playing (s.chaser, "walk"));
		s.chaser.SendMessage ("OnTriggerEnter", Hit ("shootDino"));
		Run (1f);
		Assert.True (Playing (s.chaser, "run"));
		// From (-30,0,30), 42.4 from the origin, one second of running leaves it about 37.4 away,
		// so it closes about 5 per second; at 3.9 it eats.
		Assert.Equal (37.4f, Distance (s.chaser, Vector3.zero), 0.2f);
		s.chaser.transform.position = new Vector3 (0, 0, 3.9f);
		Run (1f / 30);
		Assert.True (Playing (s.chaser, "eat"));
	}

	[Fact]
	public void ChasingDinosaurDiesAndStopsOnTheFourthHit ()
	{
		var s = Load (1);
		var bullet = Hit ("shootDino");
		for (int hit = 1; hit <= 3; hit++)
			s.chaser.SendMessage ("OnTriggerEnter", bullet);
		Assert.False (Playing (s.chaser, "die"));
		// The fourth hit kills the chaser at once, and it then stays in place.
		s.chaser.SendMessage ("OnTriggerEnter", bullet);
		Assert.True (Playing (s.chaser, "die"));
		var at = s.chaser.transform.position;
		Run (1f);
		Assert.Equal (0f, Distance (s.chaser, at));
	}

	[Fact]
	public void FourHitsKillADinosaur ()
	{
		var s = Load (1);
		var dino = s.biter.gameObject;
		// Each animation message plays its clip; Fire plays eat.
		foreach (var (message, clip) in new [] { ("Idle", "idle"), ("Walk", "walk"), ("Run", "run"), ("Fire", "eat"), ("die", "die") }) {
			dino.SendMessage (message);
			Assert.True (Playing (s.biter, clip));
		}
		for (int hit = 1; hit <= 3; hit++)
			dino.SendMessage ("Demage");
		Assert.Equal ("Dino", dino.tag);
		dino.SendMessage ("Demage");
		Assert.True (Playing (s.biter, "die"));
		Assert.Equal ("Untagged", dino.tag);
		Assert.False (dino.GetComponent<BoxCollider> ().enabled);
		Assert.Equal (1, PlayerHealth.instance.counter);
		Run (1f / 30);
		Assert.True (dino.GetComponent<AutoMove> () == null);
		Run (6.8f);
		Assert.False (dino == null);
		Run (0.2f);
		Assert.True (dino == null);
	}
}
