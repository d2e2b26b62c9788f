/*
 * Swings its object along x between six units either side of its spawn point, starting at a random
 * spot in that span.
 */
using System;
using UnityEngine;

[Serializable]
public class glassLeftRight : MonoBehaviour
{
	public Vector3 upperTarget;

	public Vector3 downTarget;

	public bool isItUping;

	public virtual void Start()
	{
		isItUping = true;
		upperTarget = transform.position + new Vector3(6,0,0);
		downTarget = transform.position + new Vector3(-6,0,0);
		float x = transform.position.x + UnityEngine.Random.Range(-6.0f,6.0f);
		Vector3 v = transform.position;
		v.x = x;
		transform.position = v;
	}

	public virtual void Update()
	{
		if(isItUping)
		{
			// MoveTowards stops exactly on the target, so the equality test flips direction; a
			// full 12-unit sweep at speed 4 takes 3 seconds.
			transform.position = Vector3.MoveTowards(transform.position,upperTarget,Time.deltaTime * 4);
			if(transform.position == upperTarget)
			{
				isItUping = false;
			}
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position,downTarget,Time.deltaTime * 4);
			if(transform.position == downTarget)
			{
				isItUping = true;
			}
		}
	}

}
