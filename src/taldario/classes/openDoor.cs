/*
 * Opens a two-part door when a ball hits this button: the upper part slides down 2, the lower part
 * up 2 and the button 0.5 along x, all at 3 units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class openDoor : MonoBehaviour
{
	public GameObject openDoorUpper;

	public GameObject openDoorDown;

	public bool openDoorSwitch;

	public AudioClip hitButtonSound;

	public Vector3 upperTarget;

	public Vector3 downTarget;

	public Vector3 buttonTarget;

	public virtual void Start()
	{
		openDoorSwitch = false;
		upperTarget = openDoorUpper.transform.position + new Vector3(0,-2,0);
		downTarget = openDoorDown.transform.position + new Vector3(0,2,0);
		buttonTarget = transform.position + new Vector3(0.5f,0,0);
	}

	public virtual void Update()
	{
		if(openDoorSwitch)
		{
			openDoorUpper.transform.position = Vector3.MoveTowards(openDoorUpper.transform.position,upperTarget,Time.deltaTime * 3);
			openDoorDown.transform.position = Vector3.MoveTowards(openDoorDown.transform.position,downTarget,Time.deltaTime * 3);
			transform.position = Vector3.MoveTowards(transform.position,buttonTarget,Time.deltaTime * 3);
			// Both door parts travel 2 units at the same speed, so checking the upper one stops
			// all movement; a later hit restarts it, but everything is already at its target.
			if(openDoorUpper.transform.position == upperTarget)
			{
				openDoorSwitch = false;
			}
		}
	}

	public virtual void OnCollisionEnter( Collision collision )
	{
		if(collision.gameObject.tag == "ball")
		{
			AudioSource.PlayClipAtPoint(hitButtonSound,transform.position);
			openDoorSwitch = true;
		}
	}

}
