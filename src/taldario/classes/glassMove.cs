/*
 * Bobs its object up and down between three units above and below its spawn height at two units
 * per second.
 */
using System;
using UnityEngine;

[Serializable]
public class glassMove : MonoBehaviour
{
	public Vector3 upperTarget;

	public Vector3 downTarget;

	public bool isItUping;

	public virtual void Start()
	{
		isItUping = true;
		upperTarget = transform.position + new Vector3(0,3,0);
		downTarget = transform.position + new Vector3(0,-3,0);
		// The start height is a world y between -3 and 3, not an offset from the spawn height.
		float y = UnityEngine.Random.Range(-3f,3f);
		Vector3 v = transform.position;
		v.y = y;
		transform.position = v;
	}

	public virtual void Update()
	{
		if(isItUping)
		{
			transform.position = Vector3.MoveTowards(transform.position,upperTarget,Time.deltaTime * 2);
			if(transform.position == upperTarget)
			{
				isItUping = false;
			}
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position,downTarget,Time.deltaTime * 2);
			if(transform.position == downTarget)
			{
				isItUping = true;
			}
		}
	}

}
