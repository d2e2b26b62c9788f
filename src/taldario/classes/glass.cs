/*
 * When hit by a ball, spawns particles at the contact and destroys itself; a ballsBox1 object
 * first adds two balls and a combo step.
 */
using System;
using UnityEngine;

[Serializable]
public class glass : MonoBehaviour
{
	public GameObject particles;

	public gamecontrol gamecontrol;

	/// <summary>
	/// Guards the reward so repeated ball hits before the deferred Destroy takes effect pay out
	/// only once.
	/// </summary>
	public bool iamalive;

	public AudioClip increseMultiplierSound;

	public virtual void Start()
	{
		gamecontrol = (gamecontrol)GameObject.FindWithTag("MainCamera").GetComponent("gamecontrol");
		iamalive = true;
	}

	public virtual void Update(){}

	public virtual void OnCollisionEnter( Collision collision )
	{
		if(collision.gameObject.tag == "ball")
		{
			ContactPoint hit = collision.contacts[0];
			Vector3 pos = hit.point;
			Instantiate(particles,pos,Quaternion.identity);
			if(gameObject.name == "ballsBox1" && iamalive)
			{
				gamecontrol.ballNUM += 2;
				iamalive = false;
				refreshNUM.refreshNUMfunction();
				gamecontrol.ballCombo += 1;
				gamecontrol.refreshBallCombo();
				// bird and cancelCombo leave lastBallStatic as it is, so the sound plays only on a
				// tier higher than any reached earlier in this game.
				if(gamecontrol.lastBallStatic < gamecontrol.ballStatic)
				{
					AudioSource.PlayClipAtPoint(increseMultiplierSound,gamecontrol.transform.position);
					gamecontrol.lastBallStatic = gamecontrol.ballStatic;
				}
			}
			Destroy(gameObject);
		}
	}

}
