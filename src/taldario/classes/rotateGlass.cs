/*
 * Spins this object about the negative z axis at 80 degrees per second of scaled time.
 */
using System;
using UnityEngine;

[Serializable]
public class rotateGlass : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * 80);
    }

    public virtual void Main()
    {
    }
}
