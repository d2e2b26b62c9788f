/*
 * Holds the room prefabs that endpointtoCreate picks from at random.
 */
using System;
using UnityEngine;

[Serializable]
public class prefabroommanager : MonoBehaviour
{
	public GameObject[] rooms;

	public virtual void Start()
	{
	}

	public virtual void Update(){}

}
