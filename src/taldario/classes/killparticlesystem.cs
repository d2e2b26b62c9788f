/*
 * Destroys its own GameObject one second after it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class killparticlesystem : MonoBehaviour
{
	public virtual void Start()
	{
		Destroy(gameObject,1);
	}

	public virtual void Update(){}

}
