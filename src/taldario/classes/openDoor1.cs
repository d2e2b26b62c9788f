/*
 * Opens a door only after two button hits: this button and an openDoor2 button both add to
 * openDoorNum. Once the count reaches 2, Update slides both door parts by 2 units and both buttons
 * by 0.5 along x, then resets the count to stop.
 */
using System;
using UnityEngine;

[Serializable]
public class openDoor1 : MonoBehaviour
{
	public GameObject openDoorUpper;

	public GameObject openDoorDown;

	public int openDoorNum;

	public GameObject openDoorButton2;

	public AudioClip hitButtonSound;

	public Vector3 upperTarget;

	public Vector3 downTarget;

	public Vector3 buttonTarget;

	public Vector3 button2Target;

	public virtual void Start()
	{
		openDoorNum = 0;
		upperTarget = openDoorUpper.transform.position + new Vector3(0,-2,0);
		downTarget = openDoorDown.transform.position + new Vector3(0,2,0);
		buttonTarget = transform.position + new Vector3(0.5f,0,0);
		button2Target = openDoorButton2.transform.position + new Vector3(0.5f,0,0);
	}

	public virtual void Update()
	{
		if(openDoorNum >= 2)
		{
			openDoorUpper.transform.position = Vector3.MoveTowards(openDoorUpper.transform.position,upperTarget,Time.deltaTime * 3);
			openDoorDown.transform.position = Vector3.MoveTowards(openDoorDown.transform.position,downTarget,Time.deltaTime * 3);
			transform.position = Vector3.MoveTowards(transform.position,buttonTarget,Time.deltaTime * 3);
			openDoorButton2.transform.position = Vector3.MoveTowards(openDoorButton2.transform.position,button2Target,Time.deltaTime * 3);
			if(openDoorUpper.transform.position == upperTarget)
			{
				// Resetting to zero stops the movement; with both buttons disabled, the count
				// cannot rise again.
				openDoorNum = 0;
			}
		}
	}

	public virtual void OnCollisionEnter( Collision collision )
	{
		if(collision.gameObject.tag == "ball")
		{
			AudioSource.PlayClipAtPoint(hitButtonSound,transform.position);
			openDoorNum += 1;
			// Disabling the collider makes each button count once, so two hits on the same button
			// cannot open the door.
			gameObject.collider.enabled = false;
			gameObject.renderer.enabled = false;
		}
	}

}
