/*
 * Spawns a randomly chosen room prefab at its own position whenever an object named
 * checkstartendpoint enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class endpointtoCreate : MonoBehaviour
{
	public prefabroommanager roomsscript;

	public GameObject room;

	public virtual void Start()
	{
		roomsscript = (prefabroommanager)GameObject.FindWithTag("MainCamera").GetComponent("prefabroommanager");
		// Integer Range excludes 4, so the index is 0 to 3 and rooms needs at least four entries.
		room = roomsscript.rooms[UnityEngine.Random.Range(0,4)];
	}

	public virtual void Update(){}

	public virtual void OnTriggerEnter( Collider other )
	{
		if(other.name == "checkstartendpoint")
		{
			Instantiate(room, transform.position, Quaternion.identity);
		}
	}

}
