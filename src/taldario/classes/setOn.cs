/*
 * Makes this object's renderer visible when the scene starts, even if it was disabled in the
 * editor.
 */
using System;
using UnityEngine;

[Serializable]
public class setOn : MonoBehaviour
{
    public virtual void Start()
    {
        renderer.enabled = true;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
