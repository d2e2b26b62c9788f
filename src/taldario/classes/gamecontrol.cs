/*
 * Drives play from the main camera: it scrolls the camera and background along x, turns clicks
 * into shots from the bird, and handles play, pause, resume and retry through mouse raycasts
 * against button colliders. Its static counters for balls, combo and tier are also changed by
 * bird, glass and cancelCombo, which then call refreshBallCombo to update the tier and its
 * indicators. The scene stays frozen until play is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class gamecontrol : MonoBehaviour
{
	[NonSerialized]
	public static bool isGameOver;

	/// <summary>
	/// Balls left to throw; shared through the class, so bird and glass change it too, and shooting
	/// needs it above zero.
	/// </summary>
	[NonSerialized]
	public static int ballNUM;

	/// <summary>
	/// Shot tier from 1 to 4, meaning how many balls each click spawns; refreshBallCombo derives it
	/// from ballCombo.
	/// </summary>
	[NonSerialized]
	public static int ballStatic;

	[NonSerialized]
	public static int ballCombo;

	/// <summary>
	/// Highest tier that glass has announced with its sound; a tier change plays the sound only
	/// when it beats this.
	/// </summary>
	[NonSerialized]
	public static int lastBallStatic;

	/// <summary>
	/// Spawn origin for every shot and for crashGlassPan.
	/// </summary>
	public GameObject bird;

	public GameObject ball;

	/// <summary>
	/// ball1 and the ball2, ball3 and ball4 arrays are tier indicators; refreshBallCombo needs at
	/// least two, three and four entries in them.
	/// </summary>
	public GameObject ball1;

	public GameObject[] ball2;

	public GameObject[] ball3;

	public GameObject[] ball4;

	public GameObject background;

	/// <summary>
	/// Camera scroll speed along x, in units per second; Start sets it to 10.
	/// </summary>
	public float gameSpeed;

	public AudioClip[] throwBall;

	private Ray ray;

	private RaycastHit hit;

	public GameObject play_button;

	public GameObject pause_button;

	public GameObject pauseBG;

	public GameObject retry_button1;

	public GameObject resume_button;

	public GameObject retry_button2;

	public bool gamestarted;

	public AudioClip buttonSound;

	public AudioClip beginGame;

	public virtual void Start()
	{
		gameSpeed = 10;
		pause_button.active = false;
		ballNUM = 5;
		ballStatic = 1;
		lastBallStatic = 1;
		pauseBG.SetActive(false);
		gamestarted = false;
		// Freezes physics and scaled time until the play button is pressed; Update still runs, so
		// button clicks still register.
		Time.timeScale = 0;
	}

	public virtual void Update()
	{
		ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		// Casts up to 30 units; on a miss hit.collider is null, matching no button.
		Physics.Raycast(ray,out hit,30f);
		Vector3 hitVector;
		// Shots need balls, a running game and a press that is not on the pause button.
		if(Input.GetMouseButtonDown(0) && ballNUM > 0 && gamestarted && hit.collider != pause_button.collider)
		{
			hitVector = Input.mousePosition;
			hitVector = Camera.main.ScreenToWorldPoint(hitVector);
			// Aims from the bird to the clicked world point, ignoring depth.
			ShootBall(new Vector3(hitVector.x - bird.transform.position.x,hitVector.y - bird.transform.position.y,0));
			AudioSource.PlayClipAtPoint(throwBall[UnityEngine.Random.Range(0,throwBall.Length)],transform.position + new Vector3(0,0,5));
			// One ball is spent per click even when the tier spawns several.
			ballNUM--;
			refreshNUM.refreshNUMfunction();
		}
		// deltaTime is zero while time scale is zero, so the camera stays put before play and
		// while paused.
		float x = transform.position.x + Time.deltaTime * gameSpeed;
		Vector3 v = transform.position;
		v.x = x;
		transform.position = v;
		// The texture offset follows camera x divided by 3, so the background pattern scrolls with
		// the camera.
		background.renderer.material.SetTextureOffset("_MainTex",new Vector2(transform.position.x / 3,0));
		// Buttons act on release, using the same raycast hit as the shot check above.
		if(Input.GetMouseButtonUp(0))
		{
			if(hit.collider == play_button.collider)
			{
				Time.timeScale = 1;
				play_button.active = false;
				gamestarted = true;
				pause_button.active = true;
				AudioSource.PlayClipAtPoint(buttonSound,transform.position);
				AudioSource.PlayClipAtPoint(beginGame,transform.position);
			}
			if(hit.collider == pause_button.collider && gamestarted)
			{
				AudioSource.PlayClipAtPoint(buttonSound,transform.position);
				// Pausing clears gamestarted, which both blocks shots and enables the retry and
				// resume buttons.
				pause_button.renderer.enabled = false;
				Time.timeScale = 0;
				pauseBG.SetActive(true);
				gamestarted = false;
			}
			if(hit.collider == retry_button1.collider && !gamestarted)
			{
				AdMobAndroid.displayInterstital();
				AudioSource.PlayClipAtPoint(buttonSound,transform.position);
				Application.LoadLevel(1);
			}
			if(hit.collider == resume_button.collider && !gamestarted)
			{
				Time.timeScale = 1;
				AudioSource.PlayClipAtPoint(buttonSound,transform.position);
				pause_button.renderer.enabled = true;
				pauseBG.SetActive(false);
				gamestarted = true;
			}
			// Unlike retry_button1 this needs no paused state, and it restores normal time scale.
			if(hit.collider == retry_button2.collider)
			{
				AdMobAndroid.displayInterstital();
				AudioSource.PlayClipAtPoint(buttonSound,transform.position);
				Application.LoadLevel(1);
				Time.timeScale = 1;
			}
		}
	}

	/// <summary>
	/// Spawns ballStatic copies of the ball prefab around the bird, each moving at speed 35 toward
	/// theDirection; any tier outside 1 to 4 spawns nothing.
	/// </summary>
	public virtual void ShootBall( Vector3 theDirection )
	{
		GameObject ball1clone;
		if(ballStatic == 1)
		{
			ball1clone = (GameObject)Instantiate(ball,bird.transform.position,Quaternion.identity);
			ball1clone.rigidbody.velocity = theDirection.normalized * 35;
		}
		GameObject ball2clone;
		GameObject ball2clone1;
		if(ballStatic == 2)
		{
			ball2clone = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x,bird.transform.position.y + 0.5f,bird.transform.position.z),Quaternion.identity);
			ball2clone.rigidbody.velocity = theDirection.normalized * 35;
			ball2clone1 = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x,bird.transform.position.y - 0.5f,bird.transform.position.z),Quaternion.identity);
			ball2clone1.rigidbody.velocity = theDirection.normalized * 35;
		}
		GameObject ball3clone;
		GameObject ball3clone1;
		GameObject ball3clone2;
		// Tier 3: two balls behind the bird at 0.6 above and below, one 0.5 ahead.
		if(ballStatic == 3)
		{
			ball3clone = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y + 0.6f,bird.transform.position.z),Quaternion.identity);
			ball3clone.rigidbody.velocity = theDirection.normalized * 35;
			ball3clone1 = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y - 0.6f,bird.transform.position.z),Quaternion.identity);
			ball3clone1.rigidbody.velocity = theDirection.normalized * 35;
			ball3clone2 = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x + 0.5f,bird.transform.position.y,bird.transform.position.z),Quaternion.identity);
			ball3clone2.rigidbody.velocity = theDirection.normalized * 35;
		}
		GameObject ball4clone;
		GameObject ball4clone1;
		GameObject ball4clone2;
		GameObject ball4clone3;
		if(ballStatic == 4)
		{
			ball4clone = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y + 1.3f,bird.transform.position.z),Quaternion.identity);
			ball4clone.rigidbody.velocity = theDirection.normalized * 35;
			ball4clone1 = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y - 1.3f,bird.transform.position.z),Quaternion.identity);
			ball4clone1.rigidbody.velocity = theDirection.normalized * 35;
			ball4clone2 = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x + 0.5f,bird.transform.position.y + 0.6f,bird.transform.position.z),Quaternion.identity);
			ball4clone2.rigidbody.velocity = theDirection.normalized * 35;
			ball4clone3 = (GameObject)Instantiate(ball,new Vector3(bird.transform.position.x + 0.5f,bird.transform.position.y - 0.6f,bird.transform.position.z),Quaternion.identity);
			ball4clone3.rigidbody.velocity = theDirection.normalized * 35;
		}
	}

	/// <summary>
	/// Maps ballCombo to tier: below 10 gives 1, 10 to 29 gives 2, 30 to 59 gives 3, 60 and up
	/// gives 4; for example combo 30 gives tier 3. It then shows only that tier's indicator objects
	/// and hides the rest.
	/// </summary>
	public virtual void refreshBallCombo()
	{
		if(ballCombo < 10)
		{
			ballStatic = 1;
			ball1.active = true;
			ball2[0].active = false;
			ball2[1].active = false;
			ball3[0].active = false;
			ball3[1].active = false;
			ball3[2].active = false;
			ball4[0].active = false;
			ball4[1].active = false;
			ball4[2].active = false;
			ball4[3].active = false;
		}
		if(ballCombo >= 10 && ballCombo < 30)
		{
			ballStatic = 2;
			ball1.active = false;
			ball2[0].active = true;
			ball2[1].active = true;
			ball3[0].active = false;
			ball3[1].active = false;
			ball3[2].active = false;
			ball4[0].active = false;
			ball4[1].active = false;
			ball4[2].active = false;
			ball4[3].active = false;
		}
		if(ballCombo >= 30 && ballCombo < 60)
		{
			ballStatic = 3;
			ball1.active = false;
			ball2[0].active = false;
			ball2[1].active = false;
			ball3[0].active = true;
			ball3[1].active = true;
			ball3[2].active = true;
			ball4[0].active = false;
			ball4[1].active = false;
			ball4[2].active = false;
			ball4[3].active = false;
		}
		if(ballCombo >= 60)
		{
			ballStatic = 4;
			ball1.active = false;
			ball2[0].active = false;
			ball2[1].active = false;
			ball3[0].active = false;
			ball3[1].active = false;
			ball3[2].active = false;
			ball4[0].active = true;
			ball4[1].active = true;
			ball4[2].active = true;
			ball4[3].active = true;
		}
	}

	/// <summary>
	/// Drops eight balls in a column 0.5 behind the bird at heights of plus and minus 0.5, 1, 1.5
	/// and 2, with no velocity set here.
	/// </summary>
	public virtual void crashGlassPan()
	{
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y + 2,bird.transform.position.z),Quaternion.identity);
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y - 2,bird.transform.position.z),Quaternion.identity);
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y + 1,bird.transform.position.z),Quaternion.identity);
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y - 1,bird.transform.position.z),Quaternion.identity);
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y + 0.5f,bird.transform.position.z),Quaternion.identity);
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y - 0.5f,bird.transform.position.z),Quaternion.identity);
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y + 1.5f,bird.transform.position.z),Quaternion.identity);
		Instantiate(ball,new Vector3(bird.transform.position.x - 0.5f,bird.transform.position.y - 1.5f,bird.transform.position.z),Quaternion.identity);
	}

}
