/*
 * Runs xUnit facts against the Unity game. Each fact loads a scene with Application.LoadLevel,
 * advances it with Scenes.Run, feeds input through Scenes.Tap and fakes collisions with
 * Physics.Contact. It then checks game objects, static fields, PlayerPrefs, the audio clips played
 * and what AdMobAndroid recorded. The game keeps state in statics such as gamecontrol.ballCombo
 * and the fields of refreshNUM, so the constructor resets that shared state before every fact. The
 * helpers build on each other: Play calls Level and then taps play, and Ball taps the screen to
 * throw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
	/// <summary>
	/// xUnit makes a new instance for each fact, so this reset runs before every fact;
	/// Scenes.Register is called only after all state is cleared.
	/// </summary>
	public Jobs()
	{
		Player.Clear();
		PlayerPrefs.DeleteAll();
		// Several facts preset ballCombo before loading a level, so without this a previous fact's
		// combo would carry over.
		gamecontrol.ballCombo = 0;
		AdMobAndroid.publisherId = AdMobAndroid.interstitialId = null;
		AdMobAndroid.banner = null;
		AdMobAndroid.placement = null;
		AdMobAndroid.interstitialsDisplayed = 0;
		Scenes.Register();
	}

	static void Launch()
	{
		// The first fact shows that three steps after loading scene 0 are enough for it to handle
		// first-run prefs and switch to level 1.
		Application.LoadLevel(0);
		Scenes.Run(3 * Scenes.Step);
	}

	static gamecontrol Level()
	{
		Application.LoadLevel(1);
		Scenes.Run(2 * Scenes.Step);
		// The gamecontrol that facts inspect is the component on the main camera, found by its
		// type name.
		return (gamecontrol)Camera.main.gameObject.GetComponent("gamecontrol");
	}

	static gamecontrol Play()
	{
		var gc = Level();
		// The same instance Level found is returned, now running with Time.timeScale 1.
		Scenes.Tap(gc.play_button);
		return gc;
	}

	static GameObject Ball()
	{
		// The tap point (4, 4) sets the throw direction, which
		// TapThrowsBallFromBirdTowardsThePoint checks.
		Scenes.Tap(4, 4);
		return Find("ball(Clone)");
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static string Text(GameObject g) => ((TextMesh)g.GetComponent(typeof(TextMesh))).text;
	/// <summary>
	/// Any object with a Rigidbody counts as a ball here.
	/// </summary>
	static Object[] Balls() => Object.FindObjectsOfType(typeof(Rigidbody));
	static bool Played(string clip) => AudioSource.played.Any(c => c.name == clip);
	/// <summary>
	/// The contact point is always b's position, so particle positions in these facts follow b.
	/// </summary>
	static void Hit(GameObject a, GameObject b) => Physics.Contact(a, b, b.transform.position);

	static void PlaceNextRoom()
	{
		var end = Find("endpoint");
		// The room placement is triggered by this checkstartendpoint contact and not by the bird
		// reaching the endpoint.
		Physics.Contact(Find("checkstartendpoint"), end, end.transform.position);
	}

	[Fact]
	public void LaunchResetsBestScoreOnFirstRunKeepsItLaterAndLoadsLevel()
	{
		PlayerPrefs.SetInt("BestScore", 7);
		Launch();
		// BestScore goes from 7 to 0 on the first run even though it was set. The second launch
		// keeps 42 because itfirstrun stays 1 in PlayerPrefs, which Player.Clear does not touch.
		Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("itfirstrun"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Camera.main);
		PlayerPrefs.SetInt("BestScore", 42);
		Player.Clear();
		Launch();
		Assert.Equal(42, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void AdsAreAskedForAndTheirObjectSurvivesLoads()
	{
		Launch();
		var ads = Find("ads");
		Assert.Equal("ca-app-pub-0000000000000000/0000000001", AdMobAndroid.publisherId);
		Assert.Equal("ca-app-pub-0000000000000000/0000000002", AdMobAndroid.interstitialId);
		Assert.Equal(AdMobAndroidAd.smartBanner, AdMobAndroid.banner);
		Assert.Equal(AdMobAdPlacement.bottomCenter, AdMobAndroid.placement);
		Level();
		Assert.NotNull(ads);
		// The reference taken before Level must be the same object after the load, so the ads
		// object is kept rather than recreated.
		Assert.Same(ads, Find("ads"));
	}

	[Fact]
	public void LevelOpensReadyAndPlayStartsIt()
	{
		var gc = Level();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("5", Text(Find("ballsNUM")));
		// A fresh level is frozen at timeScale 0 with 5 balls, and the pause and game-over panels
		// are hidden.
		Assert.False(gc.pause_button.activeSelf || gc.pauseBG.activeSelf || refreshNUM.gameoverBG.activeSelf);
		Scenes.Tap(gc.play_button);
		Assert.Equal(1, Time.timeScale);
		Assert.False(gc.play_button.activeSelf);
		Assert.True(gc.pause_button.activeSelf);
		Assert.True(Played("button") && Played("begin"));
	}

	[Fact]
	public void CameraAndBackgroundScrollOnlyWhilePlaying()
	{
		var gc = Level();
		Scenes.Run(1);
		Assert.Equal(0, gc.transform.position.x);
		Scenes.Tap(gc.play_button);
		Scenes.Run(1);
		// One time unit of play moves the camera 10 units. The background texture offset tracks a
		// third of that, 10/3, and it stops moving while paused.
		Assert.Equal(10, gc.transform.position.x);
		Assert.Equal(10f / 3, gc.background.renderer.material.GetTextureOffset("_MainTex").x);
		Scenes.Tap(gc.pause_button);
		var x = gc.transform.position.x;
		Scenes.Run(1);
		Assert.Equal(x, gc.transform.position.x);
	}

	[Fact]
	public void TapThrowsBallFromBirdTowardsThePoint()
	{
		var gc = Play();
		var ball = Ball();
		Assert.True((gc.bird.transform.position - ball.transform.position).magnitude < 0.5f);
		// The normalised (4, 4, 0) times 35 gives about (24.75, 24.75, 0). The ball count drops
		// from 5 to 4.
		Assert.Equal(new Vector3(4, 4, 0).normalized * 35, ball.rigidbody.velocity);
		Assert.Equal("4", Text(Find("ballsNUM")));
		Assert.Contains(AudioSource.played, c => c.name.StartsWith("throw"));
	}

	[Fact]
	public void NoThrowBeforePlayOnPauseOrWithoutBalls()
	{
		var gc = Level();
		Scenes.Tap(4, 4);
		Scenes.Tap(gc.play_button);
		Scenes.Tap(gc.pause_button);
		Assert.Empty(Balls());
		Scenes.Tap(gc.resume_button);
		// Taps before play and while paused throw nothing. After resume, six taps make only five
		// balls because the level starts with 5.
		for(int i = 0; i < 6; i++)
			Scenes.Tap(4, 4);
		Assert.Equal(5, Balls().Length);
	}

	[Fact]
	public void ComboThresholdsSetBallsPerThrowAndIcons()
	{
		// The values sit on each side of the thresholds 10, 30 and 60. Each row of offsets holds
		// the sorted y positions of the balls from one tap.
		int[] combos = { 9, 10, 29, 30, 59, 60 };
		float[][] offsets = { new[] { 0f }, new[] { -.5f, .5f }, new[] { -.6f, 0f, .6f }, new[] { -1.3f, -.6f, .6f, 1.3f } };
		foreach(var combo in combos)
		{
			// The ball-box hit below adds one to the combo, so starting at combo - 1 lands exactly
			// on combo.
			gamecontrol.ballCombo = combo - 1;
			var gc = Play();
			Hit(Ball(), Find("ballsBox1"));
			var before = Balls();
			Scenes.Tap(4, 4);
			// For example, combo 30 gives n = 3, so the new balls must sit at y -0.6, 0 and 0.6.
			int n = combo < 10 ? 1 : combo < 30 ? 2 : combo < 60 ? 3 : 4;
			// Except(before) keeps only the balls spawned by this tap, leaving out the one that
			// hit the box.
			Assert.Equal(offsets[n - 1], Balls().Except(before).Select(b => ((Component)b).transform.position.y).OrderBy(y => y));
			GameObject[][] icons = { new[] { gc.ball1 }, gc.ball2, gc.ball3, gc.ball4 };
			// Exactly n icons are on in total, and every icon of group n is on.
			Assert.Equal(n, icons.Sum(g => g.Count(i => i.activeSelf)));
			Assert.True(icons[n - 1].All(i => i.activeSelf));
		}
	}

	[Fact]
	public void BallBreaksGlassAndBallBoxPaysAndRaisesMultiplier()
	{
		gamecontrol.ballCombo = 9;
		Play();
		var ball = Ball();
		Physics.Contact(ball, Find("ballsBox1"), new Vector3(1, 2, 3));
		Assert.Equal(new Vector3(1, 2, 3), Find("particles(Clone)").transform.position);
		// Ball count 5 drops to 4 on the throw and the box adds 2. The combo rising from 9 to 10
		// crosses a threshold, so "multiplier" plays.
		Assert.Equal("6", Text(Find("ballsNUM")));
		Assert.Equal(10, gamecontrol.ballCombo);
		Assert.True(Played("multiplier"));
		Hit(ball, Find("glassMove"));
		// The box and the glass are removed only after a step.
		Scenes.Run(Scenes.Step);
		Assert.Null(Find("ballsBox1"));
		Assert.Null(Find("glassMove"));
	}

	[Fact]
	public void BallBoxPaysOnceAndSoundsOnlyOnARise()
	{
		Play();
		var ball = Ball();
		Hit(ball, Find("ballsBox1"));
		Hit(ball, Find("ballsBox1"));
		Assert.Equal("6", Text(Find("ballsNUM")));
		// The second contact pays nothing. Going from combo 0 to 1 stays below 10, so no
		// multiplier sound plays.
		Assert.Equal(1, gamecontrol.ballCombo);
		Assert.False(Played("multiplier"));
	}

	[Fact]
	public void MissedBallBoxResetsComboAndMultiplier()
	{
		gamecontrol.ballCombo = 29;
		var gc = Play();
		Hit(Ball(), Find("ballsBox1"));
		PlaceNextRoom();
		Scenes.Run(Scenes.Step);
		// Combo 30 maps to 3 balls per throw, which ballStatic shows once the next room is placed
		// and a step has run.
		Assert.Equal(3, gamecontrol.ballStatic);
		Hit(Find("ballsBox1"), Find("comboCancel"));
		// A box reaching comboCancel, which happens when it was not collected, resets both the
		// combo and balls per throw to 1.
		Assert.Equal(1, gamecontrol.ballCombo);
		Assert.Equal(1, gamecontrol.ballStatic);
		Assert.True(gc.ball1.activeSelf);
		Assert.True(Played("reset"));
	}

	[Fact]
	public void BirdCrashCostsFiftyBallsAndScattersEight()
	{
		gamecontrol.ballCombo = 9;
		var gc = Play();
		Hit(Ball(), Find("ballsBox1"));
		int balls = Balls().Length;
		Hit(gc.bird, Find("glassLeftRight"));
		// 5 - 1 for the throw + 2 from the box - 50 for the crash gives -44. The crash also spawns
		// eight extra rigidbodies.
		Assert.Equal(6 - 50, gamecontrol.ballNUM);
		Assert.Equal(1, gamecontrol.ballCombo);
		Assert.Equal(1, gamecontrol.ballStatic);
		Assert.Equal(balls + 8, Balls().Length);
		Assert.True(Played("fail"));
	}

	[Fact]
	public void BirdCrashesOnWallButNotOnBallBox()
	{
		var gc = Play();
		Hit(gc.bird, Find("ballsBox1"));
		Assert.Equal(5, gamecontrol.ballNUM);
		Hit(gc.bird, Find("wall"));
		// Touching a ball box costs the bird nothing; only the wall costs 50.
		Assert.Equal(5 - 50, gamecontrol.ballNUM);
	}

	[Fact]
	public void GameOverShowsDistanceAndSavesNewBest()
	{
		PlayerPrefs.SetInt("BestScore", 15);
		var gc = Play();
		Scenes.Run(2);
		Hit(gc.bird, Find("wall"));
		Assert.False(refreshNUM.scoreObject.renderer.enabled);
		Assert.True(refreshNUM.gameoverBG.activeSelf);
		// Two time units at 10 units each give a distance of 20. That beats the stored 15, so it
		// is saved, "new" is shown and time freezes.
		Assert.Equal("Distance:20", Text(refreshNUM.thistimeScoreDisplay));
		Assert.Equal("Best:20", Text(refreshNUM.bestScoreDisplay));
		Assert.True(refreshNUM.sayitNew.activeSelf);
		Assert.Equal(20, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void GameOverAtZeroBallsKeepsAHigherBest()
	{
		PlayerPrefs.SetInt("BestScore", 100);
		Play();
		// Five throws use up the starting 5 balls, which ends the game without a crash.
		for(int i = 0; i < 5; i++)
			Scenes.Tap(4, 4);
		Assert.True(refreshNUM.gameoverBG.activeSelf);
		Assert.Equal("Best:100", Text(refreshNUM.bestScoreDisplay));
		Assert.False(refreshNUM.sayitNew.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void PauseFreezesAndResumeContinues()
	{
		var gc = Play();
		Scenes.Tap(gc.pause_button);
		Assert.Equal(0, Time.timeScale);
		Assert.False(gc.pause_button.renderer.enabled);
		Assert.True(gc.pauseBG.activeSelf);
		Scenes.Tap(gc.resume_button);
		Assert.Equal(1, Time.timeScale);
		Assert.True(gc.pause_button.renderer.enabled);
		Assert.False(gc.pauseBG.activeSelf);
	}

	[Fact]
	public void RetryAfterGameOverShowsAdAndReloadsReadyLevel()
	{
		var gc = Play();
		Hit(gc.bird, Find("wall"));
		// Retrying from game over shows one interstitial and reloads, giving a new gamecontrol, 5
		// balls, a frozen clock and the play button.
		Scenes.Tap(Find("retry_button2"));
		Scenes.Run(Scenes.Step);
		Assert.Equal(1, AdMobAndroid.interstitialsDisplayed);
		Assert.NotSame(gc, Camera.main.gameObject.GetComponent("gamecontrol"));
		Assert.Equal("5", Text(Find("ballsNUM")));
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("play_button"));
	}

	[Fact]
	public void PausePanelRetryWorksOnlyWhilePaused()
	{
		var gc = Play();
		// While play is running, the pause-panel retry does nothing: no ad and the same
		// gamecontrol.
		Scenes.Tap(gc.retry_button1);
		Assert.Equal(0, AdMobAndroid.interstitialsDisplayed);
		Assert.Same(gc, Camera.main.gameObject.GetComponent("gamecontrol"));
		Scenes.Tap(gc.pause_button);
		Scenes.Tap(gc.retry_button1);
		Scenes.Run(Scenes.Step);
		Assert.Equal(1, AdMobAndroid.interstitialsDisplayed);
		Assert.NotSame(gc, Camera.main.gameObject.GetComponent("gamecontrol"));
	}

	[Fact]
	public void ReachingTheEndpointPlacesARandomRoomThere()
	{
		var gc = Play();
		var end = Find("endpoint");
		var room = ((endpointtoCreate)end.GetComponent("endpointtoCreate")).room;
		// The endpoint's room must be one of the prefabs listed by prefabroommanager.
		Assert.Contains(room, ((prefabroommanager)gc.gameObject.GetComponent("prefabroommanager")).rooms);
		Hit(gc.bird, end);
		Assert.Null(Find(room.name + "(Clone)"));
		PlaceNextRoom();
		Assert.Equal(end.transform.position, Find(room.name + "(Clone)").transform.position);
	}

	[Fact]
	public void FarObjectsSleepAndWakeWhenNear()
	{
		Play();
		PlaceNextRoom();
		// After the next room is placed, the single distToActive object beyond x 50 is picked. It
		// is asleep with the camera at x 10 and awake at x 40.
		var wall = Object.FindObjectsOfType(typeof(distToActive)).Cast<Component>().Single(c => c.transform.position.x > 50).gameObject;
		Scenes.Run(1);
		Assert.False(wall.activeSelf);
		Scenes.Run(3);
		Assert.True(wall.activeSelf);
	}

	[Fact]
	public void ObstaclesMoveWithinTheirRanges()
	{
		Play();
		GameObject move = Find("glassMove"), side = Find("glassLeftRight"), turn = Find("rotateGlass"), box = Find("ballsBox1");
		var track = Enumerable.Range(0, 8 * 64).Select(i =>
		{
			// Frames are advanced one Step at a time through Player.Frame, so each sample records
			// the positions after that frame.
			Player.Frame(Scenes.Step);
			return new Vector3(move.transform.position.y, side.transform.position.x, box.transform.position.y);
		}).ToList();
		// glassMove swings between -3 and 3 in y, glassLeftRight between 9 and 21 in x, and the
		// box between 3 and 5 in y.
		Assert.Equal(new Vector3(3, 21, 5), new Vector3(track.Max(t => t.x), track.Max(t => t.y), track.Max(t => t.z)));
		Assert.Equal(new Vector3(-3, 9, 3), new Vector3(track.Min(t => t.x), track.Min(t => t.y), track.Min(t => t.z)));
		Assert.Equal(-80 * 8, turn.transform.eulerAngles.z);
	}

	[Fact]
	public void DoorButtonsOpenTheirDoors()
	{
		Play();
		var ball = Ball();
		GameObject upper = Find("doorUpper"), down = Find("doorDown"), button = Find("doorButton");
		Vector3 u = upper.transform.position, d = down.transform.position, b = button.transform.position;
		Hit(ball, button);
		Scenes.Run(1);
		// One button hit lowers the upper door by 2, raises the lower door by 2 and pushes the
		// button 0.5 along x.
		Assert.Equal(u + new Vector3(0, -2, 0), upper.transform.position);
		Assert.Equal(d + new Vector3(0, 2, 0), down.transform.position);
		Assert.Equal(b + new Vector3(0.5f, 0, 0), button.transform.position);
		GameObject upper2 = Find("door2Upper"), first = Find("door2Button1"), second = Find("door2Button2");
		var u2 = upper2.transform.position;
		Hit(ball, first);
		Scenes.Run(1);
		// The two-button door opens only after both buttons are hit, and then both buttons lose
		// their renderer and collider.
		Assert.Equal(u2, upper2.transform.position);
		Hit(ball, second);
		Scenes.Run(1);
		Assert.Equal(u2 + new Vector3(0, -2, 0), upper2.transform.position);
		Assert.False(first.renderer.enabled || first.collider.enabled || second.renderer.enabled || second.collider.enabled);
	}

	[Fact]
	public void TwoButtonDoorStaysShutWhenOneButtonIsHitTwice()
	{
		Play();
		var ball = Ball();
		GameObject upper2 = Find("door2Upper"), first = Find("door2Button1");
		var u2 = upper2.transform.position;
		Hit(ball, first);
		Hit(ball, first);
		Scenes.Run(1);
		// Hitting the same button twice does not count as hitting both.
		Assert.Equal(u2, upper2.transform.position);
	}

	[Fact]
	public void CounterShowsAtStartAndParticlesVanishAfterASecond()
	{
		var gc = Level();
		Assert.True(refreshNUM.scoreObject.renderer.enabled);
		Scenes.Tap(gc.play_button);
		Hit(Ball(), Find("glassMove"));
		Scenes.Run(0.5f);
		// Particles are still present at 0.5 time units and gone by 1.1.
		Assert.NotNull(Find("particles(Clone)"));
		Scenes.Run(0.6f);
		Assert.Null(Find("particles(Clone)"));
	}
}
