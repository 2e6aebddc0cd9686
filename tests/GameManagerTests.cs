/*
 * Checks GamManager across levels 1 to 10: starting a level, the HUD texts, each level's kill
 * target and coin reward, the saved progress, failing by a bite or by the timer, waves of spawned
 * dinosaurs and the panel buttons. Tests drive the game by setting PlayerHealth.instance.counter,
 * TimeLeft or PlayerPrefs, then run frames. They read the panels, texts, PlayerPrefs and the
 * console output that Log captures.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class GameManagerTests
{
	[Fact]
	public void StartingLevel4SetsUpTheTimedLevel ()
	{
		LevelScene s = null;
		string log = Log (() => s = Load (4, 1f / 30));
		var levels = s.manager.level.transform;
		// Only child index 3, Level 4, is active.
		Assert.Equal (new [] { 3 }, Enumerable.Range (0, 10).Where (i => levels.GetChild (i).gameObject.activeSelf));
		Assert.True (s.manager.stopPoint.activeSelf && s.manager.TimeShow.activeSelf);
		// Level 4's timer starts at 80, not the 60 that LevelScene sets.
		Assert.Equal (80f, s.manager.TimeLeft, 0.1f);
		Assert.False (s.manager.completePanel.activeSelf || s.manager.FailPanel.activeSelf || s.manager.Pusepanal.activeSelf);
		Assert.Equal (0f, Vector3.Distance (s.manager.Player.transform.position, Vector3.zero));
		Assert.Contains ("banner hidden", log);
		// The switch-gun panel appears about 4 s into level 4 and is hidden again by about 8 s.
		Run (3.9f);
		Assert.False (s.manager.SwitchGunPanal.activeSelf);
		Run (0.2f);
		Assert.True (s.manager.SwitchGunPanal.activeSelf);
		Run (4f);
		Assert.False (s.manager.SwitchGunPanal.activeSelf);
	}

	[Theory]
	[InlineData (7, 0, true)]
	[InlineData (7, 5, false)]
	[InlineData (1, 0, false)]
	public void GunNoticeShowsOnLevel7UnlessGun5 (int level, int gun, bool shown)
	{
		// SelectedGun is static and Engine.Reset leaves it alone, so it goes back to 0 right after
		// loading.
		MenuMain.SelectedGun = gun;
		var s = Load (level, 5f);
		MenuMain.SelectedGun = 0;
		Assert.Equal (shown, s.manager.SwitchGunPanal.activeSelf);
	}

	[Fact]
	public void HudShowsTimerAndKills ()
	{
		var s = Load (1);
		// 125.04 s shows as 02:05, which is 2 minutes and 5 whole seconds left after one frame
		// takes 0.033 off; one Count gives 1 of level 1's target of 5.
		s.manager.TimeLeft = 125.04f;
		PlayerHealth.instance.Count ();
		Run (1f / 30);
		Assert.Equal ("02:05", s.manager.Timer.text);
		Assert.Equal ("1 / 5", s.manager.DinoCount.text);
	}

	[Fact]
	public void TimerStopsAt1AndTheWavesWithIt ()
	{
		var s = Load (2);
		// Counting down from 3 s, the timer halts between 0.9 and 1 instead of reaching 0, and no
		// wave adds to the 15 starting copies.
		s.manager.TimeLeft = 3f;
		Run (15f);
		Assert.InRange (s.manager.TimeLeft, 0.9f, 1f);
		Assert.Equal (15, GameObject.FindObjectsOfType<Petrolling> ().Length);
	}

	[Fact]
	public void KillingTheTargetWinsTheLevel ()
	{
		var s = Load (1);
		// Five dinosaurs with four Demage each meet level 1's target; 50 saved coins plus the
		// reward of 100 give 150, and LevelsCompleted becomes 1.
		PlayerPrefs.SetInt ("TotalCoins", 50);
		foreach (var dino in GameObject.FindObjectsOfType<Petrolling> ().Take (5))
			for (int i = 0; i < 4; i++)
				dino.SendMessage ("Demage");
		Run (1f / 30);
		Assert.Equal ("150", s.manager.Coins.text);
		Assert.Equal (150, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelsCompleted"));
		// The complete panel shows about 6 s after the win, and the interstitial is asked for
		// within the next second.
		Run (5.9f);
		Assert.False (s.manager.completePanel.activeSelf);
		Run (0.2f);
		Assert.True (s.manager.completePanel.activeSelf);
		Assert.Contains ("interstitial", Log (() => Run (1f)));
	}

	[Theory]
	[InlineData (1, 5, 100)]
	[InlineData (2, 6, 100)]
	[InlineData (3, 10, 100)]
	[InlineData (4, 5, 100)]
	[InlineData (5, 15, 100)]
	[InlineData (6, 10, 200)]
	[InlineData (7, 9, 300)]
	[InlineData (8, 13, 500)]
	[InlineData (9, 5, 1000)]
	[InlineData (10, 15, 1500)]
	public void EachLevelHasItsTargetAndReward (int level, int target, int coins)
	{
		var s = Load (level);
		// One kill short of the target leaves Coins.text null; reaching the target shows "target /
		// target" and the level's reward.
		PlayerHealth.instance.counter = target - 1;
		Run (1f / 30);
		Assert.Null (s.manager.Coins.text);
		PlayerHealth.instance.counter = target;
		Run (1f / 30);
		Assert.Equal (target + " / " + target, s.manager.DinoCount.text);
		Assert.Equal (coins.ToString (), s.manager.Coins.text);
	}

	[Theory]
	[InlineData (9, 8, 9)]
	[InlineData (9, 12, 12)]
	[InlineData (10, 10, 10)]
	public void OnlyTheFurthestLevelUnlocksAnother (int level, int before, int after)
	{
		// Winning level 9 with 8 completed raises the count to 9; with 12 completed it stays 12,
		// and winning level 10 with 10 completed leaves 10.
		Load (level);
		PlayerPrefs.SetInt ("LevelsCompleted", before);
		PlayerHealth.instance.counter = level == 10 ? 15 : 5;
		Run (1f / 30);
		Assert.Equal (after, PlayerPrefs.GetInt ("LevelsCompleted"));
	}

	[Fact]
	public void ABitingDinosaurKillsThePlayerAndFailsTheLevel ()
	{
		var s = Load (1);
		// With 0.5 health, one bite kills: hit points go to 0 and a black fade of 4 s starts. The
		// fail panel shows only after the fade, and then the interstitial is asked for.
		PlayerHealth.instance.HealthBar.value = 0.5f;
		s.biter.SendMessage ("OnTriggerEnter", s.player.GetComponent<Collider> ());
		string log = Log (() => Run (1f));
		Assert.True (PlayerHealth.instance.die >= 1);
		Assert.Equal (0f, FPSPlayer.instanse.hitPoints);
		var fade = GameObject.FindObjectsOfType<LevelLoadFade> ().Single ();
		Assert.Equal ((Color.black, 4f), (fade.fadeColor, fade.fadeLength));
		Assert.False (s.manager.FailPanel.activeSelf);
		Run (4f);
		Assert.True (s.manager.FailPanel.activeSelf);
		Assert.Contains ("interstitial", Log (() => Run (1f)));
		Assert.False (s.manager.completePanel.activeSelf);
	}

	[Theory]
	[InlineData (4, true)]
	[InlineData (7, true)]
	[InlineData (1, false)]
	public void RunningOutOfTimeFailsOnlyLevels4And7 (int level, bool fails)
	{
		var s = Load (level);
		// Two seconds left run out within 6 s, but only levels 4 and 7 then fail and zero the hit
		// points.
		s.manager.TimeLeft = 2f;
		Run (6f);
		Assert.Equal (fails, s.manager.FailPanel.activeSelf);
		Assert.Equal (fails ? 0f : 100f, FPSPlayer.instanse.hitPoints);
	}

	[Theory]
	[InlineData (2, 0f, false)]
	[InlineData (3, 40f, false)]
	[InlineData (5, 70f, true)]
	public void WavesSpawnEvery10Seconds (int level, float bonus, bool attack)
	{
		// There are still 15 copies at 9.9 s, and by 20.1 s two more have come. They stand on
		// spawn points (indices 4 to 7 on level 3), and only level 5 sets attack on them. The
		// timer gains the level's bonus, so level 5 ends at 60 - 20.1 + 70 = 109.9.
		var s = Load (level, 9.9f);
		Assert.Equal (15, GameObject.FindObjectsOfType<Petrolling> ().Length);
		Run (10.2f);
		var spawned = GameObject.FindObjectsOfType<Petrolling> ().Skip (15).ToArray ();
		Assert.Equal (2, spawned.Length);
		Assert.All (spawned, d => Assert.Equal (attack, d.attack));
		var points = s.manager.DinoPosition.Skip (level == 3 ? 4 : 0).Select (p => p.transform.position);
		Assert.All (spawned, d => Assert.Contains (points, p => Vector3.Distance (p, d.transform.position) < 0.01f));
		Assert.Equal (60f - 20.1f + bonus, s.manager.TimeLeft, 0.1f);
	}

	[Fact]
	public void HeadshotNoticeHidesAfterOneAndAHalfSeconds ()
	{
		var s = Load (1);
		s.manager.HeedShoot.SetActive (true);
		// With headshoot at 1, the headshot panel hides between 1.4 and 1.6 s, and headshoot
		// becomes 2.
		s.manager.headshoot = 1;
		Run (1.4f);
		Assert.True (s.manager.HeedShoot.activeSelf);
		Run (0.2f);
		Assert.False (s.manager.HeedShoot.activeSelf);
		Assert.Equal (2f, s.manager.headshoot);
	}

	[Fact]
	public void SoundSettingMutesEveryAudioSource ()
	{
		var s = Load (1);
		// Each frame the AudioSource follows the Sound setting: 1 unmutes it and 0 mutes it.
		var audio = s.player.GetComponent<AudioSource> ();
		Assert.True (audio.mute);
		PlayerPrefs.SetInt ("Sound", 1);
		Run (1f / 30);
		Assert.False (audio.mute);
		PlayerPrefs.SetInt ("Sound", 0);
		Run (1f / 30);
		Assert.True (audio.mute);
	}

	[Fact]
	public void PauseFreezesTheTimerUntilResume ()
	{
		var s = Load (1);
		// While paused, TimeLeft does not move and the pause panel replaces the kill panel; after
		// Resume the timer loses 1 per second again.
		s.manager.Puse ();
		float left = s.manager.TimeLeft;
		Run (1f);
		Assert.Equal (left, s.manager.TimeLeft);
		Assert.True (s.manager.Pusepanal.activeSelf);
		Assert.False (s.manager.DinoContPanal.activeSelf);
		s.manager.Resume ();
		Run (1f);
		Assert.False (s.manager.Pusepanal.activeSelf);
		Assert.Equal (left - 1f, s.manager.TimeLeft, 0.01f);
		Assert.True (s.manager.DinoContPanal.activeSelf);
	}

	[Fact]
	public void LeavingALevelLoadsTheRightScene ()
	{
		var gm = Load (4, 5f).manager;
		// Restart reloads scene 2, while next and Home load scene 1; next also sets isNext, and
		// Home asks for an interstitial and leaves the end panels hidden.
		Assert.Equal ("LoadLevel 2", Log (gm.Restart).Trim ());
		Assert.Equal ("LoadLevel 1", Log (gm.next).Trim ());
		Assert.True (GamManager.isNext);
		string home = Log (gm.Home);
		Assert.Contains ("LoadLevel 1", home);
		Assert.Contains ("interstitial", home);
		Assert.False (gm.FailPanel.activeSelf || gm.completePanel.activeSelf);
		gm.GunNotice ();
		Assert.False (gm.SwitchGunPanal.activeSelf);
	}

	[Fact]
	public void RateUsOpensTheStorePage ()
	{
		var gm = Load (1).manager;
		// The log must start with OpenURL and the store's app details address.
		Assert.StartsWith ("OpenURL https://play.google.com/store/apps/details?id=", Log (gm.RateUs));
	}
}
