/*
 * Switches its GameObject off when far from the main camera and on when near, checking on a
 * repeating timer.
 */
using System;
using UnityEngine;

[Serializable]
public class distToActive : MonoBehaviour
{
	public GameObject mycamera;

	public virtual void Start()
	{
		mycamera = GameObject.FindWithTag("MainCamera");
		InvokeRepeating("checkDist",0.5f,UnityEngine.Random.Range(1f,2f));
	}

	public virtual void Update(){}

	public virtual void checkDist()
	{
		// 1500 is a squared distance, so the cutoff is about 38.7 units.
		if((transform.position - mycamera.transform.position).sqrMagnitude > 1500)
		{
			if(gameObject.active)
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			if(!gameObject.active)
			{
				gameObject.SetActive(true);
			}
		}
	}

}
