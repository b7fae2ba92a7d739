// The game's scenes, built in code with the objects and fields that the scripts read, as the scene files
// would hold them (scene files are not written). Art and sound are blank placeholders: an AudioClip is only
// a name and a length.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Engine.Load clears every object, routine and invoke, then runs the builder stored here under
	/// the scene name. The names are "0" for the intro, "1" for the menu, "level1" to "level10",
	/// which all share the one Level builder, and "level11" for the ending.
	/// </summary>
	public static void Register () {
		Engine.Scenes ["0"] = Intro;
		Engine.Scenes ["1"] = LevelSelect;
		for (int i = 1; i <= 10; i++) {
			Engine.Scenes ["level" + i] = Level;
		}
		Engine.Scenes ["level11"] = Ending;
	}

	private static void Intro () {
		new GameObject ("Statistics").AddComponent<StatisticsController> ();
		// Movie2 is built first so that Movie1 can take it as NextMovie. It starts inactive, so
		// its behaviours get no Start or Update, and tag lookups skip it, until it is activated.
		GameObject second = Movie ("Movie2", null);
		second.SetActive (false);
		Movie ("Movie1", second);
	}

	private static GameObject Movie (string name, GameObject next) {
		GameObject movie = new GameObject (name);
		movie.AddComponent<Animator> ();
		MovieController controller = movie.AddComponent<MovieController> ();
		controller.NextMovie = next;
		controller.AudioClipCry = new AudioClip ("cry", 2);
		return movie;
	}

	private static void LevelSelect () {
		GameObject menu = new GameObject ("LevelSelect");
		LevelUIController controller = menu.AddComponent<LevelUIController> ();
		controller.Image = menu.AddComponent<Image> ();
		controller.Buttons = new Button [10];
		// Index i holds the button for level i + 1, so Buttons[0] sits on "Level1" with
		// LevelType.Level1, which has the value 1. Every button points back to the one menu
		// controller.
		for (int i = 0; i < 10; i++) {
			GameObject button = new GameObject ("Level" + (i + 1));
			button.AddComponent<Image> ();
			LevelButtonController levelButton = button.AddComponent<LevelButtonController> ();
			levelButton.LevelType = (LevelType) (i + 1);
			levelButton.LevelUIController = controller;
			controller.Buttons [i] = button.AddComponent<Button> ();
		}
	}

	private static void Level () {
		GameObject panel = new GameObject ("Panel");
		// The panel begins fully transparent, with alpha 0. Both the player and the wall are
		// handed this same panel.
		panel.AddComponent<Image> ().color = new Color (0, 0, 0, 0);

		GameObject player = new GameObject ("Player") { tag = "Player" };
		PlayerController controller = player.AddComponent<PlayerController> ();
		controller.Panel = panel;
		controller.Force = new Vector2 (50, 100);
		// Each sound is named after its field: AudioClipFly plays "fly".
		foreach (FieldInfo field in typeof (PlayerController).GetFields ().Where (f => f.FieldType == typeof (AudioClip))) {
			// Substring(9) drops the nine letters of "AudioClip" before lowering the case. Only
			// public fields are set, since GetFields called without flags returns public ones.
			field.SetValue (controller, new AudioClip (field.Name.Substring (9).ToLower (), 1));
		}
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<PolygonCollider2D> ();
		player.AddComponent<Animator> ();

		GameObject wall = new GameObject ("BackBlock") { tag = "BackBlock" };
		// The wall starts 10 units behind the player, who stays at the default x of 0. The goal is
		// 30 units ahead. With a gravity scale of 0 the wall keeps its height while it moves.
		wall.transform.position = new Vector3 (-10, 0, 0);
		wall.AddComponent<Rigidbody2D> ().gravityScale = 0;
		BackBlockController block = wall.AddComponent<BackBlockController> ();
		block.Panel = panel;
		block.XVelecoty = 2;
		block.MusicClips = new [] { new AudioClip ("music1", 60), new AudioClip ("music2", 60) };

		GameObject aim = new GameObject ("AimArea") { tag = "AimArea" };
		aim.transform.position = new Vector3 (30, 0, 0);
		// A bare Collider2D marks the goal. The host delivers reaching it by sending it with
		// OnTriggerEnter2D.
		aim.AddComponent<Collider2D> ();

		new GameObject ("Camera").AddComponent<CameraTrace> ().Target = player.transform;
	}

	private static void Ending () {
		GameObject screen = new GameObject ("Finish");
		screen.AddComponent<AudioSource> ().clip = new AudioClip ("ending", 3);
		FinishUI finish = screen.AddComponent<FinishUI> ();
		finish.Image = new GameObject ("Image").AddComponent<Image> ();
		finish.Image2 = new GameObject ("Image2").AddComponent<Image> ();
		// Image keeps the default opaque white, while Image2 starts with alpha 0.
		finish.Image2.color = new Color (1, 1, 1, 0);
	}
}
