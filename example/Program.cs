// The start: plays one level as the engine would, a frame every 1/30 s, and prints what a player
// would see. dotnet run --project example -- LEVEL [win|lose]
using System;
using System.Linq;
using UnityEngine;

int number = int.Parse (args [0]);
// The run plays to win unless a second argument other than win is given, such as lose.
bool win = args.Length < 2 || args [1] == "win";
var scene = new LevelScene (number);
PlayerPrefs.SetInt ("Sound", 1);
var gm = scene.manager;
var bullet = new GameObject ("Bullet") { tag = "shootDino" }.AddComponent<Collider> ();
var panels = new [] { gm.completePanel, gm.FailPanel, gm.SwitchGunPanal, gm.TimeShow };
var shown = new bool[panels.Length];
int ended = 0;
// Runs at most 600 s of frames, and once a complete or fail panel shows, 45 more frames (1.5 s)
// before stopping.
for (int frame = 1; frame <= 30 * 600 && (ended == 0 || frame <= ended + 45); frame++) {
	Engine.Frame (1f / 30);
	for (int i = 0; i < panels.Length; i++)
		if (panels [i].activeSelf != shown [i])
			Console.WriteLine (panels [i].name + ((shown [i] = panels [i].activeSelf) ? " shown" : " hidden"));
	if (ended == 0 && (gm.completePanel.activeSelf || gm.FailPanel.activeSelf))
		ended = frame;
	if (frame % 30 != 0)
		continue;
	Console.WriteLine ($"{frame / 30,3} s  timer {gm.Timer.text}  kills {gm.DinoCount.text}");
	// Coins.text stays null until the level is won; each second one Dino-tagged Petrolling gets
	// Demage until its tag changes (four hits in the tests), and the waypoint and chasing
	// dinosaurs are shot up to 7 and 4 hits.
	if (win && gm.Coins.text == null) {
		var dino = GameObject.FindObjectsOfType<Petrolling> ().FirstOrDefault (d => d.tag == "Dino");
		while (dino != null && dino.tag == "Dino")
			dino.SendMessage ("Demage");
		if (scene.triffic.bulletCounter < 7)
			scene.triffic.SendMessage ("OnTriggerEnter", bullet);
		if (scene.chaser.bulletcounter < 4)
			scene.chaser.SendMessage ("OnTriggerEnter", bullet);
	} else if (frame == 30)
		scene.biter.SendMessage ("OnTriggerEnter", scene.player.GetComponent<Collider> ());
}
if (gm.completePanel.activeSelf)
	gm.next ();
else
	gm.Restart ();
Console.WriteLine ($"TotalCoins {PlayerPrefs.GetInt ("TotalCoins")}, LevelsCompleted {PlayerPrefs.GetInt ("LevelsCompleted")}");
