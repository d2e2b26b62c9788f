/*
 * Defines a component whose Start and Update methods do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class addballs : MonoBehaviour
{
	public virtual void Start(){}

	public virtual void Update(){}

}
