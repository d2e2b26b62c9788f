/*
 * Drives a scripted playthrough of the game. It registers and loads the scenes, advances frames,
 * taps buttons and screen points, and fakes contacts between the ball, ball box, glass, bird and
 * endpoint. After each stage, Show prints the ball counter, camera distance, combo multiplier and
 * ad fields, plus the game-over scores when that panel is active.
 */
using System;
using UnityEngine;

Scenes.Register();
// LoadLevel only records the index, and the builder runs at the end of the next frame. Run(0.1f)
// is seven frames, enough for that load and the ones it triggers to take effect.
Application.LoadLevel(0);
Scenes.Run(0.1f);
Show("Launched");
Scenes.Tap(GameObject.Find("play_button"));
Show("Tapped Play");
// Tap takes offsets from the camera position, so these land 6 and -4 units to either side of the
// camera's x.
Scenes.Tap(6, 3);
Scenes.Tap(-4, 2);
Show("Threw two balls");
var ball = GameObject.Find("ball(Clone)");
var box = GameObject.Find("ballsBox1");
// Neither ball nor box is a trigger, so Contact sends OnCollisionEnter to both, with the given
// point as the contact.
Physics.Contact(ball, box, box.transform.position);
Physics.Contact(ball, GameObject.Find("glassMove"), ball.transform.position);
Scenes.Run(Scenes.Step);
Show("A ball broke the ball box and a glass pane");
var check = GameObject.Find("checkstartendpoint");
var end = GameObject.Find("endpoint");
// check is a child of the camera, so its x advances only as the camera moves; frames run until it
// reaches the endpoint's x.
while(check.transform.position.x < end.transform.position.x)
	Player.Frame(Scenes.Step);
Physics.Contact(check, end, end.transform.position);
Scenes.Run(Scenes.Step);
// Top-level clones take their template's name plus "(Clone)", so this rebuilds the name of the
// room just placed.
var placed = ((endpointtoCreate)end.GetComponent("endpointtoCreate")).room.name + "(Clone)";
Show("Reached the end of the room; next room " + placed + " placed at x=" + GameObject.Find(placed).transform.position.x);
// The bird's collider is a trigger, so this contact arrives as OnTriggerEnter rather than a
// collision.
Physics.Contact(GameObject.Find("bird"), GameObject.Find("glassLeftRight"), check.transform.position);
Show("The bird crashed into a glass pane");
Scenes.Tap(GameObject.Find("retry_button2"));
Scenes.Run(0.1f);
Show("Tapped retry");

static void Show(string step)
{
	var counter = refreshNUM.scoreObject;
	// The counter's renderer starts disabled in Level, so "(hidden)" prints until the game enables
	// it.
	Console.WriteLine(step + ": balls " + (counter.renderer.enabled ? ((TextMesh)counter.GetComponent(typeof(TextMesh))).text : "(hidden)")
		+ ", distance " + Camera.main.transform.position.x.ToString("0.0") + ", multiplier x" + gamecontrol.ballStatic
		+ ", ads: " + AdMobAndroid.banner + " banner at " + AdMobAndroid.placement + ", " + AdMobAndroid.interstitialsDisplayed + " interstitials shown");
	if(refreshNUM.gameoverBG.activeSelf)
		Console.WriteLine("  Game over: " + Text(refreshNUM.thistimeScoreDisplay) + " " + Text(refreshNUM.bestScoreDisplay) + (refreshNUM.sayitNew.activeSelf ? " NEW!" : ""));
}

static string Text(GameObject g) => ((TextMesh)g.GetComponent(typeof(TextMesh))).text;
