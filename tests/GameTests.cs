// One test a job of ../shared/JOBS.md, then the rules they rest on: the scripts joined as the scenes join
// them (example/Scenes.cs), frames stepped on the engine stand-in, taps, collisions, triggers and events
// delivered as the engine would.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins with a cleared engine, empty
	/// prefs, a time scale of 1 and no progress singleton. The engine is static, which is why the
	/// assembly disables parallel tests.
	/// </summary>
	public GameTests () {
		Engine.Reset ();
		// The game starts anew: its progress singleton is made again on first use.
		typeof (PlayerDataManager).GetField ("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Scenes.Register ();
	}

	/// <summary>
	/// The player is looked up anew on each use, so after a reload this gives the new scene's
	/// player. It gives null while the player is inactive.
	/// </summary>
	private static GameObject Player => GameObject.FindGameObjectWithTag ("Player");
	private static Rigidbody2D Body => Player.GetComponent<Rigidbody2D> ();

	/// <summary>
	/// The one step runs each behaviour's Start, which the engine calls on the first frame a
	/// behaviour is live.
	/// </summary>
	private static void Load (string scene) {
		Engine.Load (scene);
		Engine.Step ();
	}

	/// <summary>
	/// The default tap lands at the centre of the stub's 800 × 480 screen, away from the corners
	/// that pause or quit.
	/// </summary>
	private static void Tap (float x = 400, float y = 240) {
		Engine.Tap (x, y);
		Engine.Step ();
	}

	/// <summary>
	/// Every behaviour on target receives the collision, with other as the object touched and
	/// yVelocity as relativeVelocity.y.
	/// </summary>
	private static void Hit (GameObject target, GameObject other, float yVelocity = 0) {
		target.SendMessage ("OnCollisionEnter2D", new Collision2D (other, new Vector2 (0, yVelocity)));
	}

	private static GameObject Thing (string tag, float x = 0, float y = 0) {
		GameObject thing = new GameObject (tag) { tag = tag };
		thing.transform.position = new Vector3 (x, y, 0);
		return thing;
	}

	/// <summary>
	/// A kill is seen by the "explose" trigger on the player's animator.
	/// </summary>
	private static bool Killed (GameObject player) {
		return player.GetComponent<Animator> ().Triggers.Contains ("explose");
	}

	private static float Alpha (string name) {
		return Engine.Find (name).GetComponent<Image> ().color.a;
	}

	/// <summary>
	/// Level 1 is open by default and 3 is written, so only buttons 1 and 3 show. The fade-in takes
	/// 60 frames: 1/60 after the loading step and 1 after 59 more. The debug button locks 3 again,
	/// and exit only raises the quit flag. After a click the menu stays for 59 frames with alpha 0.
	/// The pending load is applied at the end of the 60th step.
	/// </summary>
	[Fact]
	public void LevelSelectShowsOpenLevelsFadesInAndLoadsTheChosenOne () {
		PlayerDataManager.GetInstance ().SetLevelUnLocked (3);
		Load ("1");
		Assert.Equal (new [] { 1, 3 }, Enumerable.Range (1, 10).Where (i => Engine.Find ("Level" + i).activeSelf));
		Assert.Equal (1.0f / 60, Alpha ("Level1"), 4);
		Engine.Step (59);
		Assert.Equal (1, Alpha ("Level1"), 4);
		Assert.Equal (1, Alpha ("LevelSelect"), 4);

		Engine.Find ("LevelSelect").SendMessage ("OnDebugButtonClicked");
		Assert.True (PlayerDataManager.GetInstance ().IsLevelLocked (3));
		Engine.Find ("LevelSelect").SendMessage ("OnButtonExit");
		Assert.True (Engine.HasQuit);

		Engine.Find ("Level3").SendMessage ("OnButtonClicked");
		Engine.Step (59);
		Assert.Equal ("1", Application.loadedLevelName);
		Assert.Equal (0, Alpha ("Level3"), 4);
		Engine.Step ();
		Assert.Equal ("level3", Application.loadedLevelName);
	}

	/// <summary>
	/// Progress lives in PlayerPrefs under "level.id.N". Writing level 11 stores nothing, so GetInt
	/// falls back to -1.
	/// </summary>
	[Fact]
	public void LevelOneIsOpenAndOthersOpenOnlyWhenWrittenUpToTen () {
		PlayerDataManager data = PlayerDataManager.GetInstance ();
		Assert.False (data.IsLevelLocked (1));
		Assert.True (data.IsLevelLocked (2));
		data.SetLevelUnLocked (2);
		Assert.False (data.IsLevelLocked (2));
		data.SetLevelUnLocked (11);
		Assert.Equal (-1, PlayerPrefs.GetInt ("level.id.11", -1));
	}

	[Fact]
	public void TapStartsTheRunPushesAndPlaysFly () {
		Load ("level1");
		Assert.False (Player.GetComponent<PlayerController> ().IsStart);
		Body.gravityScale = 0;
		Body.velocity = new Vector2 (0, 0);
		Tap ();
		Assert.True (Player.GetComponent<PlayerController> ().IsStart);
		Assert.Equal (50 * 1.2f / 60, Body.velocity.x, 4);
		Assert.Equal (100 * 0.9f / 60, Body.velocity.y, 4);
		Assert.Equal (new [] { "fly" }, Player.GetComponent<Animator> ().Triggers);
		Assert.Contains ("fly", Engine.Played);
	}

	[Fact]
	public void TapPushesATiltPastTwentyFiveDegreesBack () {
		Load ("level1");
		foreach ((float angle, float torque) in new [] { (10f, 0f), (30f, -0.6f), (300f, 0.6f * 300 / 90), (340f, 0f) }) {
			Body.angularVelocity = 0;
			Player.transform.rotation = Quaternion.Euler (0, 0, angle);
			Tap ();
			Assert.Equal (torque * Engine.FrameTime, Body.angularVelocity, 5);
		}
	}

	[Fact]
	public void CornerTapsAndInGameButtonsQuitAndPause () {
		Load ("level1");
		MainUI ui = new GameObject ("UI").AddComponent<MainUI> ();
		ui.OnButtonExit ();
		Assert.True (Engine.HasQuit);
		Engine.HasQuit = false;
		ui.OnButtonPause ();
		Assert.Equal (0, Time.timeScale);
		Tap (10, 10);
		Assert.Equal (1, Time.timeScale);
		Tap (10, 10);
		Assert.Equal (0, Time.timeScale);
		Assert.False (Engine.HasQuit);
		Tap (790, 10);
		Assert.True (Engine.HasQuit);
	}

	[Fact]
	public void CollisionPlaysTheSoundOfTheTagTouched () {
		Load ("level1");
		string[] tags = { "Tree", "Wheel", "Electric", "Stone", "Ground", "FlyBug", "Sand", "Bomb" };
		string[] sounds = { "tree", "wheel", "electric", "stone", "ground", "ground", "sand", "bomb" };
		for (int i = 0; i < tags.Length; i++) {
			Engine.Played.Clear ();
			Hit (Player, Thing (tags [i]));
			Assert.Equal (sounds [i], Engine.Played.Single ());
		}
	}

	[Fact]
	public void ReachingTheGoalFadesOutOpensAndLoadsTheNextLevel () {
		Load ("level1");
		Player.SendMessage ("OnTriggerEnter2D", Engine.Find ("AimArea").GetComponent<Collider2D> ());
		Engine.Step (59);
		Assert.Equal (1, Alpha ("Panel"), 4);
		Assert.True (PlayerDataManager.GetInstance ().IsLevelLocked (2));
		Engine.Step ();
		Assert.Equal ("level2", Application.loadedLevelName);
		Assert.False (PlayerDataManager.GetInstance ().IsLevelLocked (2));
		Load ("1");
		Assert.True (Engine.Find ("Level2").activeSelf);

		Load ("level10");
		Player.SendMessage ("OnTriggerEnter2D", Engine.Find ("AimArea").GetComponent<Collider2D> ());
		Engine.Step (60);
		Assert.Equal ("level11", Application.loadedLevelName);
		Assert.Equal (-1, PlayerPrefs.GetInt ("level.id.11", -1));
	}

	[Fact]
	public void KillExplodesOnceRemovesTheBodyAndRestartsTheLevel () {
		Load ("level1");
		GameObject player = Player;
		player.GetComponent<PlayerController> ().KillPlayer ();
		player.GetComponent<PlayerController> ().KillPlayer ();
		Assert.Equal (new [] { "explose" }, player.GetComponent<Animator> ().Triggers);
		player.SendMessage ("PlayExploseSound");
		Assert.Contains ("explose", Engine.Played);
		player.SendMessage ("IsKilled");
		Assert.Null (player.GetComponent<Rigidbody2D> ());
		Assert.Null (player.GetComponent<PolygonCollider2D> ());
		Engine.Played.Clear ();
		Tap ();
		Assert.DoesNotContain ("fly", Engine.Played);
		Engine.Step (58);
		Assert.Equal (1, Alpha ("Panel"), 4);
		Assert.Same (player, Player);
		Engine.Step ();
		Assert.NotSame (player, Player);
		Assert.Equal ("level1", Application.loadedLevelName);
	}

	[Fact]
	public void WallWaitsForTheFirstTapThenChasesStopsAtEndBlockAndKills () {
		Load ("level1");
		GameObject wall = GameObject.FindGameObjectWithTag ("BackBlock");
		Rigidbody2D wallBody = wall.GetComponent<Rigidbody2D> ();
		AudioSource music = wall.GetComponent<AudioSource> ();
		Assert.True (music.loop && music.isPlaying);
		Assert.StartsWith ("music", music.clip.name);
		wallBody.velocity.y = -3;
		Engine.Step (10);
		Assert.Equal (0, wallBody.velocity.x);
		Tap ();
		Assert.Equal (2 * 7, wallBody.velocity.x, 4);
		Assert.Equal (-3, wallBody.velocity.y);
		wall.transform.position = new Vector3 (Player.transform.position.x - 5, 0, 0);
		Engine.Step ();
		Assert.Equal (2 * 0.7f * (Player.transform.position.x - wall.transform.position.x), wallBody.velocity.x, 4);
		wall.transform.position = new Vector3 (Player.transform.position.x - 1, 0, 0);
		Engine.Step ();
		Assert.Equal (2, wallBody.velocity.x, 4);

		wall.SendMessage ("OnTriggerEnter2D", Thing ("EndBlock").AddComponent<Collider2D> ());
		Engine.Step ();
		Assert.Equal (0, wallBody.velocity.x);
		Hit (wall, Player);
		Assert.True (Killed (Player));
	}

	/// <summary>
	/// Each check loads level 1 afresh, so a kill from one hazard cannot carry into the next.
	/// </summary>
	private static bool Kills (Func<GameObject> hazard, float yVelocity = 0) {
		Load ("level1");
		GameObject player = Player;
		Hit (hazard (), player, yVelocity);
		return Killed (player);
	}

	[Fact]
	public void HazardsKillThePlayer () {
		Assert.True (Kills (() => {
			GameObject bomb = Thing ("Untagged");
			bomb.AddComponent<Bomb> ();
			Engine.Step ();
			Assert.Equal ("Bomb", bomb.tag);
			return bomb;
		}));
		Assert.True (Kills (() => Thing ("FlyBug").AddComponent<FlyBugController> ().gameObject));
		Assert.True (Kills (() => Thing ("Spiter").AddComponent<Spiter1> ().gameObject));
		Assert.True (Kills (() => Thing ("Spiter").AddComponent<Spiter2> ().gameObject));
		Assert.False (Kills (() => Thing ("Hammer").AddComponent<HammberDetector> ().gameObject, -1));
		Assert.True (Kills (() => Thing ("Hammer").AddComponent<HammberDetector> ().gameObject, -2));

		Load ("level1");
		GameObject wheel = Thing ("Wheel");
		HingeJoint2D hinge = wheel.AddComponent<HingeJoint2D> ();
		hinge.jointSpeed = 5;
		wheel.AddComponent<WheelController> ();
		Engine.Step ();
		Assert.False (Killed (Player));
		hinge.jointSpeed = 0;
		Engine.Step ();
		Assert.True (Killed (Player));

		GameObject swarm = Thing ("Swarm");
		GameObject bug = Thing ("FlyBug");
		bug.transform.parent = swarm.transform;
		Hit (bug.AddComponent<FlyBugController> ().gameObject, GameObject.FindGameObjectWithTag ("BackBlock"));
		Assert.Null (Engine.Find ("Swarm"));
		Assert.Null (Engine.Find ("FlyBug"));
	}

	[Fact]
	public void FlyBugsStartOnceWithinDistanceAfterADelay () {
		GameObject target = Thing ("Target");
		FlyBugTrigger trigger = Thing ("Trigger", 20).AddComponent<FlyBugTrigger> ();
		trigger.Distance = 5;
		trigger.Target = target;
		trigger.FlyBugs = new [] { Thing ("FlyBug"), Thing ("FlyBug") };
		foreach (GameObject bug in trigger.FlyBugs) {
			bug.AddComponent<Rigidbody2D> ().gravityScale = 0;
			FlyBugController controller = bug.AddComponent<FlyBugController> ();
			controller.Velocity = 10;
			controller.MinFlyTime = 0.5f;
			controller.MaxFlyTime = 1;
		}
		Engine.Step (150);
		target.transform.position = new Vector3 (16, 0, 0);
		Engine.Step (20);
		Assert.False (trigger.enabled);
		Assert.All (trigger.FlyBugs, b => Assert.Equal (0, b.GetComponent<Rigidbody2D> ().velocity.x));
		Engine.Step (120);
		Assert.All (trigger.FlyBugs, b => Assert.InRange (b.GetComponent<Rigidbody2D> ().velocity.x, 8, 10));
	}

	/// <summary>
	/// Both spiter types are driven through reflection by the same field names: Distance, Target,
	/// and fields named after the type plus "Target" and "Home". Reset is called here because the
	/// test runs this twice. The body reaches (5, 4) once, with "move" then "idle". It stays put
	/// for 31 more frames, and GoToHome brings it back to (1, 1) with the pair repeated.
	/// </summary>
	private static void SpiterGoesToItsTargetOnceAndBackHome<T> () where T : MonoBehaviour, new () {
		Engine.Reset ();
		GameObject target = Thing ("Target");
		GameObject body = Thing ("Spiter");
		Animator animator = body.AddComponent<Animator> ();
		T spiter = body.AddComponent<T> ();
		typeof (T).GetField ("Distance").SetValue (spiter, 3f);
		typeof (T).GetField ("Target").SetValue (spiter, target.transform);
		typeof (T).GetField (typeof (T).Name + "Target").SetValue (spiter, Thing ("Point", 5, 4).transform);
		typeof (T).GetField (typeof (T).Name + "Home").SetValue (spiter, Thing ("Home", 1, 1).transform);
		Engine.Step (5);
		target.transform.position = new Vector3 (4, 0, 0);
		Engine.Step (31);
		Assert.Equal ((5f, 4f), (body.transform.position.x, body.transform.position.y));
		Assert.Equal (new [] { "move", "idle" }, animator.Triggers);
		Engine.Step (31);
		Assert.Equal (2, animator.Triggers.Count);
		body.SendMessage ("GoToHome");
		Engine.Step (30);
		Assert.Equal ((1f, 1f), (body.transform.position.x, body.transform.position.y));
		Assert.Equal (new [] { "move", "idle", "move", "idle" }, animator.Triggers);
	}

	[Fact]
	public void SpitersGoToTheirTargetOnceAndBackHome () {
		SpiterGoesToItsTargetOnceAndBackHome<Spiter1> ();
		SpiterGoesToItsTargetOnceAndBackHome<Spiter2> ();
	}

	[Fact]
	public void StonesDropWhenPassedOrTouchedAndBreakOnTheirPlatform () {
		GameObject target = Thing ("Target");
		GameObject passed = Thing ("Stone");
		StoneDistanceTrigger drop = passed.AddComponent<StoneDistanceTrigger> ();
		passed.AddComponent<Rigidbody2D> ();
		drop.Distance = 2;
		drop.Target = target.transform;
		GameObject touched = Thing ("Stone");
		touched.AddComponent<Rigidbody2D> ();
		touched.AddComponent<StoneTouchTrigger> ();
		Engine.Step ();
		target.transform.position = new Vector3 (-3, 0, 0);
		Engine.Step ();
		Assert.Equal (0, passed.GetComponent<Rigidbody2D> ().gravityScale);
		target.transform.position = new Vector3 (3, 0, 0);
		Engine.Step ();
		Assert.Equal ((1f, 8), (passed.GetComponent<Rigidbody2D> ().gravityScale, passed.layer));
		Assert.Equal (0, touched.GetComponent<Rigidbody2D> ().gravityScale);
		Hit (touched, Thing ("Player"));
		Assert.Equal ((1f, 8), (touched.GetComponent<Rigidbody2D> ().gravityScale, touched.layer));

		GameObject falling = new GameObject ("Falling");
		falling.AddComponent<Stone> ();
		Hit (falling, new GameObject ("Ground"));
		Assert.NotNull (Engine.Find ("Falling"));
		Hit (falling, new GameObject ("StonePlatform"));
		Assert.Null (Engine.Find ("Falling"));
	}

	[Fact]
	public void VanishingStoneAddsItsPushToTheNextTapAndGoes () {
		Load ("level1");
		Tap ();
		float before = Body.velocity.x;
		GameObject stone = Thing ("Vanishing");
		stone.AddComponent<StonesDisapearTrigger> ().XForce = 50;
		Hit (stone, Player);
		Assert.Null (Engine.Find ("Vanishing"));
		Tap ();
		Assert.Equal (before + 100 * 1.2f / 60, Body.velocity.x, 4);
	}

	[Fact]
	public void CameraFollowsWithoutScrollingBackAndLayersFollowX () {
		GameObject target = Thing ("Target");
		GameObject camera = Thing ("Camera", -2, 1);
		camera.AddComponent<CameraTrace> ().Target = target.transform;
		GameObject layer0 = Thing ("Layer0", 0, 2);
		layer0.AddComponent<Layer0Trace> ().Target = target.transform;
		GameObject layer1 = Thing ("Layer1", 0, 3);
		layer1.AddComponent<Layer1Trace> ().Target = target.transform;
		Engine.Step ();
		Assert.Equal (-2f, camera.transform.position.x);
		target.transform.position = new Vector3 (10, 0, 0);
		Engine.Step ();
		Assert.Equal ((8f, 1f), (camera.transform.position.x, camera.transform.position.y));
		Assert.Equal ((10f, 2f), (layer0.transform.position.x, layer0.transform.position.y));
		Assert.Equal ((5f, 3f), (layer1.transform.position.x, layer1.transform.position.y));
		target.transform.position = new Vector3 (4, 0, 0);
		Engine.Step ();
		Assert.Equal ((8f, 4f, 2f), (camera.transform.position.x, layer0.transform.position.x, layer1.transform.position.x));
	}

	[Fact]
	public void IdleFiguresJumpAndAnimateAfterTheirDelays () {
		GameObject child = Thing ("Child");
		Rigidbody2D body = child.AddComponent<Rigidbody2D> ();
		body.gravityScale = 0;
		Animator animator = child.AddComponent<Animator> ();
		AudioSource call = child.AddComponent<AudioSource> ();
		child.AddComponent<ChildController> ();
		GameObject qi = Thing ("Qi");
		Animator qiAnimator = qi.AddComponent<Animator> ();
		qi.AddComponent<QiController> ();
		Engine.Step ();
		Assert.False (animator.enabled || qiAnimator.enabled);
		Engine.Step (4 * 60);
		Assert.Equal (0, body.velocity.y);
		Assert.False (call.isPlaying);
		Engine.Step (8 * 60);
		Assert.True (body.velocity.y >= 80f / 60);
		Engine.Step (8 * 60 + 10);
		Assert.True (qiAnimator.enabled);
		Assert.True (call.isPlaying);
		Engine.Step (10 * 60);
		Assert.True (animator.enabled);
		Assert.True (body.velocity.y > 2 * 80f / 60);
	}

	[Fact]
	public void MovieEventsPlayTheCryTheNextClipAndTheLevelSelect () {
		Load ("0");
		GameObject first = Engine.Find ("Movie1");
		GameObject second = Engine.Find ("Movie2");
		first.SendMessage ("PlayCrySound");
		Assert.Equal (new [] { "cry" }, Engine.Played);
		first.SendMessage ("PlayNextMovie");
		Assert.False (first.activeSelf);
		Assert.True (second.activeSelf);
		Assert.Equal ("Movie2", second.GetComponent<Animator> ().State);
		Engine.Step ();
		second.SendMessage ("GoToLevelSelectScene");
		Engine.Step ();
		Assert.Equal ("1", Application.loadedLevelName);
	}

	[Fact]
	public void EndingFadesInPlaysItsClipThenFadesOverAndQuits () {
		Load ("level11");
		AudioSource clip = Engine.Find ("Finish").GetComponent<AudioSource> ();
		Assert.True (clip.isPlaying);
		Engine.Step (119);
		Assert.Equal (1, Alpha ("Image"), 4);
		Engine.Step (58);
		Assert.True (clip.isPlaying);
		Engine.Step (5);
		Assert.False (clip.isPlaying);
		Engine.Step (230);
		Assert.False (Engine.HasQuit);
		Assert.Equal (0, Alpha ("Image"), 4);
		Engine.Step (15);
		Assert.True (Engine.HasQuit);
		Assert.Equal (1, Alpha ("Image2"), 4);
	}

	[Fact]
	public void StatisticsStartAnalyticsAndReportLevelZero () {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Load ("0");
		Console.SetOut (console);
		Assert.Contains ("app key YOUR_UMENG_APP_KEY on channel misc", output.ToString ());
		Assert.Contains ("level 0 started", output.ToString ());
	}
}
