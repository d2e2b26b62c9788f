/*
 * When an object tagged addballs enters this trigger, drops the combo and shot tier back to one
 * and plays a reset sound at the camera's position.
 */
using System;
using UnityEngine;

[Serializable]
public class cancelCombo : MonoBehaviour
{
	public gamecontrol gamecontrol;

	public AudioClip resetMultiplierSound;

	public virtual void Start()
	{
		gamecontrol = (gamecontrol)GameObject.FindWithTag("MainCamera").GetComponent("gamecontrol");
	}

	public virtual void Update(){}

	public virtual void OnTriggerEnter( Collider other )
	{
		if(other.tag == "addballs")
		{
			gamecontrol.ballCombo = 1;
			gamecontrol.ballStatic = 1;
			gamecontrol.refreshBallCombo();
			AudioSource.PlayClipAtPoint(resetMultiplierSound, gamecontrol.transform.position);
		}
	}

}
