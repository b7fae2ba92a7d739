// The game's start: does the engine's part on the stand-in (stubs/UnityEngine). It loads the intro, fires the
// movie clips' animation events, picks level 1 in the menu, flies each level to its goal (once letting the wall
// reach the player, so that the level restarts) and lets the ending screen play until the game quits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register ();
Engine.Load ("0");
Report ("scene 0 loaded");
Engine.Step ();
Engine.Find ("Movie1").SendMessage ("PlayCrySound");
Engine.Find ("Movie1").SendMessage ("PlayNextMovie");
Engine.Step ();
Report ("movie: Movie2 shown, Movie1 hidden");
Engine.Find ("Movie2").SendMessage ("GoToLevelSelectScene");
Engine.Step ();
Engine.Step (60);
Report ("scene " + Application.loadedLevelName + " loaded, the menu shows levels "
	+ string.Join (", ", Enumerable.Range (1, 10).Where (i => Engine.Find ("Level" + i).activeSelf)));
Engine.Find ("Level1").SendMessage ("OnButtonClicked");
Engine.Step (60);

bool died = false;
while (Application.loadedLevelName != "level11") {
	string scene = Application.loadedLevelName;
	GameObject player = GameObject.FindGameObjectWithTag ("Player");
	GameObject wall = GameObject.FindGameObjectWithTag ("BackBlock");
	GameObject aim = Engine.Find ("AimArea");
	// Once, in level 3, the player taps only once and the wall catches up.
	bool dying = scene == "level3" && !died;
	Report ("scene " + scene + " loaded");
	for (int frame = 0; player.transform.position.x < aim.transform.position.x; frame++) {
		if (frame == 0 || !dying && frame % 10 == 0) {
			Engine.Tap (Screen.width / 2, Screen.height / 2);
		}
		Engine.Step ();
		if (frame % 20 == 0) {
			Report (State (player, wall));
		}
		if (wall.transform.position.x + 1 >= player.transform.position.x) {
			Report ("the wall reaches the player: " + State (player, wall));
			wall.SendMessage ("OnCollisionEnter2D", new Collision2D (player));
			Engine.Step (10);
			player.SendMessage ("PlayExploseSound");
			player.SendMessage ("IsKilled");
			died = true;
			break;
		}
	}
	if (!dying) {
		player.SendMessage ("OnTriggerEnter2D", aim.GetComponent<Collider2D> ());
	}
	while (GameObject.FindGameObjectWithTag ("Player") == player) {
		Engine.Step ();
	}
	Report ("the panel's alpha reached " + player.GetComponent<PlayerController> ().Panel.GetComponent<Image> ().color.a.ToString ("0.00"));
	int next = int.Parse (scene.Substring (5)) + 1;
	Report (dying ? "the level restarts" : "level " + next + (PlayerDataManager.GetInstance ().IsLevelLocked (next) ? " is locked" : " is open"));
}

Report ("scene level11 loaded");
for (int frame = 0; !Engine.HasQuit; frame++) {
	Engine.Step ();
	if (frame % 60 == 0) {
		Report ("ending: image alpha " + Engine.Find ("Image").GetComponent<Image> ().color.a.ToString ("0.00")
			+ ", image 2 alpha " + Engine.Find ("Image2").GetComponent<Image> ().color.a.ToString ("0.00"));
	}
}
Report ("the game quit");

static string State (GameObject player, GameObject wall) {
	Vector2 playerVelocity = player.GetComponent<Rigidbody2D> ().velocity;
	Vector2 wallVelocity = wall.GetComponent<Rigidbody2D> ().velocity;
	return $"player x {player.transform.position.x:0.00} velocity ({playerVelocity.x:0.00}, {playerVelocity.y:0.00}), "
		+ $"wall x {wall.transform.position.x:0.00} velocity ({wallVelocity.x:0.00}, {wallVelocity.y:0.00})";
}

static void Report (string what) {
	Console.WriteLine (what + (Engine.Played.Count > 0 ? "; sounds played: " + string.Join (", ", Engine.Played) : ""));
	Engine.Played.Clear ();
}
