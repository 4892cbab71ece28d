// Does the engine's part for the game: builds the MainMenu scene and Scene1 from the game's own
// components with their inspector values, runs frames and presses what a player would, printing
// what happens. The first argument, when given, is the saved progress ("Level").
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program {
	static void Main(string[] args) {
		// Clears the static host state: no saved progress and no input, time is 0, and
		// loadedLevelName is null. The wait loop after the Stage 1 press depends on that null.
		EngineHost.Reset();
		// 800 by 480. The clicks in PlayScene1 turn world offsets into screen points by adding
		// half of each.
		Screen.SetResolution(800, 480, true);
		Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		// The saved level must be written before the menu is built so that its scripts can read
		// it. A non-numeric argument makes int.Parse throw.
		if (args.Length > 0) PlayerPrefs.SetInt("Level", int.Parse(args[0]));

		MainMenu menu = Add<MainMenu>("MainMenu");
		// Each button gets its BoxCollider ahead of UIButton, so the count printed after the Stage
		// 1 press can read one from every button.
		GameObject[] buttons = Enumerable.Range(1, 5).Select(i => Add<UIButton>("Button" + i, typeof(BoxCollider)).gameObject).ToArray();
		// Eight renderers: the outlines 1 to 4 at indices 0 to 3, then the gold ones at 4 to 7, as
		// the assignments below take them.
		MeshRenderer[] feathers = new[] { "FeatherOutline", "GldFeather" }.SelectMany(n => Enumerable.Range(1, 4).Select(i => Add<MeshRenderer>(n + i))).ToArray();
		(menu.Button1, menu.Button2, menu.Button3, menu.Button4, menu.Button5) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);
		(menu.FeatherOutline1, menu.FeatherOutline2, menu.FeatherOutline3, menu.FeatherOutline4) = (feathers[0], feathers[1], feathers[2], feathers[3]);
		(menu.GldFeather1, menu.GldFeather2, menu.GldFeather3, menu.GldFeather4) = (feathers[4], feathers[5], feathers[6], feathers[7]);
		menu.title = Add<UILabel>("Title");
		// Three frames let the menu's Start and first updates run before the printout of which
		// buttons and feathers are shown.
		EngineHost.Step(3);
		Console.WriteLine("Menu buttons shown: " + string.Join(", ", buttons.Where(b => b.activeSelf).Select(b => b.name)));
		Console.WriteLine("Feathers shown: " + string.Join(", ", feathers.Where(f => f.enabled).Select(f => f.name)));

		// Calls the handler directly, as a press on the Stage 1 button would.
		menu.Stage1Clicked();
		Console.WriteLine("Stage 1 pressed; button colliders on: " + buttons.Count(b => b.GetComponent<BoxCollider>().enabled));
		while (Application.loadedLevelName == null) EngineHost.Step();
		// Time.time is frames × 0.02, so for example 50 frames print 1.00s.
		Console.WriteLine($"At {Time.time:0.00}s the menu asks for {Application.loadedLevelName}");
		// Application.LoadLevel has already destroyed every menu object, so Scene1 is built fresh
		// in the same host.
		if (Application.loadedLevelName == "Scene1") PlayScene1();
	}

	/// <summary>
	/// Creates a scene object with the extra components in the order given and then T, and returns
	/// T. The stub runs Awake on each addition, so T's Awake already sees the others.
	/// </summary>
	static T Add<T>(string name, params Type[] others) where T : Component {
		GameObject go = new GameObject(name);
		foreach (Type t in others) go.AddComponent(t);
		return go.AddComponent<T>();
	}

	static GameObject Point(string name, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Stands in for a button that starts hidden until a script shows it.
	/// </summary>
	static GameObject Hidden(string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static void PlayScene1() {
		GameObject start = Point("StartPoint", 0, 0);
		// The AudioSource added here is the first one, so GetComponent later hands it to
		// CollisionSound; the one added afterwards becomes tapSound.
		Movement bird = Add<Movement>("Bird", typeof(Rigidbody), typeof(BoxCollider), typeof(MeshRenderer), typeof(AudioSource));
		bird.tag = "Player";
		// The scale sets both the collider's size and how far off screen the bird can go while
		// still counted as seen.
		bird.transform.localScale = new Vector3(20, 20, 1);
		bird.transform.position = new Vector3(-50, 0, 0);
		Camera cam = Add<Camera>("Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.gameObject.AddComponent<StationaryCam>().cam = cam;
		cam.gameObject.AddComponent<FollowPlayer>().player = bird.transform;

		bird.rigidbody = bird.GetComponent<Rigidbody>();
		bird.cam = cam;
		bird.StartPosition = start.transform;
		bird.Speed = 200;
		bird.animSprite = bird.gameObject.AddComponent<tk2dAnimatedSprite>();
		// Panic lasts 0.5 s. Idle and Death have length 0, so they keep playing until another clip
		// starts.
		bird.animSprite.clips.AddRange(new[] { new tk2dClip { name = "Idle" }, new tk2dClip { name = "Panic", length = 0.5f }, new tk2dClip { name = "Death" } });
		(bird.NGUIButton, bird.NGUIBtnComplete, bird.NGUIBtnComplete2, bird.NGUIBtnRtnToMain) = (Hidden("RetryButton"), Hidden("CompleteButton"), Hidden("CompleteButton2"), Hidden("MainMenuButton"));
		bird.CollisionSound = bird.GetComponent<AudioSource>();
		bird.tapSound = bird.gameObject.AddComponent<AudioSource>();
		bird.HelpMoveText = Add<UILabel>("HelpMoveText").gameObject;

		// The boulder sits at (140, 80), 40 units wide, with gravity off, so it stays put until
		// something changes its velocity.
		GameObject boulder = Point("Boulder", 140, 80);
		boulder.transform.localScale = new Vector3(40, 40, 1);
		boulder.AddComponent<Rigidbody>().useGravity = false;
		boulder.AddComponent<BoxCollider>();
		boulder.AddComponent<BoulderMovement>();
		TrapReturnToStart reset = boulder.AddComponent<TrapReturnToStart>();
		(reset.ResetObject, reset.ResetLocation) = (boulder.transform, Point("BoulderStart", 140, 80).transform);
		TrapManager traps = Add<TrapManager>("TrapManager");
		traps.tag = "TrapManager";
		traps.TrapResetList = new[] { reset };
		// At x 100 and 40 wide, the trigger spans x 80 to 120; the bird starts at x -50.
		GameObject trigger = Point("TrapTrigger", 100, 0);
		trigger.transform.localScale = new Vector3(40, 40, 1);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<TrapTrigger>().TrapToTrigger = boulder;
		MovingWall wall = Point("MovingWall", 600, -100).AddComponent<MovingWall>();
		(wall.start, wall.stop) = (Point("WallStart", 600, -100).transform, Point("WallStop", 600, 100).transform);

		// The first step runs every Start before anything is printed.
		EngineHost.Step();
		Console.WriteLine($"Scene1 starts: bird at {bird.transform.position}, boulder at {boulder.transform.position}");
		Rigidbody boulderBody = boulder.GetComponent<Rigidbody>();
		// Ends when the bird dies, or after 500 frames (10 s).
		for (int frame = 0; bird.Alive && frame < 500; frame++) {
			// Click on the trap's trigger, as seen through the camera.
			Vector3 screen = trigger.transform.position - cam.transform.position;
			// Clicks every 10th frame (0.2 s). The camera's x can follow the bird, so the point is
			// worked out again each frame: with the camera at x 0, the offset (100, 0) becomes a
			// click at (500, 240).
			if (frame % 10 == 0) EngineHost.Click(screen.x + Screen.width / 2f, screen.y + Screen.height / 2f);
			// Read before the step, so the message below is printed only on the frame when the
			// boulder's downward speed first appears.
			bool falling = boulderBody.velocity.y < 0;
			EngineHost.Step();
			if (frame == 0) Console.WriteLine($"Click on the trigger: gravity {(bird.rigidbody.useGravity ? "on" : "off")}, help text shown: {bird.HelpMoveText.activeSelf}");
			if (!falling && boulderBody.velocity.y < 0) Console.WriteLine($"Bird at {bird.transform.position} sets off the trap: the boulder falls");
		}
		Console.WriteLine($"At {Time.time:0.00}s the boulder at {boulder.transform.position} hits the bird at {bird.transform.position}: alive {bird.Alive}, death sound {bird.CollisionSound.isPlaying}, death clip {bird.animSprite.IsPlaying(bird.animSprite.GetClipByName("Death"))}");
		while (!bird.NGUIButton.activeSelf) EngineHost.Step();
		Console.WriteLine($"At {Time.time:0.00}s the retry button shows: {bird.NGUIButton.activeSelf}, main-menu button: {bird.NGUIBtnRtnToMain.activeSelf}; the wall is at {wall.transform.position}");

		// Calls the retry handler directly, as pressing the retry button would.
		bird.StartButtonHit();
		EngineHost.Step();
		Console.WriteLine($"Retry: bird at {bird.transform.position}, alive {bird.Alive}, camera at {cam.transform.position}, boulder at {boulder.transform.position}");
		// Calls the handler behind the main-menu button; the line after it prints the level
		// requested.
		bird.CompleteButtonHit();
		Console.WriteLine("Main-menu button: the level asks for " + Application.loadedLevelName);
	}
}
