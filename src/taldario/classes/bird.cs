/*
 * On touching a glass pan or wall, clears the combo, removes 50 balls, refreshes the shot tier and
 * has gamecontrol spawn eight balls.
 */
using System;
using UnityEngine;

[Serializable]
public class bird : MonoBehaviour
{
	public gamecontrol gamecontrol;

	public AudioClip failGlassPanSound;

	public virtual void Start()
	{
		gamecontrol = (gamecontrol)GameObject.FindWithTag("MainCamera").GetComponent("gamecontrol");
	}

	public virtual void Update(){}

	public virtual void OnTriggerEnter( Collider other )
	{
		if(other.tag == "glasspan" || other.tag == "wall")
		{
			gamecontrol.ballCombo = 1;
			// The count may go negative; gamecontrol then refuses shots until it is above zero
			// again.
			gamecontrol.ballNUM -= 50;
			refreshNUM.refreshNUMfunction();
			gamecontrol.refreshBallCombo();
			gamecontrol.crashGlassPan();
			AudioSource.PlayClipAtPoint(failGlassPanSound, transform.position);
		}
	}

}
