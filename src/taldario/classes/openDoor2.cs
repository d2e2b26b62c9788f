/*
 * Second button for an openDoor1 door: a ball hit plays a sound, adds one to that door's counter,
 * and hides and disables this button.
 */
using System;
using UnityEngine;

[Serializable]
public class openDoor2 : MonoBehaviour
{
	public openDoor1 openDoorButton1;

	public AudioClip hitButtonSound;

	public virtual void Start()
	{
	}

	public virtual void Update(){}

	public virtual void OnCollisionEnter( Collision collision )
	{
		if(collision.gameObject.tag == "ball")
		{
			AudioSource.PlayClipAtPoint(hitButtonSound,transform.position);
			openDoorButton1.openDoorNum = openDoorButton1.openDoorNum + 1;
			gameObject.collider.enabled = false;
			gameObject.renderer.enabled = false;
		}
	}

}
