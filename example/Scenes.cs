/*
 * Builds the game's two scenes in code and gives the host helpers for driving them. Register
 * installs Loader and Level as builders 0 and 1, which Player.Frame runs after a LoadLevel. Level
 * makes an inactive holder of templates, namely the ball, the particles and four rooms, plus a
 * live starting room, a background, and a camera. The camera carries the game scripts, UI children
 * and two trigger strips. Room, Pane, Glass, Icons, Make and Solid are the shared builders, and
 * Run and Tap advance the clock in Step-sized frames.
 */
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// 1/64 is exact in binary floating point, so repeated frames add to Time.time without rounding
	/// drift.
	/// </summary>
	public const float Step = 1f / 64;

	public static void Register()
	{
		// The array index is the level number: LoadLevel(0) runs Loader and LoadLevel(1) runs
		// Level.
		Application.levels = new Action[] { Loader, Level };
	}

	public static void Run(float seconds)
	{
		// The frame count is seconds/Step rounded up. Run(0.1f) gives 6.4, so i runs from 0 to 6,
		// which is seven frames. Run(Step) gives exactly one frame.
		for(int i = 0; i < seconds / Step; i++)
			Player.Frame(Step);
	}

	public static void Tap(float x, float y)
	{
		// Press and release need separate frames because Frame clears the down and up flags when
		// it ends. The game sees button-down in the first frame and button-up in the second.
		Input.Press(x, y);
		Player.Frame(Step);
		Input.Release();
		Player.Frame(Step);
	}

	public static void Tap(GameObject target)
	{
		// Camera and input positions are offsets from the camera, so subtracting the camera
		// position makes the tap hit the target. The play button sits at camera-local (0,0), which
		// becomes Tap(0,0).
		var p = target.transform.position - Camera.main.transform.position;
		Tap(p.x, p.y);
	}

	public static void Loader()
	{
		Make("loader").AddComponent<loadrealgame>();
		Make("ads").AddComponent<dondestroy>();
	}

	public static void Level()
	{
		var prefabs = Make("prefabs");
		// Deactivating the holder makes every template inactive in the hierarchy, so Find and the
		// frame loop skip them. Instantiated clones are unparented and keep their own activeSelf
		// of true, so they come up live.
		prefabs.SetActive(false);
		var ball = Solid(Make("ball", prefabs), 1, 1, "ball");
		ball.AddComponent<Rigidbody>();
		var particles = Make("particles", prefabs);
		particles.AddComponent<killparticlesystem>();
		var rooms = new GameObject[4];
		for(int i = 0; i < 4; i++)
			rooms[i] = Room("room" + i, prefabs, particles);
		// This unparented room is the live starting one, and it is the one Find returns for names
		// that also exist in the templates.
		Room("room", null, particles);
		var background = Make("background", null, 0, 0, 20);
		background.AddComponent<Renderer>();

		var cam = Make("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var gc = cam.AddComponent<gamecontrol>();
		cam.AddComponent<refreshNUM>();
		cam.AddComponent<prefabroommanager>().rooms = rooms;
		gc.ball = ball;
		gc.background = background;
		gc.throwBall = new[] { Clip("throw1"), Clip("throw2") };
		gc.buttonSound = Clip("button");
		gc.beginGame = Clip("begin");
		gc.bird = Solid(Make("bird", cam, 0, 0, 10));
		// As a trigger, the bird receives OnTriggerEnter from Contact instead of OnCollisionEnter.
		gc.bird.collider.isTrigger = true;
		gc.bird.AddComponent<bird>().failGlassPanSound = Clip("fail");
		var counter = Make("ballsNUM", cam, -6, 5, 5);
		counter.AddComponent<TextMesh>();
		counter.AddComponent<Renderer>().enabled = false;
		counter.AddComponent<setOn>();
		gc.play_button = Solid(Make("play_button", cam, 0, 0, 5), 4, 2);
		gc.pause_button = Solid(Make("pause_button", cam, 8, 5, 5));
		gc.pauseBG = Make("pauseBG", cam, 0, 0, 6);
		gc.resume_button = Solid(Make("resume_button", gc.pauseBG, 0, 1), 4);
		gc.retry_button1 = Solid(Make("retry_button1", gc.pauseBG, 0, -1), 4);
		var gameover = Make("gameoverBG", cam, 0, 0, 6);
		Make("bestScoreDisplay", gameover, 0, 2).AddComponent<TextMesh>();
		Make("thistimeScoreDisplay", gameover, 0, 3).AddComponent<TextMesh>();
		Make("sayitNew", gameover, 4, 3);
		gc.retry_button2 = Solid(Make("retry_button2", gameover, 0, -2), 4);
		// ball1 holds a single icon, while ball2 to ball4 hold arrays of two to four.
		gc.ball1 = Icons(cam, 1)[0];
		gc.ball2 = Icons(cam, 2);
		gc.ball3 = Icons(cam, 3);
		gc.ball4 = Icons(cam, 4);
		// Parented to the camera, this trigger moves with it; Program compares its x against the
		// endpoint to detect reaching a room's end.
		Solid(Make("checkstartendpoint", cam, 0, -8, 10)).collider.isTrigger = true;
		// A trigger strip 20 units tall and 12 units left of the camera, which contacts reach as
		// OnTriggerEnter.
		var cancel = Solid(Make("comboCancel", cam, -12, 0, 10), 1, 20);
		cancel.collider.isTrigger = true;
		cancel.AddComponent<cancelCombo>().resetMultiplierSound = Clip("reset");
	}

	static GameObject Room(string name, GameObject parent, GameObject particles)
	{
		// Local x positions run from the panes at 10 to the endpoint at 30, which is a tall
		// trigger strip.
		var room = Make(name, parent);
		Pane(room, "glassMove", 10, 0, particles).AddComponent<glassMove>();
		Pane(room, "glassLeftRight", 15, 3, particles).AddComponent<glassLeftRight>();
		Pane(room, "rotateGlass", 20, -3, particles).AddComponent<rotateGlass>();
		var box = Solid(Make("ballsBox1", room, 12, 4), 1, 1, "addballs");
		Glass(box, particles);
		box.AddComponent<addballs>();
		box.AddComponent<updownballsBox1>();
		Solid(Make("wall", room, 25, 6), 1, 4, "wall").AddComponent<distToActive>();
		var door = Solid(Make("doorButton", room, 26, 6)).AddComponent<openDoor>();
		door.openDoorUpper = Make("doorUpper", room, 27, 2);
		door.openDoorDown = Make("doorDown", room, 27, -2);
		door.hitButtonSound = Clip("hitButton");
		var first = Solid(Make("door2Button1", room, 28, 6)).AddComponent<openDoor1>();
		first.openDoorUpper = Make("door2Upper", room, 29, 2);
		first.openDoorDown = Make("door2Down", room, 29, -2);
		first.hitButtonSound = Clip("hitButton");
		var second = Solid(Make("door2Button2", room, 28, -6)).AddComponent<openDoor2>();
		// The two buttons of the second door reference each other in both directions.
		second.openDoorButton1 = first;
		second.hitButtonSound = first.hitButtonSound;
		first.openDoorButton2 = second.gameObject;
		var end = Solid(Make("endpoint", room, 30, 0), 1, 20);
		end.collider.isTrigger = true;
		end.AddComponent<endpointtoCreate>();
		return room;
	}

	static GameObject Pane(GameObject room, string name, float x, float y, GameObject particles)
	{
		// Every pane is 1 wide, 4 tall and tagged "glasspan", and it gets the glass script with
		// the shared particles.
		var pane = Solid(Make(name, room, x, y), 1, 4, "glasspan");
		Glass(pane, particles);
		return pane;
	}

	static void Glass(GameObject target, GameObject particles)
	{
		var g = target.AddComponent<glass>();
		g.particles = particles;
		g.increseMultiplierSound = Clip("multiplier");
	}

	static GameObject[] Icons(GameObject cam, int n)
	{
		var icons = new GameObject[n];
		for(int i = 0; i < n; i++)
		{
			// All n icons share the name "ball"+n and sit in a row at y = 5-n. For n=3 they are at
			// x -8, -7 and -6 with y 2. Only the single n==1 icon starts active.
			icons[i] = Make("ball" + n, cam, i - 8, 5 - n, 5);
			icons[i].SetActive(n == 1);
		}
		return icons;
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		// The local position is set after parenting, so x, y and z are relative to the parent; a
		// null parent makes it a root.
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Solid(GameObject g, float width = 1, float height = 1, string tag = "Untagged")
	{
		g.tag = tag;
		// The scale doubles as the box extents that the stub Raycast tests, with a fixed depth of
		// 1.
		g.transform.localScale = new Vector3(width, height, 1);
		g.AddComponent<Collider>();
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>
	/// Clips carry only a name, which identifies them in AudioSource.played.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };
}
